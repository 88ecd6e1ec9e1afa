/*
 * Counts huge jumps within one game through BestInOneGameStat, keeping the best per-game count
 * outside challenges.
 */
using Events;

namespace Stats {
    public class BestHugeJumpsInOneGameStat : BestInOneGameStat {
        public BestHugeJumpsInOneGameStat()
            : base(StatsManager.BestHugeJumpsInOneGameStatKey, updateInChallenge: false) {
            GameEvents.AddListener(JumpEvent.HUGE, OnHugeJump);
        }

        void OnHugeJump(Events.Event obj) {
            Increment();
        }
    }
}
