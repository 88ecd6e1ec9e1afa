/*
 * Counts every challenge-failed event, storing the count even during a challenge.
 */
using Events;

namespace Stats {
    public class TotalChallengesFailedStat : Stat {
        public TotalChallengesFailedStat() : base(StatsManager.TotalChallengesFailedStatKey, true) {
            GameEvents.AddListener(ChallengeEvent.Failed, OnChallengeFailed);
        }

        void OnChallengeFailed(Events.Event obj) {
            Increment();
        }
    }
}
