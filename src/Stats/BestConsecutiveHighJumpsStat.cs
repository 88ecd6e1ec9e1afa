/*
 * Records the longest streak of high jumps: each high jump raises an in-memory counter and offers
 * it as a new best, while a jump that reaches its climax without a high jump resets the counter;
 * the stored value is not changed during challenges.
 */
using Events;

namespace Stats {
    public class BestConsecutiveHighJumpsStat : Stat {
        int _counter;
        bool _didHighJump;
        public BestConsecutiveHighJumpsStat()
            : base(StatsManager.BestConsecutiveHighJumpsStatKey, updateInChallenges: false) {
            GameEvents.AddListener(JumpEvent.STARTED, OnJumpStart);
            GameEvents.AddListener(JumpEvent.HIGH, OnHighJump);
            GameEvents.AddListener(JumpClimaxEvent.TYPE, OnJumpClimaxReached);
            _counter = 0;
            _didHighJump = false;
        }

        void OnJumpStart(Events.Event obj) {
            _didHighJump = false;
        }

        void OnHighJump(Events.Event obj) {
            _counter++;
            UpdateIfBetter(_counter);
            _didHighJump = true;
        }

        void OnJumpClimaxReached(Events.Event obj) {
            // The flag is cleared by JumpEvent.STARTED, so the streak survives only if HIGH fired
            // since that start.
            if (!_didHighJump) {
                _counter = 0;
            }
        }
    }
}
