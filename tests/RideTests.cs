using Xunit;

namespace Tests
{
    public class RideTests
    {
        [Fact]
        public void AJumpOverTheLineScoresAndALandingIsReported()
        {
            Play play = new Play();
            string output = play.Do("touch", "wait 1", "release", "takeoff 20 20", "wait 0.5", "land 20 -5 0 1", "wait 0.5");

            Assert.Equal("1", play.Shows("Score"));
            Assert.Equal("1", play.Shows("BestScore"));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
