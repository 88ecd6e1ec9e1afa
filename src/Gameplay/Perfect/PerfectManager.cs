/*
 * Keeps a streak of perfect landings as an index into a table of multipliers, and sends it back to
 * the first step on death or on any validated landing that is not perfect. Game start, challenge
 * start and revive turn grading on, while game over, challenge failure and the finish line turn it
 * off, so landings validated outside play leave the streak as it is. Each validated landing is
 * graded with the serialized angle and speed-loss limits. A perfect one raises the index, shows
 * that step's text and dispatches perfect events. Reaching or leaving the last index also
 * dispatches enter and exit events, and other components read the current multiplier and the max
 * state.
 */
using Challenges;
using Events;
using Misc;
using UnityEngine;
using UnityEngine.UI;
using Event = Events.Event;

namespace Gameplay.Perfect
{
    public class PerfectManager : MonoBehaviour
    {
        /// <summary>
        /// Multiplier for each streak step. Index 0 is the value after a reset, and the last entry
        /// is the cap the streak stops at.
        /// </summary>
        [SerializeField] private int[] _perfectMultipliers;

        /// <summary>
        /// One text object per step above zero. Step n uses element n - 1, so this needs one entry
        /// fewer than the multiplier table.
        /// </summary>
        [SerializeField] private GameObject[] _perfectTexts;

        [SerializeField] private float _maxAngleForPerfect;
        [SerializeField] private float _maxSpeedLossForPerfect;

        /// <summary>
        /// Current streak step, kept between 0 and the last multiplier index.
        /// </summary>
        private int _perfectMultiplierIndex;

        private bool _isGameStarted;

        private void Awake()
        {
            GameEvents.AddListener(GameStartedEvent.TYPE, OnGameStarted);
            GameEvents.AddListener(ChallengeEvent.Started, OnGameStarted);

            GameEvents.AddListener(DeathEvent.TYPE, ResetPerfectMultiplier);
            GameEvents.AddListener(LandingValidatedEvent.TYPE, LandingValidated);

            GameEvents.AddListener(ReviveEvent.TYPE, OnRevive);
            
            GameEvents.AddListener(GameOverEvent.TYPE, OnGameFinished);
            GameEvents.AddListener(ChallengeEvent.Failed, OnGameFinished);
            GameEvents.AddListener(ChallengeEvent.FinishLineReached,OnGameFinished);

            // With the index at 0, this sends the non-perfect event, and also the exit event when
            // the table has a single entry, because 0 is then the last index.
            ResetPerfectMultiplier(null);
        }

        private void OnGameStarted(Event obj)
        {
            _isGameStarted = true;
        }
        private void OnGameFinished(Event obj)
        {
            _isGameStarted = false;
        }
        
        private void OnRevive(Event obj)
        {
            _isGameStarted = true;
        }

        /// <summary>
        /// Landings validated while not in play are dropped without grading. A perfect landing
        /// sends its event before the index is raised, then shows the text for the new step. The
        /// vibration fires on every perfect landing while at the cap, not only on the one that
        /// reaches it.
        /// </summary>
        private void LandingValidated(Event e)
        {
            if (!_isGameStarted)
            {
                return;
            }
            
            Landing landing = ((LandingValidatedEvent) e).Landing;

            // The landing grades itself with these limits, and IsPerfect is read only after this
            // call.
            landing.ComputePerfectLanding(_maxAngleForPerfect, _maxSpeedLossForPerfect);

            if (landing.IsPerfect())
            {
                GameEvents.DispatchEvent(new PerfectEvent(PerfectEvent.PERFECT_LANDING));
                IncrementPerfectMultiplier();
                DisplayPerfect(_perfectMultiplierIndex);

                if (IsMaxPerfect())
                {
                    VibrationUtils.Vibrate();
                }
            }
            else
            {
                ResetPerfectMultiplier(null);
            }
        }

        /// <summary>
        /// Every reset sends the non-perfect event, including the call from Awake and resets on
        /// death. The exit event goes out only when the streak was at the cap before dropping to 0.
        /// The Event parameter lets this be registered as the death listener and also be called
        /// with null.
        /// </summary>
        private void ResetPerfectMultiplier(Event e)
        {
            GameEvents.DispatchEvent(new PerfectEvent(PerfectEvent.NON_PERFECT_LANDING));

            if (IsMaxPerfectMultiplier(_perfectMultiplierIndex))
            {
                GameEvents.DispatchEvent(new PerfectEvent(PerfectEvent.EXIT_MAX));
            }

            _perfectMultiplierIndex = 0;
        }

        private void IncrementPerfectMultiplier()
        {
            // Clamped to the last index, so more perfects at the cap keep it there. With 4
            // multipliers, index 3 stays 3.
            int newValue = Mathf.Min(_perfectMultiplierIndex + 1, _perfectMultipliers.Length - 1);

            // Enter-max is sent only on the step that reaches the cap, not on repeat perfects
            // already at it.
            if (!IsMaxPerfectMultiplier(_perfectMultiplierIndex) && IsMaxPerfectMultiplier(newValue))
            {
                GameEvents.DispatchEvent(new PerfectEvent(PerfectEvent.ENTER_MAX));
            }

            _perfectMultiplierIndex = newValue;
        }

        private bool IsMaxPerfectMultiplier(int multiplierIndex)
        {
            return multiplierIndex == _perfectMultipliers.Length - 1;
        }

        private void DisplayPerfect(int perfectMultiplierIndex)
        {
            // Step 0 has no text object, so nothing is shown.
            if (perfectMultiplierIndex > 0)
            {
                GameObject text = _perfectTexts[perfectMultiplierIndex - 1];

                // The multiplier line is appended once per text object. With a multiplier of 2 the
                // text gains "\nX2", and later perfects at that step only retrigger the animation.
                if (!text.GetComponent<Text>().text.Contains("\n"))
                {
                    Text multiplierText = text.GetComponent<Text>();
                    multiplierText.text += "\nX" + _perfectMultipliers[perfectMultiplierIndex];
                }

                text.GetComponent<Animator>().SetTrigger("PerfectTrigger");
            }
        }

        /// <summary>
        /// After a reset this returns the first entry of the table.
        /// </summary>
        public int GetMultiplier()
        {
            return _perfectMultipliers[_perfectMultiplierIndex];
        }

        public bool IsMaxPerfect()
        {
            return IsMaxPerfectMultiplier(_perfectMultiplierIndex);
        }
        
        /// <summary>
        /// Removes exactly the handlers added in Awake, so events raised after destruction do not
        /// reach this component.
        /// </summary>
        private void OnDestroy()
        {
            GameEvents.RemoveListener(GameStartedEvent.TYPE, OnGameStarted);
            GameEvents.RemoveListener(ChallengeEvent.Started, OnGameStarted);
            
            GameEvents.RemoveListener(DeathEvent.TYPE, ResetPerfectMultiplier);
            GameEvents.RemoveListener(LandingValidatedEvent.TYPE, LandingValidated);

            GameEvents.RemoveListener(ReviveEvent.TYPE, OnRevive);
            
            GameEvents.RemoveListener(GameOverEvent.TYPE, OnGameFinished);
            GameEvents.RemoveListener(ChallengeEvent.Failed, OnGameFinished);
            GameEvents.RemoveListener(ChallengeEvent.FinishLineReached,OnGameFinished);
        }
    }
}
