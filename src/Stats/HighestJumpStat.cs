/*
 * Keeps the greatest jump height seen, floored to an int, so a climax height of 12.7 stores 12; it
 * does not update during challenges.
 */
using Events;
using UnityEngine;

namespace Stats {
    public class HighestJumpStat : Stat {
        public HighestJumpStat() : base(StatsManager.HighestJumpStatKey, updateInChallenges: false) {
            GameEvents.AddListener(JumpClimaxEvent.TYPE, OnJumpClimax);
        }
        void OnJumpClimax(Events.Event e) {
            UpdateIfBetter(Mathf.FloorToInt(((JumpClimaxEvent) e).MaxHeight));
        }
    }
}
