/*
 * Creates all twenty-one game stats in Awake, each loading its saved value and registering its own
 * event listeners, and exposes them both as typed properties and through a list searched by key.
 * The key constants are the PlayerPrefs keys and the keys carried by StatUpdateEvent, so changing
 * a key's text leaves its previously saved value unread. StatSkin reads stats through Instance and
 * GetStatForKey, so that code depends on this Awake having run.
 */
using System;
using System.Collections.Generic;
using Events;
using UnityEngine;

namespace Stats {
    public class StatsManager : MonoBehaviour {
        /// <summary>
        /// Stat skins pass these same constants, so a skin and its stat always agree on the key
        /// string.
        /// </summary>
        public static readonly string TotalGamesStatKey = "TotalGames";
        public static readonly string TotalChallengesStartedStatKey = "TotalChallengesStarted";
        public static readonly string TotalChallengesFailedStatKey = "TotalChallengesFailed";
        public static readonly string TotalChallengesCompletedStatKey = "TotalChallengesCompletes";
        public static readonly string TotalJumpsStatKey = "TotalJumps";
        public static readonly string TotalScoringJumpsStatKey = "TotalScoringJumps";
        public static readonly string BestJumpsInOneGameStatKey = "BestJumpsInOneGame";
        public static readonly string HighestJumpStatKey = "HighestJump";
        public static readonly string TotalScoreStatKey = "TotalScore";
        public static readonly string BestScoreInOneGameStatKey = "BestScoreInOneGame";
        public static readonly string TotalPerfectsStatKey = "TotalPerfects";
        public static readonly string BestPerfectsInOneGameStatKey = "BestPerfectsInOneGame";
        public static readonly string BestConsecutivePerfectsStatKey = "BestConsecutivePerfects";
        public static readonly string TotalHighJumpsStatKey = "TotalHighJumps";
        public static readonly string BestHighJumpsInOneGameStatKey = "BestHighJumpsInOneGame";
        public static readonly string BestConsecutiveHighJumpsStatKey = "BestConsecutiveHighJumps";
        public static readonly string TotalHugeJumpsStatKey = "TotalHugeJumps";
        public static readonly string BestHugeJumpsInOneGameStatKey = "BestHugeJumpsInOneGame";
        public static readonly string BestConsecutiveHugeJumpsStatKey = "BestConsecutiveHugeJumps";
        public static readonly string TotalReviveStatKey = "TotalRevive";
        public static readonly string BestConsecutiveDaysPlayedStatKey = "BestConsecutiveDaysPlayed";
        
        /// <summary>
        /// Set in Awake; it stays null until then, so stat lookups through it fail before this
        /// component wakes.
        /// </summary>
        public static StatsManager Instance { get; private set; }

        public TotalGamesStat TotalGames { get; private set; }
        public TotalChallengesStartedStat TotalChallengesStarted { get; private set; }
        public TotalChallengesFailedStat TotalChallengesFailed { get; private set; }
        public TotalChallengesCompletedStat TotalChallengesCompleted { get; private set; }
        public TotalJumpsStat TotalJumps { get; private set; }
        public TotalScoringJumpsStat TotalScoringJumps { get; private set; }
        public BestJumpsInOneGameStat BestJumpsInOneGame { get; private set; }
        public HighestJumpStat HighestJump { get; private set; }
        public TotalScoreStat TotalScore { get; private set; }
        public BestScoreInOneGameStat BestScoreInOneGame { get; private set; }
        public TotalPerfectsStat TotalPerfects { get; private set; }
        public BestPerfectsInOneGameStat BestPerfectsInOneGame { get; private set; }
        public BestConsecutivePerfectsStat BestConsecutivePerfects { get; private set; }
        public TotalHighJumpsStat TotalHighJumps { get; private set; }
        public BestHighJumpsInOneGameStat BestHighJumpsInOneGame { get; private set; }
        public BestConsecutiveHighJumpsStat BestConsecutiveHighJumps { get; private set; }
        public TotalHugeJumpsStat TotalHugeJumps { get; private set; }
        public BestHugeJumpsInOneGameStat BestHugeJumpsInOneGame { get; private set; }
        public BestConsecutiveHugeJumpsStat BestConsecutiveHugeJumps { get; private set; }
        public TotalReviveStat TotalRevive { get; private set; }
        public BestConsecutiveDaysPlayedStat BestConsecutiveDaysPlayed { get; private set; }

        /// <summary>
        /// Used by GetStatForKey, GetStats and logging; a stat given a property but left out of
        /// this list cannot be found by key.
        /// </summary>
        List<Stat> _allStats;

        void Awake() {
            Instance = this;
            // Each constructor reads PlayerPrefs and subscribes to GameEvents, so the stats only
            // start counting from this point.
            TotalGames = new TotalGamesStat();
            TotalChallengesStarted = new TotalChallengesStartedStat();
            TotalChallengesFailed = new TotalChallengesFailedStat();
            TotalChallengesCompleted = new TotalChallengesCompletedStat();
            TotalJumps = new TotalJumpsStat();
            TotalScoringJumps = new TotalScoringJumpsStat();
            BestJumpsInOneGame = new BestJumpsInOneGameStat();
            HighestJump = new HighestJumpStat();
            TotalScore = new TotalScoreStat();
            BestScoreInOneGame = new BestScoreInOneGameStat();
            TotalPerfects = new TotalPerfectsStat();
            BestPerfectsInOneGame = new BestPerfectsInOneGameStat();
            BestConsecutivePerfects = new BestConsecutivePerfectsStat();
            TotalHighJumps = new TotalHighJumpsStat();
            BestHighJumpsInOneGame = new BestHighJumpsInOneGameStat();
            BestConsecutiveHighJumps = new BestConsecutiveHighJumpsStat();
            TotalHugeJumps = new TotalHugeJumpsStat();
            BestHugeJumpsInOneGame = new BestHugeJumpsInOneGameStat();
            BestConsecutiveHugeJumps = new BestConsecutiveHugeJumpsStat();
            TotalRevive = new TotalReviveStat();
            BestConsecutiveDaysPlayed = new BestConsecutiveDaysPlayedStat();//Initialize
            _allStats = new List<Stat> {
                TotalGames,
                TotalChallengesStarted,
                TotalChallengesFailed,
                TotalChallengesCompleted,
                TotalJumps,
                TotalScoringJumps,
                BestJumpsInOneGame,
                HighestJump,
                TotalScore,
                BestScoreInOneGame,
                TotalPerfects,
                BestPerfectsInOneGame,
                BestConsecutivePerfects,
                TotalHighJumps,
                BestHighJumpsInOneGame,
                BestConsecutiveHighJumps,
                TotalHugeJumps,
                BestHugeJumpsInOneGame,
                BestConsecutiveHugeJumps,
                TotalRevive,
                BestConsecutiveDaysPlayed
            };
            // Logs every key and value once at startup.
            PrintCurrentStats();
        }

        void PrintCurrentStats() {
            foreach (var stat in _allStats) {
                Debug.Log(stat.Key + " : " + stat.Value);
            }
        }

        /// <summary>
        /// Builds a new dictionary on each call, holding each stat's value as a boxed int under its
        /// key.
        /// </summary>
        public Dictionary<string, object> GetStats() {
            var result = new Dictionary<string, object>();
            foreach (var stat in _allStats) {
                result[stat.Key] = stat.Value;
            }
            return result;
        }

        /// <summary>
        /// Linear search by key; an unknown key throws instead of returning null, so every StatSkin
        /// key must match one of the constants above.
        /// </summary>
        public Stat GetStatForKey(string statKey) {
            foreach (var stat in _allStats) {
                if (stat.Key == statKey) {
                    return stat;
                }
            }

            throw new Exception("No stat with key : " + statKey);
        }
    }
}
