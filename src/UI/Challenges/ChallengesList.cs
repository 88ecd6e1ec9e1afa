/*
 * Scroll list of challenges for the selected tab. DisplayChallenges builds one item per challenge
 * and selects either the first or a forced one. Selection changes fade the details footer out and
 * back in with the new instructions, and the play button fades to black before starting the
 * selected challenge. A ForceDisplayPreviousChallenge event only records which challenge to select
 * at the next display.
 */
using Challenges;
using DG.Tweening;
using Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UI.Challenges
{
    public class ChallengesList : ScrollList<ChallengesListItemRenderer, ChallengesListItemRendererData>
    {
        [SerializeField]
        private CanvasGroup _footer;
        [SerializeField]
        private Text _unlockInstructionsText;
        [SerializeField]
        private float _detailsFadeDuration;
        /// <summary>
        /// -1 means no forced selection; any other value is a challenge id waiting to be selected.
        /// </summary>
        private int _forcedChallengeDisplayId;

        private void Awake()
        {
            base.Awake();
            _forcedChallengeDisplayId = -1;
            GameEvents.AddListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceChallengeDisplay);
        }

        private void ForceChallengeDisplay(Events.Event e)
        {
            _forcedChallengeDisplayId = ((ChallengeEvent) e).Id;
        }

        public void DisplayChallenges(Tab selectedTab)
        {
            // The cast requires the tab to be a ChallengesTab.
            ChallengeType challengeType = ((ChallengesTab) selectedTab).ChallengeType;

            Challenge[] challenges = ChallengesManager.Instance.GetChallengesForType(challengeType);
            ChallengesListItemRendererData[] rendererData = new ChallengesListItemRendererData[challenges.Length];
            int displayedItemIndex = 0;

            for (int i = 0; i < challenges.Length; i++)
            {
                // Display numbers are 1-based positions in the tab, so the third challenge shows 3
                // whatever its id.
                rendererData[i] = new ChallengesListItemRendererData(challenges[i].Id, i + 1, this);

                if (_forcedChallengeDisplayId != -1 && challenges[i].Id == _forcedChallengeDisplayId)
                {
                    displayedItemIndex = i;
                    // Cleared once used, so later displays select the first item again; if the id
                    // is not in this tab it stays pending.
                    _forcedChallengeDisplayId = -1;
                }
            }

            SetContent(rendererData);
            SelectItem(rendererData[displayedItemIndex], false);
        }

        public void OnPlayButtonTriggered()
        {
            Debug.Log("Challenge selected, starting after a fade to black ...");

            FadeToBlack.Instance.FadeIn()
                .OnComplete(() =>
                {
                    // SelectedItem is read when the fade finishes, not when the button is pressed.
                    ChallengesManager.Instance.StartChallenge(SelectedItem.Data.ChallengeId);
                });
        }

        protected override void OnItemSelected()
        {
            HideDetails();

            if (SelectedItem != null)
            {
                ShowDetails();
            }
        }

        private void ShowDetails()
        {
            ChallengeAssets challengeAssets = ChallengesManager.Instance.GetChallengeAssets(SelectedItem.Data.ChallengeId);

            if (challengeAssets == null)
            {
                return;
            }

            _unlockInstructionsText.text = challengeAssets.GetInstructionsText();

            // Delaying by the fade duration lets the fade-out started by HideDetails finish before
            // the footer fades back in.
            _footer.DOFade(1f, _detailsFadeDuration)
                .SetDelay(_detailsFadeDuration)
                .SetId(TweensId);
        }

        private void HideDetails()
        {
            _footer.DOFade(0f, _detailsFadeDuration)
                .SetId(TweensId);
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceChallengeDisplay);
        }
    }
}
