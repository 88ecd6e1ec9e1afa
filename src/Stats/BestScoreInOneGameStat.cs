/*
 * Adds each score event's points to the per-game counter, keeping the best per-game total outside
 * challenges.
 */
using Events;

namespace Stats {
    public class BestScoreInOneGameStat : BestInOneGameStat {
        public BestScoreInOneGameStat()
            : base(StatsManager.BestScoreInOneGameStatKey, updateInChallenge: false) {
            GameEvents.AddListener(ScoreEvent.TYPE, OnScore);
        }

        void OnScore(Events.Event e) {
            Add(((ScoreEvent) e).Score);
        }
    }
}
