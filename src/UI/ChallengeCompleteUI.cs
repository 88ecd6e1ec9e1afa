/*
 * Hides the panel on load and shows it when a challenge-complete event fires; the listener stays
 * registered while the panel is inactive and is removed only on destroy.
 */
using Events;
using UnityEngine;

namespace UI
{
    public class ChallengeCompleteUI : MonoBehaviour
    {
        private void Awake()
        {
            gameObject.SetActive(false);
            GameEvents.AddListener(ChallengeEvent.Complete, OnChallengeComplete);
        }

        private void OnChallengeComplete(Events.Event obj)
        {
            gameObject.SetActive(true);
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(ChallengeEvent.Complete, OnChallengeComplete);
        }
    }
}
