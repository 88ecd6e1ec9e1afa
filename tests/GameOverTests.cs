/*
 * Plays through deaths with the Play harness and checks what follows. That covers the game over
 * screen with score, best and a revive countdown; camera shake and damage particles on a hard
 * landing; which landings kill; and the revive and end flows with their ads. FallInAHole keeps the
 * player riding until a hole can be triggered. Play.Record collects the events of the given types
 * so the tests can count them.
 */
using System.Linq;
using Events;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameOverTests
    {
        /// <summary>
        /// Rides until a hole comes up, then falls in it.
        /// </summary>
        private static string FallInAHole(Play play)
        {
            play.Do("touch");
            string said;
            while ((said = play.Do("trigger Hole")).StartsWith("No trigger")) play.Do("wait 0.5");
            return said + play.Do("release");
        }

        [Fact]
        public void AHoleKillsAndTheGameOverScreenShowsScoreBestAndACountdown()
        {
            Play play = new Play();
            var deaths = Play.Record(DeathEvent.TYPE, GameOverEvent.TYPE);
            play.Do("touch", "wait 0.1", "release");
            play.Jump(20);
            string said = FallInAHole(play);
            // A second hole after the death must not raise the recorded count past the two events
            // below.
            play.Do("trigger Hole");

            Assert.Equal(2, deaths.Count);
            Assert.Contains("Analytics: game finished, score 1,", said);
            Assert.Contains("Player Skin=Default, Ground Skin=Default, Setting Skin=Default", said);
            // Right after the death the game over screen is not shown yet. It shows after 2.1 s,
            // with the countdown at 5, and 4 a second later.
            Assert.Null(play.Shows("GameOverScore"));

            play.Do("wait 2.1");
            Assert.Equal("1", play.Shows("GameOverScore"));
            Assert.Equal("1", play.Shows("GameOverBest"));
            Assert.Equal("5", play.Shows("ReviveCountdown"));
            play.Do("wait 1");
            Assert.Equal("4", play.Shows("ReviveCountdown"));

            // 2.1 + 1 + 4.6 = 7.7 s after the death, the countdown is gone.
            play.Do("wait 4.6");
            Assert.Null(play.Shows("ReviveCountdown"));
        }

        [Fact]
        public void AHardLandingShakesTheCameraAndScalesTheDamageEffect()
        {
            Play play = new Play();
            play.Do("touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.4");
            // The camera position is taken before the hard landing. It must move in at least one
            // of the next 30 frames and be back exactly a second later.
            Vector3 camera = Camera.main.transform.position;
            play.Do("land 0 -60 0 1");

            // One particle system exists after the landing, and its particle count, between 1200
            // and 1220, is tied to that landing.
            Assert.InRange(Object.FindObjectsOfType<ParticleSystem>().Single().main.maxParticles, 1200, 1220);
            Assert.Contains(Enumerable.Range(0, 30).Select(i => { Engine.Frame(); return Camera.main.transform.position; }), p => p != camera);
            play.Do("wait 1");
            Assert.Equal(camera, Camera.main.transform.position);
        }

        [Theory]
        [InlineData("0 -60 0 1", true)]
        [InlineData("0 -45 0 1", false)]
        [InlineData("0 -60 0.5 0.87", false)]
        [InlineData("0 -60 -0.5 0.87", true)]
        public void OnlyAHardLandingOnGroundNotFacingForwardKills(string landing, bool lethal)
        {
            Play play = new Play();
            var deaths = Play.Record(DeathEvent.TYPE);
            // The same -60 landing kills on flat ground and on one slope but not on the opposite
            // slope. A -45 landing on flat ground does not kill.
            play.Do("touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.1", "land " + landing);

            Assert.Equal(lethal, deaths.Count == 1);
        }

        [Fact]
        public void AWatchedVideoRevivesOnceThenTheEndRestartsGameWithTheManagersKept()
        {
            Play play = new Play();
            // The StatsManager found before the restart must be the same object afterwards.
            Object bootstrap = Object.FindObjectOfType<Stats.StatsManager>();
            play.Do("touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.1", "land 0 -60 0 1", "wait 2.1");
            Assert.Contains("Rewarded video shown", play.Do("click ReviveButton"));
            play.Do("wait 0.6");

            Assert.Null(play.Shows("GameOverScore"));
            // After reviving, the camera x matches the player's to one decimal place. Half a
            // second of touch must then carry the player more than 1 unit.
            Assert.Equal(Play.Player.position.x, Camera.main.transform.position.x, 1);
            float x = Play.Player.position.x;
            play.Do("touch", "wait 0.5", "release");
            Assert.True(Play.Player.position.x > x + 1);

            play.Do("takeoff 0 5", "wait 0.1", "land 0 -60 0 1", "wait 2.1");
            // After a second death no countdown shows, so the revive is offered only once.
            Assert.Null(play.Shows("ReviveCountdown"));
            GameManager before = Object.FindObjectOfType<GameManager>();
            Assert.Contains("Interstitial shown", play.Do("click EndButton", "wait 0.1"));

            // The End button leaves a new GameManager while StatsManager stays, and the score
            // reads 0.
            Assert.NotSame(before, Object.FindObjectOfType<GameManager>());
            Assert.Same(bootstrap, Object.FindObjectOfType<Stats.StatsManager>());
            Assert.Equal("0", play.Shows("Score"));
        }

        [Fact]
        public void AnUnwatchedVideoEndsTheGame()
        {
            Play play = new Play();
            // With the rewarded video reported unwatched, Revive leads to the interstitial and a
            // new GameManager rather than a revive.
            DalmevanSauce.RewardedVideoWatched = false;
            play.Do("touch", "wait 0.1", "release", "takeoff 0 5", "wait 0.1", "land 0 -60 0 1", "wait 2.1");
            GameManager before = Object.FindObjectOfType<GameManager>();
            string said = play.Do("click ReviveButton", "wait 0.1");

            Assert.Contains("Interstitial shown", said);
            Assert.DoesNotContain("Reviving", said);
            Assert.NotSame(before, Object.FindObjectOfType<GameManager>());
        }
    }
}
