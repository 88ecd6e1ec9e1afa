/*
 * Checks scoring against the score line. A jump scores only when it goes over the line, and each
 * scoring jump raises the line. Clean landings build a multiplier chain up to 4, which turns on
 * halo, shadow and bloom effects at the top. Most jumps go through Play.Jump, and a landing impact
 * of -15 is used where a jump must score without being perfect. PostProcessingProfileBloom reads
 * PerfectBloom's private profile by reflection, so it has to be built after a Play has started and
 * PerfectBloom exists.
 */
using System.Linq;
using Events;
using Gameplay.Perfect;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ScoreTests
    {
        private static float ScoreLineY { get { return Play.Find<Transform>("ScoreLine").position.y; } }
        private static PerfectManager Perfects { get { return Object.FindObjectOfType<PerfectManager>(); } }

        [Fact]
        public void JumpsOverTheLineScoreOnceEachRaiseTheLineAndTheBestIsKept()
        {
            Play play = new Play();
            play.Do("touch", "wait 0.1", "release");
            play.Jump(20, "20 -15 0 1");

            Assert.Equal("1", play.Shows("Score"));
            // From 4 the line rises by 0.25 for this scoring jump, to 4.25, and reaches 4.5 after
            // the next one.
            Assert.Equal(4.25f, ScoreLineY);

            play.Jump(45, "20 -15 0 1");
            Assert.Equal("4", play.Shows("Score"));
            // The jump at 45 adds 3 to the score: 1 for the jump plus the +2 shown in the text.
            Assert.Equal("To the moon! / +2", play.Shows("HighJumpText"));
            Assert.Equal(4.5f, ScoreLineY);

            play.Jump(63, "20 -15 0 1");
            Assert.Equal("12", play.Shows("Score"));
            Assert.Equal("To the moon and beyond! / +5", play.Shows("HugeJumpText"));

            play = play.Restart();
            // The score starts again at 0, but the best of 12 is read back from the shared prefs
            // file.
            Assert.Equal("0", play.Shows("Score"));
            Assert.Equal("12", play.Shows("BestScore"));
        }

        [Fact]
        public void AJumpUnderTheLineDoesNotScoreNorRaiseIt()
        {
            Play play = new Play();
            play.Do("touch", "wait 0.1", "release");
            play.Jump(10);

            Assert.Equal("0", play.Shows("Score"));
            // A jump at 10 stays under the line at 4, so it neither scores nor moves the line.
            Assert.Equal(4f, ScoreLineY);
        }

        [Fact]
        public void TheLineStopsAtItsCap()
        {
            Play play = new Play();
            Challenges.ChallengesManager.Instance.StartChallenge(101);
            play.Do("wait 0.1", "touch", "wait 0.1", "release");
            // Challenge 101 starts the line at 28. A scoring jump at 42 then leaves it there.
            Assert.Equal(28, ScoreLineY);

            play.Jump(42);
            Assert.Equal(1, Object.FindObjectOfType<Gameplay.Score.ScoreManager>().GetScore());
            Assert.Equal(28, ScoreLineY);
        }

        [Fact]
        public void CleanLandingsClimbTheChainToItsMaximumAndANonPerfectOneResetsIt()
        {
            Play play = new Play();
            PostProcessingProfileBloom bloom = new PostProcessingProfileBloom();
            play.Do("touch", "wait 0.1", "release");
            play.Jump(20);
            play.Jump(20);
            // Each clean landing raises the multiplier by one from 1, so two jumps make 3. The
            // halo only appears at the top.
            Assert.Equal(3, Perfects.GetMultiplier());
            Assert.Null(Play.Find<Transform>("MaxStreakHalo"));

            play.Jump(20);
            // The third clean landing reaches the top of 4, shown as X4. The halo comes on, the
            // shadow goes off and bloom rises above 0.
            Assert.True(Perfects.IsMaxPerfect());
            Assert.Equal("Awesome! / X4", play.Shows("AwesomeText"));
            Assert.NotNull(Play.Find<Transform>("MaxStreakHalo"));
            Assert.False(Play.Find<SpriteRenderer>("PlayerShadow").enabled);
            Assert.True(bloom.Intensity > 0);

            play.Jump(20, "20 -15 0 1");
            play.Do("wait 0.5");
            // The steep landing is not perfect, so the chain drops back to 1 and all the
            // top-of-chain effects are undone.
            Assert.Equal(1, Perfects.GetMultiplier());
            Assert.Null(Play.Find<Transform>("MaxStreakHalo"));
            Assert.True(Play.Find<SpriteRenderer>("PlayerShadow").enabled);
            Assert.Equal(0, bloom.Intensity);
        }

        [Fact]
        public void AtTheMaximumTheChainStaysAndADeathResetsIt()
        {
            Play play = new Play();
            var max = Play.Record(PerfectEvent.ENTER_MAX, PerfectEvent.EXIT_MAX);
            play.Do("touch", "wait 0.1", "release");
            for (int i = 0; i < 5; i++) play.Jump(20);

            // Two more clean landings at the top keep the multiplier at 4 and raise no second
            // ENTER_MAX.
            Assert.Equal(4, Perfects.GetMultiplier());
            Assert.Equal(new[] { PerfectEvent.ENTER_MAX }, max.Select(e => e.Type));

            // An impact of -60 kills the ball, which resets the chain and raises EXIT_MAX.
            play.Do("takeoff 0 5", "wait 0.1", "land 0 -60 0 1");
            Assert.Equal(1, Perfects.GetMultiplier());
            Assert.Equal(PerfectEvent.EXIT_MAX, max.Last().Type);
        }

        /// <summary>
        /// The cases are a steep impact, a normal tilted back (-0.3, 1), and a jump at 10 that
        /// stays under the line.
        /// </summary>
        [Theory]
        [InlineData(20, "20 -15 0 1")]
        [InlineData(20, "20 -5 -0.3 1")]
        [InlineData(10, "20 -5 0 1")]
        public void ALandingIsNotPerfectWhenSteepOnABackSlopeOrAfterANonScoringJump(float verticalSpeed, string landing)
        {
            Play play = new Play();
            play.Do("touch", "wait 0.1", "release");
            play.Jump(verticalSpeed, landing);

            Assert.Equal(1, Perfects.GetMultiplier());
        }

        [Fact]
        public void LeavingTheGroundBeforeTheValidationDistanceMakesTheLandingNotSmooth()
        {
            Play play = new Play();
            // The ball lands and takes off again at once, before that landing can be validated.
            // Neither landing then counts as clean.
            play.Do("touch", "wait 0.1", "release", "takeoff 20 20", "wait 1.36", "land 20 -5 0 1", "takeoff 20 2", "wait 0.14", "land 20 -1 0 1", "wait 0.3");

            Assert.Equal(1, Perfects.GetMultiplier());
        }

        /// <summary>
        /// The bloom intensity of the profile that PerfectBloom drives.
        /// </summary>
        private class PostProcessingProfileBloom
        {
            /// <summary>
            /// Reads the private profile field of the scene's PerfectBloom once, when this object
            /// is built.
            /// </summary>
            private readonly UnityEngine.PostProcessing.PostProcessingProfile _profile = (UnityEngine.PostProcessing.PostProcessingProfile)typeof(PerfectBloom)
                .GetField("_ppProfile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Object.FindObjectOfType<PerfectBloom>());

            public float Intensity { get { return _profile.bloom.settings.bloom.intensity; } }
        }
    }
}
