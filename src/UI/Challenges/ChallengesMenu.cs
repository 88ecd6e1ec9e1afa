/*
 * Menu that also opens itself on a ForceDisplayPreviousChallenge event. It waits for the end of
 * the frame, then shows with a zero-length transition so the camera jumps straight to it.
 */
using System.Collections;
using Events;
using UnityEngine;

namespace UI.Challenges
{
    public class ChallengesMenu : Menu
    {
        private void Awake()
        {
            base.Awake();
            GameEvents.AddListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceImmediateShow);
        }

        private void ForceImmediateShow(Events.Event obj)
        {
            StartCoroutine(ForceImmediateShowCoroutine());
        }

        private IEnumerator ForceImmediateShowCoroutine()
        {
            // Moves the show out of the event dispatch to the end of the frame.
            yield return new WaitForEndOfFrame();
            Debug.Log("Forcing challenges menu display for previous challenge ...");
            Show(0f);
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            GameEvents.RemoveListener(ChallengeEvent.ForceDisplayPreviousChallenge, ForceImmediateShow);
        }
    }
}
