using Lean.Localization;
using UnityEngine;

namespace Challenges
{
    /// <summary>
    /// Assets of one course, shared by its four mirrored variants, so Id is the course's base id.
    /// </summary>
    [System.Serializable]
    public class ChallengeAssets
    {
        public int Id;
        [LeanPhraseName]
        [SerializeField]
        private string _localizedInstructionsPhrase;

        public string GetInstructionsText()
        {
            string instructionsText = LeanLocalization.GetTranslationText(_localizedInstructionsPhrase);
            // As for skins, the phrase name is shown when no translation comes back.
            if (string.IsNullOrEmpty(instructionsText))
            {
                instructionsText = _localizedInstructionsPhrase;
            }
            return instructionsText;
        }
    }
}
