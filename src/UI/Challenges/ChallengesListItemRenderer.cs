/*
 * Draws one challenge cell: the number comes from its data, and the complete, checkmark and new
 * markers come from the challenge's current state, looked up by id in ChallengesManager.
 */
using Challenges;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Challenges
{
    public class ChallengesListItemRenderer : ScrollListItemRenderer<ChallengesListItemRendererData, ChallengesListItemRenderer>
    {
        [SerializeField]
        private Text _challengeNumberText;
        [SerializeField]
        private GameObject _completeImage;
        [SerializeField]
        private GameObject _completeCheckmarkImage;
        [SerializeField]
        private GameObject _newImage;

        protected override void UpdateRenderer()
        {
            _challengeNumberText.text = string.Empty + Data.ChallengeNumber;

            Challenge challenge = ChallengesManager.Instance.GetChallenge(Data.ChallengeId);

            // The complete image and the checkmark always show and hide together.
            _completeImage.SetActive(challenge.IsComplete());
            _completeCheckmarkImage.SetActive(challenge.IsComplete());
            _newImage.SetActive(challenge.IsNew());
        }
    }
}
