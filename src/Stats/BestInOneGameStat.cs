using Challenges;
using Events;
using UnityEngine;

namespace Stats {
    //Stats that uses a Counter to remember its value while a game is running, and resets it when a new game starts
    public abstract class BestInOneGameStat : Stat {
        /// <summary>
        /// Running total for the current game only; it is never saved, unlike Value, which holds
        /// the best.
        /// </summary>
        int _counter;

        protected BestInOneGameStat(string key, bool updateInChallenge) : base(key, updateInChallenge) {
            // Both normal games and challenges start a new count, so one game's total never
            // carries over into the next.
            GameEvents.AddListener(GameStartedEvent.TYPE, Reset);
            GameEvents.AddListener(ChallengeEvent.Started, Reset);
            _counter = 0;
        }

        void Reset(Events.Event e) {
            _counter = 0;
        }

        /// <summary>
        /// Hides Stat.Add: it adds to the per-game counter, and the saved value only changes when
        /// the counter passes it.
        /// </summary>
        protected void Add(int toAdd) {
            _counter += toAdd;
            UpdateIfBetter(_counter);
        }

        protected void Increment() {
            Add(1);
        }
    }
}
