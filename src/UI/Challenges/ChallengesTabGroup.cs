/*
 * On a ForceDisplayPreviousChallenge event, waits until the end of the frame, looks up the event
 * challenge's type and selects the first tab of that type.
 */
using System.Collections;
using Challenges;
using Events;
using UnityEngine;

namespace UI.Challenges
{
    public class ChallengesTabGroup : TabGroup
    {
        private void Awake()
        {
            base.Awake();
            GameEvents.AddListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceTab);
        }

        private void ForceTab(Events.Event e)
        {
            StartCoroutine(ForceTabCoroutine((ChallengeEvent) e));
        }

        private IEnumerator ForceTabCoroutine(ChallengeEvent e)
        {
            yield return new WaitForEndOfFrame();

            ChallengeType challengeType = ChallengesManager.Instance.GetChallenge(e.Id).Type;

            foreach (Tab tab in Tabs)
            {
                // Every tab in this group must be a ChallengesTab or the cast throws; if no tab
                // matches, the selection is left as it was.
                ChallengesTab challengesTab = (ChallengesTab) tab;

                if (challengesTab.ChallengeType == challengeType)
                {
                    TabSelected(tab);
                    break;
                }
            }
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceTab);
        }
    }
}
