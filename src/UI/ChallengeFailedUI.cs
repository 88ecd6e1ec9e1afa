/*
 * Hides the panel on load and shows it when a challenge-failed event fires; the listener stays
 * registered while hidden and is removed only on destroy.
 */
using Events;
using UnityEngine;

namespace UI
{
    public class ChallengeFailedUI : MonoBehaviour
    {
        private void Awake()
        {
            gameObject.SetActive(false);
            GameEvents.AddListener(ChallengeEvent.Failed, OnChallengeFailed);
        }

        private void OnChallengeFailed(Events.Event obj)
        {
            gameObject.SetActive(true);
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(ChallengeEvent.Failed, OnChallengeFailed);
        }
    }
}
