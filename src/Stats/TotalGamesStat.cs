/*
 * Counts games played: one for each death event and one for each challenge completion or failure,
 * updating even during a challenge.
 */
using Challenges;
using Events;

namespace Stats {
    public class TotalGamesStat : Stat {
        public TotalGamesStat() : base(StatsManager.TotalGamesStatKey, updateInChallenges: true) {
            GameEvents.AddListener(DeathEvent.TYPE, OnGamePlayed);
            GameEvents.AddListener(ChallengeEvent.Complete, OnGamePlayed);
            GameEvents.AddListener(ChallengeEvent.Failed, OnGamePlayed);
        }

        void OnGamePlayed(Events.Event e) {
            Increment();
        }
    }
}
