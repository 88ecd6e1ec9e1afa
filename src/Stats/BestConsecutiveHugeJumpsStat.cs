/*
 * Records the longest streak of huge jumps: each huge jump raises an in-memory counter and offers
 * it as a new best, while a jump that reaches its climax without a huge jump resets the counter;
 * the stored value is not changed during challenges.
 */
using Events;

namespace Stats {
    public class BestConsecutiveHugeJumpsStat : Stat {
        int _counter;
        bool _didHugeJump;
        public BestConsecutiveHugeJumpsStat()
            : base(StatsManager.BestConsecutiveHugeJumpsStatKey, updateInChallenges: false) {
            GameEvents.AddListener(JumpEvent.STARTED, OnJumpStart);
            GameEvents.AddListener(JumpEvent.HUGE, OnHugeJump);
            GameEvents.AddListener(JumpClimaxEvent.TYPE, OnJumpClimaxReached);
            _counter = 0;
            _didHugeJump = false;
        }

        void OnJumpStart(Events.Event obj) {
            _didHugeJump = false;
        }

        void OnHugeJump(Events.Event obj) {
            _counter++;
            UpdateIfBetter(_counter);
            _didHugeJump = true;
        }

        void OnJumpClimaxReached(Events.Event obj) {
            // The flag is cleared by JumpEvent.STARTED, so the streak survives only if HUGE fired
            // since that start.
            if (!_didHugeJump) {
                _counter = 0;
            }
        }
    }
}
