using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A tab's button tells the group above it that this tab was picked.
    /// </summary>
    public class Tab : MonoBehaviour
    {
        protected void Awake()
        {
            TabGroup group = GetComponentInParent<TabGroup>();
            GetComponent<Button>().onClick.AddListener(() => group.TabSelected(this));
        }
    }
}
