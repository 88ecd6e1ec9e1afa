/*
 * Counts perfect landings within one game through BestInOneGameStat, keeping the best per-game
 * count outside challenges.
 */
using Events;

namespace Stats {
    public class BestPerfectsInOneGameStat : BestInOneGameStat {
        public BestPerfectsInOneGameStat()
            : base(StatsManager.BestPerfectsInOneGameStatKey, updateInChallenge: false) {
            GameEvents.AddListener(PerfectEvent.PERFECT_LANDING, OnPerfect);
        }
        void OnPerfect(Events.Event obj) {
            Increment();
        }
    }
}
