/*
 * Counts high jumps within one game through BestInOneGameStat, keeping the best per-game count
 * outside challenges.
 */
using Events;

namespace Stats {
    public class BestHighJumpsInOneGameStat : BestInOneGameStat {
        public BestHighJumpsInOneGameStat()
            : base(StatsManager.BestHighJumpsInOneGameStatKey, updateInChallenge: false) {
            GameEvents.AddListener(JumpEvent.HIGH, OnHighJump);
        }
        void OnHighJump(Events.Event obj) {
            Increment();
        }
    }
}
