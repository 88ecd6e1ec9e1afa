/*
 * Counts every challenge-started event, storing the count even during a challenge.
 */
using Events;

namespace Stats {
    public class TotalChallengesStartedStat : Stat {
        public TotalChallengesStartedStat() : base(StatsManager.TotalChallengesStartedStatKey, true) {
            GameEvents.AddListener(ChallengeEvent.Started, OnChallengeStarted);
        }

        void OnChallengeStarted(Events.Event obj) {
            Increment();
        }
    }
}
