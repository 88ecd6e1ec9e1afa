/*
 * Counts every challenge-complete event; updateInChallenges is true, so the increment is stored
 * even during a challenge.
 */
using Events;

namespace Stats {
    public class TotalChallengesCompletedStat : Stat {
        public TotalChallengesCompletedStat()
            : base(StatsManager.TotalChallengesCompletedStatKey, updateInChallenges: true) {
            GameEvents.AddListener(ChallengeEvent.Complete, OnChallengeComplete);
        }

        void OnChallengeComplete(Events.Event obj) {
            Increment();
        }
    }
}
