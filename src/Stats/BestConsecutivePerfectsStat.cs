/*
 * Records the longest run of perfect landings: each perfect landing extends an in-memory counter
 * and offers it as a new best, and any non-perfect landing resets it; the stored value is not
 * changed during challenges.
 */
using Events;

namespace Stats {
    public class BestConsecutivePerfectsStat : Stat {
        int _counter;
        public BestConsecutivePerfectsStat()
            : base(StatsManager.BestConsecutivePerfectsStatKey, updateInChallenges: false) {
            GameEvents.AddListener(PerfectEvent.PERFECT_LANDING, OnPerfect);
            GameEvents.AddListener(PerfectEvent.NON_PERFECT_LANDING, OnNonPerfect);
            _counter = 0;
        }

        void OnPerfect(Events.Event obj) {
            _counter++;
            UpdateIfBetter(_counter);
        }

        void OnNonPerfect(Events.Event e) {
            _counter = 0;
        }
    }
}
