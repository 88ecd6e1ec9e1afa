using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
    [System.Serializable]
    public class TabSelectedEvent : UnityEvent<Tab> {}

    /// <summary>
    /// Holds its tabs and raises _onTabSelected with the picked one; the scene wires the event to
    /// the list that shows the tab's content.
    /// </summary>
    public class TabGroup : MonoBehaviour
    {
        [SerializeField]
        private TabSelectedEvent _onTabSelected = new TabSelectedEvent();

        protected Tab[] Tabs { get; private set; }

        protected void Awake()
        {
            Tabs = GetComponentsInChildren<Tab>();
        }

        private void Start()
        {
            // The first tab's content is ready by the time the menu opens.
            TabSelected(Tabs[0]);
        }

        /// <summary>
        /// The selected tab's button is the one that can no longer be pressed.
        /// </summary>
        public void TabSelected(Tab selectedTab)
        {
            foreach (Tab tab in Tabs)
            {
                tab.GetComponent<Button>().interactable = tab != selectedTab;
            }

            _onTabSelected.Invoke(selectedTab);
        }
    }
}
