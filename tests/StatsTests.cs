/*
 * Checks the stats StatsManager keeps. It covers a game with deaths, a revive and jumps of several
 * heights, games played inside challenges, and the days-in-a-row count, which is seeded through
 * PlayerPrefs before a game.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Stats;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StatsTests
    {
        private static Dictionary<string, object> Stats { get { return StatsManager.Instance.GetStats(); } }

        [Fact]
        public void TheRecordsFollowAGameAndAreThereAgainAfterARestart()
        {
            Play play = new Play();
            play.Do("touch", "wait 0.1", "release");
            play.Jump(20);
            play.Jump(45);
            // The landing at -80 ends the game after three scoring jumps. The revive then allows
            // one more, non-scoring jump before the last death.
            play.Jump(63, "20 -80 0 1");
            play.Do("wait 2.1", "click ReviveButton", "wait 0.6", "takeoff 0 5", "wait 0.1", "land 0 -60 0 1");

            // The two games are the death before the revive and the final death. There are four
            // jumps, three of them scoring. The jumps at 45 and 63 both count as high, and only
            // the one at 63 counts as huge.
            var expected = new Dictionary<string, object>
            {
                { "TotalGames", 2 }, { "TotalChallengesStarted", 0 }, { "TotalChallengesFailed", 0 }, { "TotalChallengesCompletes", 0 },
                { "TotalJumps", 4 }, { "TotalScoringJumps", 3 }, { "BestJumpsInOneGame", 4 }, { "HighestJump", 66 },
                { "TotalScore", 31 }, { "BestScoreInOneGame", 31 }, { "TotalPerfects", 2 }, { "BestPerfectsInOneGame", 2 },
                { "BestConsecutivePerfects", 2 }, { "TotalHighJumps", 2 }, { "BestHighJumpsInOneGame", 2 }, { "BestConsecutiveHighJumps", 2 },
                { "TotalHugeJumps", 1 }, { "BestHugeJumpsInOneGame", 1 }, { "BestConsecutiveHugeJumps", 1 }, { "TotalRevive", 1 },
                { "BestConsecutiveDaysPlayed", 1 }
            };
            Assert.Equal(expected, Stats);

            // The restarted run reads the same prefs file, so its StatsManager reports the same
            // values.
            play.Restart();
            Assert.Equal(expected, Stats);
        }

        [Fact]
        public void InAChallengeOnlyTheStatsThatCountThereMove()
        {
            Play play = new Play();
            Challenges.ChallengesManager.Instance.StartChallenge(1);
            play.Do("wait 0.1", "touch", "wait 0.1", "release");
            play.Jump(45);
            play.Do("trigger FinishLine", "click CompleteEndButton", "wait 0.1");
            Challenges.ChallengesManager.Instance.StartChallenge(1);
            // The second start of the same challenge ends in a death on a non-scoring jump.
            play.Do("wait 0.1", "touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.1", "land 0 -60 0 1");

            // A death in a challenge counts as a game twice: once as a death, once as a failure.
            Assert.Equal(new object[] { 3, 2, 1, 1, 2, 0, 0, 0, 0, 0 }, new[] { "TotalGames", "TotalChallengesStarted", "TotalChallengesFailed",
                "TotalChallengesCompletes", "TotalJumps", "BestJumpsInOneGame", "HighestJump", "TotalHighJumps", "TotalRevive", "BestPerfectsInOneGame" }
                .Select(key => Stats[key]));
        }

        [Theory]
        [InlineData(-1, 4)]
        [InlineData(0, 3)]
        [InlineData(-2, 1)]
        public void DaysInARowGoOnAfterYesterdayStayOnTheSameDayAndRestartAfterAGap(int lastDayPlayed, int streak)
        {
            Play play = new Play();
            // The last day played is stored with the invariant culture, offset from today by the
            // case's days, and the stored run of days is 3.
            PlayerPrefs.SetString("BestConsecutiveDaysPlayed.LastDayPlayed", DateTime.Today.AddDays(lastDayPlayed).ToString(CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt("BestConsecutiveDaysPlayed.ConsecutiveDays", 3);
            play.Do("touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.1", "land 0 -60 0 1");

            // Yesterday extends 3 to 4, the same day leaves 3, and two days ago restarts the run
            // at 1.
            Assert.Equal(streak, PlayerPrefs.GetInt("BestConsecutiveDaysPlayed.ConsecutiveDays", 0));
            // Traced: a streak of 1 expects a best of 1, a streak of 3 (the same day) expects 0,
            // and a streak of 4 expects 4.
            Assert.Equal(streak == 1 ? 1 : streak == 3 ? 0 : 4, Stats["BestConsecutiveDaysPlayed"]);
        }
    }
}
