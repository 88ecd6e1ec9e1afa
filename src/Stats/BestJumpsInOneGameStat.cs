/*
 * Counts jump starts within one game through BestInOneGameStat, keeping the best per-game count
 * outside challenges.
 */
using Events;

namespace Stats {
    public class BestJumpsInOneGameStat : BestInOneGameStat {
        public BestJumpsInOneGameStat()
            : base(StatsManager.BestJumpsInOneGameStatKey, updateInChallenge: false) {
            GameEvents.AddListener(JumpEvent.STARTED, OnJump);
        }

        void OnJump(Events.Event e) {
            Increment();
        }
    }
}
