using Challenges;
using Events;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Carried by the course's last piece: the player's body entering it ends the course, once.
    /// </summary>
    public class FinishLine : MonoBehaviour
    {
        private bool _reached;

        private void OnEnable()
        {
            _reached = false;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Ignores other triggers, such as the player's ground sensor, as Ring does.
            if (other.isTrigger || _reached || !ChallengesManager.IsInChallenge())
            {
                return;
            }

            _reached = true;
            GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.FinishLineReached, ChallengesManager.CurrentChallengeId));
        }
    }
}
