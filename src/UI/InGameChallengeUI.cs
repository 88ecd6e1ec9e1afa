/*
 * Close button for a running challenge: it dispatches a cancel event with the current challenge
 * id, fades to black and reloads the Game scene when the fade completes.
 */
using Challenges;
using DG.Tweening;
using Events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UI
{
    public class InGameChallengeUI : MonoBehaviour
    {
        public void OnCloseTriggered()
        {
            Debug.Log("Cancelling current challenge ...");
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Canceled, ChallengesManager.CurrentChallengeId));


            FadeToBlack.Instance.FadeIn()
                .OnComplete(() =>
                {
                    SceneManager.LoadScene("Game");
                });
        }
    }
}
