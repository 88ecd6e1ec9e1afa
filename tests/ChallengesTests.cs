/*
 * Drives the game through the Play harness's text commands (click, wait, drag, touch, trigger,
 * takeoff, land) and checks what the challenges menu and a running course show. Start opens the
 * menu, picks a type tab and drags the list to a course before pressing Play. Marked reads a list
 * item's private mark objects by reflection. In Projection, a negative m00 stands for a mirrored x
 * axis and a negative m11 for a mirrored y axis. The tests cover listing, completion and its saved
 * progress, the verdicts of several course rules, cancelling, and the menu badge.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Challenges;
using UI.Challenges;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ChallengesTests
    {
        /// <summary>
        /// Expected both as the menu's instruction text and as the in-course Rules label.
        /// </summary>
        private const string RingRules = "Reach the finish line without missing the ring.";

        /// <summary>
        /// Expanded wherever a command list in EachRuleDecidesTheResult holds P. These are the
        /// exact take-off, timing and landing values the tests count as one perfect landing.
        /// </summary>
        private static readonly string[] PerfectJump = { "release", "takeoff 20 20", "wait 1.3", "land 20 -5 0 1", "wait 0.5" };

        /// <summary>
        /// Opens the menu, picks the tab and swipes to the course's number, then presses Play.
        /// </summary>
        private static Play Start(Play play, string tab, int number)
        {
            // Each list step is 170 units. Course 5 needs a drag of -170 × 4 = -680, and course 1
            // needs a drag of 0.
            play.Do("click ChallengesButton", "wait 0.5", "click " + tab, "wait 0.2", "drag ChallengesList " + (-170 * (number - 1)), "wait 0.5", "click PlayButton", "wait 1");
            return play;
        }

        /// <summary>
        /// Whether the list item with that number shows its "_newImage" or "_completeImage" mark.
        /// </summary>
        private static bool Marked(int number, string mark)
        {
            // Single fails the test unless exactly one list item carries that number.
            ChallengesListItemRenderer item = Object.FindObjectsOfType<ChallengesListItemRenderer>().Single(r => r.Data.ChallengeNumber == number);
            // The private field holds a GameObject. activeSelf is read, so the mark counts even
            // while a parent of it is hidden.
            return ((GameObject)item.GetType().GetField(mark, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item)).activeSelf;
        }

        private static Matrix4x4 Projection { get { return Camera.main.projectionMatrix; } }

        [Fact]
        public void TheMenuListsEachTypeAndPlayStartsTheSelectedCourse()
        {
            Play play = new Play();
            // A first short wait lets startup run before the badge and overall progress are read.
            play.Do("wait 0.1");
            Assert.NotNull(Play.Find<ChallengesBadge>("ChallengesBadge"));
            Assert.Equal("0.00", play.Shows("ChallengesProgress"));

            play.Do("click ChallengesButton", "wait 0.5");
            Assert.Equal("0/35", play.Shows("MirrorYTabProgress"));
            Assert.Equal("Reach the finish line with at least one perfect landing.", play.Shows("InstructionsText"));
            // A fresh save lists 35 items numbered 1 to 35 in order, each marked new and none
            // complete.
            Assert.Equal(Enumerable.Range(1, 35), Object.FindObjectsOfType<ChallengesListItemRenderer>().Select(r => r.Data.ChallengeNumber));
            Assert.All(Enumerable.Range(1, 35), n => Assert.True(Marked(n, "_newImage") && !Marked(n, "_completeImage")));

            // A drag of -680 lands on course 5 (see Start).
            play.Do("click MirrorYTab", "wait 0.2", "drag ChallengesList -680", "wait 0.5");
            Assert.Equal("5", play.Shows("Number"));
            Assert.Equal(RingRules, play.Shows("InstructionsText"));

            // 0.2 s after Play, the black fader is still more than half opaque and the Rules label
            // is absent. The rules show once 0.7 s have passed.
            play.Do("click PlayButton", "wait 0.2");
            Assert.True(Play.Find<Image>("Black").color.a > 0.5f);
            Assert.Null(play.Shows("Rules"));
            play.Do("wait 0.5");
            Assert.Equal(RingRules, play.Shows("Rules"));
            // Course 5 of the MirrorY tab is expected to carry id 2005, with only the y axis
            // mirrored.
            Assert.Equal(2005, ChallengesManager.CurrentChallengeId);
            Assert.True(Projection.m00 > 0 && Projection.m11 < 0);
        }

        [Fact]
        public void ACourseRunToItsFinishLineIsCompleteAndShownAgainInTheMenu()
        {
            Play play = Start(new Play(), "NormalTab", 5);
            Gameplay.Terrain[] pieces = Object.FindObjectsOfType<Gameplay.Terrain>().OrderBy(t => t.GetLeft()).ToArray();
            // Pieces sorted by left edge: the first 15 ids must match course 5's terrain list.
            Assert.Equal(ChallengesManager.Instance.GetChallenge(5).GetTerrains(), pieces.Take(15).Select(t => t.Id));
            // For i from 1 to 14, piece i must start exactly where piece i-1 ends, so the 15
            // pieces join without gaps.
            Assert.All(Enumerable.Range(1, 14), i => Assert.Equal(pieces[i - 1].GetRight(), pieces[i].GetLeft()));
            Assert.Equal(RingRules, play.Shows("Rules"));

            // FinishLine is triggered twice, but the output must mention reaching it only once.
            string output = play.Do("touch", "wait 2.4", "trigger Ring", "wait 1", "release", "trigger FinishLine", "trigger FinishLine", "wait 0.5");
            Assert.Single(Regex.Matches(output, "Finish line reached"));
            Assert.Equal("Challenge complete!", play.Shows("ChallengeCompleteTitle"));
            Assert.Null(play.Shows("ChallengeFailedTitle"));

            // Back in the menu, course 5 is still selected. Only the Normal tab counts the
            // completion, and the overall progress moves off 0.00.
            play.Do("click CompleteEndButton", "wait 0.5");
            Assert.NotNull(Play.Find<Text>("Score"));
            Assert.Equal("5", play.Shows("Number"));
            Assert.Equal(RingRules, play.Shows("InstructionsText"));
            Assert.Equal("1/35", play.Shows("NormalTabProgress"));
            Assert.Equal("0/35", play.Shows("MirrorXTabProgress"));
            Assert.Equal("0.01", play.Shows("ChallengesProgress"));

            // After a restart, course 5 must show complete and no longer new while course 4 stays
            // new, so the marks survive the session.
            play = play.Restart();
            play.Do("click ChallengesButton", "wait 0.5");
            Assert.True(Marked(5, "_completeImage") && !Marked(5, "_newImage"));
            Assert.True(!Marked(4, "_completeImage") && Marked(4, "_newImage"));
        }

        /// <summary>
        /// One course per rule, picked by its number in the Normal tab; the rules that fail early show
        /// the failed screen with no finish line reached.
        /// </summary>
        [Theory]
        [InlineData(5, "touch,wait 3", "ChallengeFailedTitle")] // the ring is missed
        [InlineData(7, "touch,wait 0.2,release,takeoff 20 10,wait 0.3,land 20 -20 0 1,wait 0.5", "ChallengeFailedTitle")] // a landing not perfect
        [InlineData(8, "touch,wait 0.2,P,P,P,P", "ChallengeFailedTitle")] // a perfect too many
        [InlineData(8, "touch,wait 0.2,P,P,P,trigger FinishLine", "ChallengeCompleteTitle")] // exactly the perfects asked
        [InlineData(1, "touch,wait 0.2,trigger FinishLine", "ChallengeFailedTitle")] // course 3 without a perfect
        [InlineData(6, "touch,wait 0.2,release,takeoff 20 10,wait 0.3,land 0 -40 0 1", "ChallengeFailedTitle")] // a death under the lowered threshold
        [InlineData(3, "touch,wait 0.2,trigger FinishLine,wait 0.2,land 0 -60 0 1,wait 0.5", "ChallengeCompleteTitle")] // course 1, a death after the finish
        [InlineData(11, "touch,wait 0.2,P,takeoff 20 50,wait 3.4,land 20 -5 0 1,wait 0.5,trigger FinishLine", "ChallengeFailedTitle")] // course 101: one jump over its fixed line
        public void EachRuleDecidesTheResult(int number, string commands, string screen)
        {
            Play play = Start(new Play(), "NormalTab", number);
            // Each P becomes the five PerfectJump commands. "touch,wait 0.2,P,P,P,trigger
            // FinishLine" therefore sends 2 + 15 + 1 = 18 commands.
            play.Do(commands.Split(',').SelectMany(c => c == "P" ? PerfectJump : new[] { c }).ToArray());

            Assert.NotNull(play.Shows(screen));
            // The other result screen must be absent, so no run may count as both failed and
            // complete.
            Assert.Null(play.Shows(screen == "ChallengeFailedTitle" ? "ChallengeCompleteTitle" : "ChallengeFailedTitle"));
        }

        [Fact]
        public void CancelRestoresTheDefaultSettingsAndShowsTheCourseAgain()
        {
            Play play = Start(new Play(), "MirrorXYTab", 6);
            // The MirrorXY course mirrors both axes, and Cancel must undo both.
            Assert.True(Projection.m00 < 0 && Projection.m11 < 0);

            play.Do("touch", "wait 0.2", "release", "click CancelChallengeButton", "wait 0.5");
            Assert.True(Projection.m00 > 0 && Projection.m11 > 0);
            Assert.Equal("6", play.Shows("Number"));
            Assert.Equal("Reach the finish line: hard landings are deadlier here.", play.Shows("InstructionsText"));
            // Starting course 6 of MirrorXY clears its new mark in that tab only. Course 6 of the
            // Normal tab is still new.
            Assert.False(Marked(6, "_newImage"));
            play.Do("click NormalTab", "wait 0.2");
            Assert.True(Marked(6, "_newImage"));

            // The default death threshold is back: this landing killed in the course, not here.
            play.Do("click CloseChallengesButton", "wait 0.5", "touch", "wait 0.2", "release", "takeoff 20 10", "wait 0.3", "land 0 -40 0 1", "wait 0.5");
            Assert.Equal("0", play.Shows("Score"));
        }

        [Fact]
        public void TheBadgeHidesOnceEveryCourseHasBeenStarted()
        {
            Play play = new Play();
            foreach (ChallengeType type in new[] { ChallengeType.Normal, ChallengeType.MirrorX, ChallengeType.MirrorY, ChallengeType.MirrorXY })
            {
                // Every course of the four types gets its Challenge_IsNew_ key set to 1, which
                // this test takes as every course having been started.
                foreach (Challenge challenge in ChallengesManager.Instance.GetChallengesForType(type)) PlayerPrefs.SetInt("Challenge_IsNew_" + challenge.Id, 1);
            }

            // The restart makes the badge decide from the saved keys.
            play = play.Restart();
            play.Do("wait 0.1");
            Assert.Null(Play.Find<ChallengesBadge>("ChallengesBadge"));
        }
    }
}
