/*
 * Exercises the skins. It covers unlocking by deaths, stats, feats, challenges and purchase, and
 * the new mark and unlock notice. It also covers choosing skins in the carousel and seeing them on
 * the ball, ground and setting. Commands are written as pipe-separated strings that the local Do
 * splits into host commands. Several tests write stats into PlayerPrefs and then call Restart, so
 * the new run reads them from the same prefs file. Skin checks go through SkinsManager.Instance,
 * which belongs to whichever run is current.
 */
using System.Collections;
using System.Linq;
using Gameplay;
using Gameplay.Player;
using Purchases;
using Skins;
using UI.Skins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Terrain = Gameplay.Terrain;

namespace Tests
{
    /// <summary>
    /// Swipes move the carousel from the selected skin by pages of 220 (a cell and its spacing):
    /// -2420 goes from the default ball to the 11th after it, Ghost.
    /// </summary>
    public class SkinsTests
    {
        /// <summary>
        /// A jump at 20 landed gently at 1.3 s, then enough time for the landing to be validated.
        /// This makes a clean landing in the score tests.
        /// </summary>
        private const string Perfect = "takeoff 20 20|wait 1.3|land 20 -5 0 1|wait 0.5";
        /// <summary>
        /// The landing at -60 ends the game.
        /// </summary>
        private const string Die = "takeoff 5 5|wait 0.3|land 0 -60 0 1|wait 0.5";
        /// <summary>
        /// Waits for the game-over screen, then EndButton loads the game again.
        /// </summary>
        private const string NextGame = "wait 3|click EndButton|wait 1";

        [Fact]
        public void AGameOverOnZeroUnlocksGhostWithANoticeAndItsFirstGameClearsItsNewMark()
        {
            Play play = new Play();
            // Taken before any game, so it can be compared after the screen has been reloaded.
            int listeners = UnlockListeners();
            Assert.True(Skin(SkinType.Setting, SkinId.Default).IsUnlocked());
            // The ball dies with a score of 0, which unlocks Ghost here.
            Do(play, "touch|wait 0.2|release|" + Die);

            Assert.True(Skin(SkinType.Player, SkinId.Ghost).IsUnlocked());
            Assert.Equal("New ball unlocked!", play.Shows("SkinUnlockText"));
            Assert.NotNull(Play.Find<SkinBadge>("SkinsBadge"));
            Assert.Equal("0.09", play.Shows("SkinsProgress"));

            // The reloaded screen's listeners replace the old screen's.
            Do(play, NextGame);
            Assert.Equal(listeners, UnlockListeners());
            // The drag of -2420 is eleven pages from the default ball and lands on Ghost. Using
            // Ghost keeps its new mark until a game is played with it.
            Do(play, "click SkinsButton|wait 0.5|drag SkinsList -2420|wait 1|click UseButton|click CloseSkinsButton|wait 1");
            Assert.True(Skin(SkinType.Player, SkinId.Ghost).IsNew());
            string output = Do(play, "touch|wait 0.2|release|" + Die);

            // The game with Ghost clears its mark, and this second game also unlocks Night. Yet no
            // notice shows and Ghost is not announced again.
            Assert.False(Skin(SkinType.Player, SkinId.Ghost).IsNew());
            Assert.True(Skin(SkinType.Setting, SkinId.Night).IsUnlocked());
            Assert.Null(play.Shows("SkinUnlockText"));
            Assert.DoesNotContain("Unlocking skin : Skin(Player:Ghost)", output);
        }

        [Fact]
        public void TheSkinsMenuHoldsTheRunAndPutsTheUsedSkinsOnThePlayerGroundAndSetting()
        {
            // Three games, 20 jumps in one game and 5 revives are stored before the restart, and
            // they set the unlock state the menu reads.
            Play play = AfterAFirstGame(("TotalGames", 3), ("BestJumpsInOneGame", 20), ("TotalRevive", 5));
            Transform player = Play.Player;
            // With the menu open, the touch does not start the ride. The drag of -220 moves to the
            // first ball after the default, which is still locked.
            string output = Do(play, "click SkinsButton|wait 0.5|touch|wait 0.5|release|drag SkinsList -220|wait 1|click UseButton");

            Assert.Equal(0f, player.position.x);
            Assert.Equal(0f, Play.Find<Text>("Score").color.a);
            Assert.Equal(new[] { "2/30", "2/8", "2/9" }, new[] { "Player", "Ground", "Setting" }.Select(t => play.Shows(t + "TabProgress")));
            Assert.Equal("Play 10 games", play.Shows("UnlockText"));
            // The locked ball's footer shows its goal, with TotalGames 3 against the 10 needed.
            Assert.Equal("3/10", play.Shows("UnlockProgress"));
            Assert.Contains("Selected skin is not unlocked!", output);
            // The failed Use leaves the default ball selected, so the next drag counts pages from
            // it.
            Assert.Equal(SkinId.Default, SkinsManager.Instance.CurrentPlayerSkin.Id);

            // Seven pages reach Angel on the Player tab, two pages reach Lava on the Ground tab
            // and one page reaches Night on the Setting tab.
            Do(play, "drag SkinsList -1540|wait 1|click UseButton|click GroundTab|wait 0.5|drag SkinsList -440|wait 1|click UseButton"
                + "|click SettingTab|wait 0.5|drag SkinsList -220|wait 1|click UseButton|click CloseSkinsButton|wait 1");
            Assert.NotNull(Play.Find<PlayerSkinRenderer>("PlayerSkinAngel"));
            Assert.Null(Play.Find<PlayerSkinRenderer>("PlayerSkinDefault"));
            Assert.NotNull(Play.Find<SkinRenderer>("SettingSkinNight"));
            // Every terrain piece now draws with the lava material.
            Assert.All(Object.FindObjectsOfType<Terrain>(), t => Assert.Equal("GroundLava", t.GetComponent<MeshRenderer>().material.name));
            Assert.Equal(1f, Play.Find<Text>("Score").color.a);
            Assert.NotNull(Play.Find<SkinBadge>("SkinsBadge"));

            // With the menu closed, the touch starts the ride, and that also clears the badge.
            Do(play, "touch|wait 0.5");
            Assert.True(player.position.x > 0);
            Assert.Null(Play.Find<SkinBadge>("SkinsBadge"));
        }

        // A stat skin shows its stat against the goal, a fireball the balls used; a stat skin may
        // hide its progress, and an event skin has none.
        [Theory]
        [InlineData(1, "Play 10 games", "3/10")]
        [InlineData(26, "Play with 5 balls", "1/5")]
        [InlineData(24, "Jump 120 high", null)]
        [InlineData(23, "Stay still for a while", null)]
        public void EachKindOfSkinShowsItsUnlockTextAndProgress(int index, string text, string progress)
        {
            // TotalGames 3 gives the 3/10 for the games goal. The 1/5 for the balls goal is the
            // default ball used in the first game.
            Play play = AfterAFirstGame(("TotalGames", 3));
            // Each index is that many pages of 220 from the default ball.
            Do(play, "click SkinsButton|wait 0.5|drag SkinsList " + -220 * index + "|wait 1");

            Assert.Equal(text, play.Shows("UnlockText"));
            Assert.Equal(progress, play.Shows("UnlockProgress"));
        }

        [Fact]
        public void ADefaultSkinHidesTheUnlockFooterLeftFromTheSkinBefore()
        {
            Play play = AfterAFirstGame();
            Do(play, "click SkinsButton|wait 0.5|drag SkinsList -220|wait 1|click GroundTab|wait 0.5");

            // The Ground tab has its default skin selected, which has no unlock footer, so the
            // text left from the locked ball on the Player tab must be hidden.
            Assert.Null(play.Shows("UnlockText"));
        }

        [Fact]
        public void TheSelectedSkinIsKeptAcrossRestarts()
        {
            Play play = AfterAFirstGame(("TotalGames", 2));
            Do(play, "click SkinsButton|wait 0.5|click SettingTab|wait 0.5|drag SkinsList -220|wait 1|click UseButton");
            // The setting one page from the default is Night. After the restart it is drawn in
            // place of the default setting.
            play = play.Restart();
            play.Do("wait 0.1");

            Assert.NotNull(Play.Find<SkinRenderer>("SettingSkinNight"));
            Assert.Null(Play.Find<SkinRenderer>("SettingSkinDefault"));
        }

        [Fact]
        public void ASkinUnlockedInAnEarlierRunIsNotNotifiedAgain()
        {
            Play play = new Play();
            // In the first run, 21 s of waiting unlocks Skull and shows a notice.
            play.Do("wait 21");
            Assert.True(Skin(SkinType.Player, SkinId.Skull).IsUnlocked());
            Assert.NotNull(play.Shows("SkinUnlockText"));

            play = play.Restart();
            // In the restarted run the same wait unlocks nothing new, so neither the notice nor
            // the log line appears.
            string output = play.Do("wait 21");
            Assert.Null(play.Shows("SkinUnlockText"));
            Assert.DoesNotContain("Unlocking skin", output);
        }

        // The top perfect streak reached without a touch in the jump, then with one; going
        // backwards down two slopes past the start.
        [Theory]
        [InlineData("touch|wait 1|release|" + Perfect + "|" + Perfect + "|" + Perfect, SkinId.Football, true)]
        [InlineData("touch|wait 1|release|" + Perfect + "|" + Perfect + "|takeoff 20 20|wait 0.6|touch|wait 0.2|release|wait 0.5|land 20 -5 0 1|wait 0.5", SkinId.Football, false)]
        [InlineData("touch|wait 3|release|takeoff -5 10|wait 0.6|land -5 -5 0 1|wait 0.2|takeoff -5 10|wait 0.6|land -5 -5 0 1|wait 0.2", SkinId.Vinyl, true)]
        public void AFeatUnlocksItsSkin(string commands, SkinId skin, bool unlocked)
        {
            // Each case gets a new Play with its own new prefs file, so every feat starts from
            // empty prefs.
            Do(new Play(), commands);

            Assert.Equal(unlocked, Skin(SkinType.Player, skin).IsUnlocked());
        }

        [Fact]
        public void CompletingATenthChallengeUnlocksWink()
        {
            Play play = new Play();
            // Nine challenges are marked complete and the restart makes the run read them, so the
            // one finished below is the tenth.
            for (int id = 1001; id <= 1009; id++) PlayerPrefs.SetInt("Challenge_IsComplete_" + id, 1);
            play = play.Restart();
            // The finish line ends the challenge after one clean jump.
            Do(play, "click ChallengesButton|wait 0.5|click PlayButton|wait 2|touch|wait 1|release|" + Perfect + "|trigger FinishLine|wait 1");

            Assert.True(Skin(SkinType.Player, SkinId.Wink).IsUnlocked());
        }

        [Fact]
        public void UsingAFifthBallUnlocksTheRedFireball()
        {
            Play play = AfterAFirstGame(("TotalGames", 10), ("TotalJumps", 2000), ("BestScoreInOneGame", 100), ("TotalPerfects", 2000));
            // Each pass drags one page on from the ball in use, plays a full game with that ball
            // and reloads. With the default ball from the first game, five balls have then been
            // played.
            for (int i = 0; i < 4; i++)
            {
                Do(play, "click SkinsButton|wait 0.5|drag SkinsList -220|wait 1|click UseButton|click CloseSkinsButton|wait 1|touch|wait 0.2|release|" + Die + "|" + NextGame);
            }

            Assert.True(Skin(SkinType.Player, SkinId.FireballRed).IsUnlocked());
        }

        [Fact]
        public void APurchasedDiamondLosesItsNewMarkAtTheFirstChallengeWithIt()
        {
            Play play = new Play();
            // Calling the game's PurchaseDelegate directly with the no-ads id unlocks Diamond and
            // raises the notice.
            Object.FindObjectOfType<PurchaseDelegate>().OnPurchaseComplete("io.voodoo.iap.noads");
            Assert.True(Skin(SkinType.Player, SkinId.Diamond).IsUnlocked());
            Assert.NotNull(play.Shows("SkinUnlockText"));

            // Ten pages from the default ball is Diamond. A challenge is then started with it, and
            // the touch begins the ride.
            Do(play, "click SkinsButton|wait 0.5|drag SkinsList -2200|wait 1|click UseButton|click CloseSkinsButton|wait 1"
                + "|click ChallengesButton|wait 0.5|click PlayButton|wait 2|touch|wait 0.5");
            Assert.False(Skin(SkinType.Player, SkinId.Diamond).IsNew());
        }

        private static BaseSkin Skin(SkinType type, SkinId id)
        {
            return SkinsManager.Instance.GetSkin(type, id);
        }

        private static int UnlockListeners()
        {
            // Counts the static listeners for SkinEvent.UNLOCKED through Play.Listeners.
            return ((ICollection)Play.Listeners[Events.SkinEvent.UNLOCKED]).Count;
        }

        private static string Do(Play play, string commands)
        {
            return play.Do(commands.Split('|'));
        }

        /// <summary>
        /// The program started again after a first game began, so the default skins count as
        /// used, with these stats reached meanwhile.
        /// </summary>
        private static Play AfterAFirstGame(params (string Key, int Value)[] stats)
        {
            Play play = new Play();
            play.Do("touch", "wait 0.2");
            // The stats go into this run's prefs file, which Restart passes to the new run, so
            // they are read at its start.
            foreach (var stat in stats) PlayerPrefs.SetInt(stat.Key, stat.Value);
            return play.Restart();
        }
    }
}
