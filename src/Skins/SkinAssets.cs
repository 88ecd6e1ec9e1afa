/*
 * Serializable per-skin asset record that pairs a skin id with its selector sprite and builds its
 * localized unlocking text.
 */
using Lean.Localization;
using UnityEngine;

namespace Skins
{
    [System.Serializable]
    public class SkinAssets {
        public SkinId Id;
        public Sprite SkinSelectorSprite;
        [LeanPhraseName]
        [SerializeField]
        private string _localizedUnlockingPhrase;
        [SerializeField]
        private string _localizedUnlockingParameterValue;

        public string GetUnlockingText() {
            string unlockingText = LeanLocalization.GetTranslationText(_localizedUnlockingPhrase);
            // With no translation, the phrase name itself is shown instead.
            if(string.IsNullOrEmpty(unlockingText)) {
                unlockingText = _localizedUnlockingPhrase;
            }
            // A non-empty parameter fills the text's placeholder, so "Reach {0}" with "10" gives
            // "Reach 10".
            if(!string.IsNullOrEmpty(_localizedUnlockingParameterValue)) {
                return string.Format(unlockingText, _localizedUnlockingParameterValue);
            }
            return unlockingText;
        }
    }
}
