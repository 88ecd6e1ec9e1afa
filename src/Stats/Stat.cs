/*
 * Base class for persistent integer stats: each value is loaded from PlayerPrefs under its key at
 * construction, and every change is written back and announced with a StatUpdateEvent, which
 * StatSkin listens for.
 */
using Challenges;
using Events;
using UnityEngine;

namespace Stats {
    public abstract class Stat {

        protected Stat(string key, bool updateInChallenges) {
            Key = key;
            UpdateInChallenges = updateInChallenges;
            Value = PlayerPrefs.GetInt(Key, 0);
        }

        public string Key { get; private set; }
        public int Value { get; private set; }
        public bool UpdateInChallenges { get; protected set; }

        protected void Add(int toAdd) {
            UpdateStat(Value + toAdd);
        }
        
        protected void Increment() {
            UpdateStat(Value + 1);
        }
        protected void UpdateIfBetter(int newValue) {
            // Only a strictly larger value is stored, so an equal value neither writes nor
            // dispatches.
            if (newValue > Value) {
                UpdateStat(newValue);
            }
        }
        /// <summary>
        /// Add, Increment and UpdateIfBetter all end up here; during a challenge, a stat without
        /// UpdateInChallenges drops the change entirely.
        /// </summary>
        void UpdateStat(int newValue) {
            if (ChallengesManager.IsInChallenge() && !UpdateInChallenges)
                return;
            Debug.Log("Updating stat \"" + Key + "\" : " + Value + " -> " + newValue);
            Value = newValue;
            PlayerPrefs.SetInt(Key, Value);
            GameEvents.DispatchEvent(new StatUpdateEvent(Key, Value));
        }
        /// <summary>
        /// Writes zero directly, skipping the challenge check and dispatching no update event.
        /// </summary>
        public void Reset() {
            Value = 0;
            PlayerPrefs.SetInt(Key, 0);
        }
    }
}
