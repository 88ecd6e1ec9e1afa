/*
 * Tab for one skin type that shows unlocked over total skins, such as 3/8. The text is set on
 * Start and after every unlock event of any type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Skins
{
    public class SkinsTab : Tab
    {
        /// <summary>
        /// Public so that SkinsList.DisplaySkins can read which type to list.
        /// </summary>
        public global::Skins.SkinType SkinType;

        [SerializeField]
        private Text _progressText = null;

        private void Awake()
        {
            // Calls the base Tab's Awake, which this method hides.
            base.Awake();
            Events.GameEvents.AddListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
        }

        private void Start()
        {
            UpdateProgressText();
        }

        private void OnSkinUnlocked(Events.Event obj)
        {
            UpdateProgressText();
        }

        private void UpdateProgressText()
        {
            _progressText.text = global::Skins.SkinsManager.Instance.GetUnlockedSkinsCountForType(SkinType) + "/" + global::Skins.SkinsManager.Instance.GetSkinsCountForType(SkinType);
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
        }
    }
}
