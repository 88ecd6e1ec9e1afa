/*
 * Checks the ride itself. The first touch off the UI starts the game, terrain is laid ahead of the
 * camera and dropped behind it, and the camera follows the ball. A jump raises JumpEvent.STARTED,
 * JumpClimaxEvent and LandingEvent, and later LandingValidatedEvent, in that order. The takeoff
 * and land commands give speeds and impacts as numbers, so each test shapes its jumps directly.
 * Play.Record listens to the static game events from the moment it is called.
 */
using System.Linq;
using Events;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RideTests
    {
        [Fact]
        public void TheFirstTouchOffTheUiStartsARideThatStreamsTerrainAndIsFollowed()
        {
            Play play = new Play();
            var started = Play.Record(GameStartedEvent.TYPE);
            // A touch on the UI, even held for half a second, must not start the game: no
            // GameStartedEvent is raised and the ball stays at x 0.
            play.Do("touch gui", "wait 0.5", "release");
            Assert.Empty(started);
            Assert.Equal(0, Play.Player.position.x);

            Terrain first = Object.FindObjectsOfType<Terrain>().First(t => t.Id == TerrainId.StartTerrain);
            float duneX = Play.Find<Transform>("Dune").position.x;
            play.Do("touch", "wait 3");

            Assert.Single(started);
            Assert.True(Play.Player.position.x > 60);
            Assert.False(first.gameObject.activeSelf);
            // Some terrain piece starts more than 17 units right of the camera, so ground has been
            // laid ahead of the view.
            Assert.Contains(Object.FindObjectsOfType<Terrain>(), t => t.GetLeft() > Camera.main.transform.position.x + 17);
            // Precision 1 compares both values rounded to one decimal place.
            Assert.Equal(Play.Player.position.x, Camera.main.transform.position.x, 1);
            Assert.Equal(Play.Player.position, Play.Find<Transform>("PlayerVisual").position);
            Assert.NotEqual(duneX, Play.Find<Transform>("Dune").position.x);

            // A leap wider than the view in one frame: the dunes are laid again under the camera.
            play.Do("release", "takeoff 4000 0", "wait 0.05", "takeoff 0 0", "wait 0.05");
            float cameraX = Camera.main.transform.position.x;
            // A dune covers the camera's x when its centre lies within half its own width of it.
            Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), r => r.name.StartsWith("Dune") && Mathf.Abs(r.bounds.center.x - cameraX) <= r.bounds.size.x / 2);
        }

        [Fact]
        public void HoldingInTheAirPullsDownAndTheCameraZoomsOutAboveItsHeight()
        {
            Play play = new Play();
            // Released before the takeoff, so the ball flies free. Its height after 0.5 s is the
            // reference for the held case.
            play.Do("touch", "wait 0.1", "release", "takeoff 0 30", "wait 0.5");
            float free = Play.Player.position.y;
            Assert.True(Camera.main.orthographicSize > 10);

            play = new Play();
            // The same jump with the touch still held must leave the ball more than 3 units lower.
            play.Do("touch", "wait 0.1", "takeoff 0 30", "wait 0.5");
            Assert.True(Play.Player.position.y < free - 3);
        }

        [Fact]
        public void TheCameraNeverScrollsLeftOfItsStart()
        {
            Play play = new Play();
            float start = Camera.main.transform.position.x;
            play.Do("touch", "wait 0.1", "release", "takeoff -30 5", "wait 1");

            Assert.True(Play.Player.position.x < start - 20);
            // The ball travels over 20 units left of the start while the camera stays exactly
            // where it began.
            Assert.Equal(start, Camera.main.transform.position.x);
        }

        [Fact]
        public void TypedLandingsComeDownToTheGroundLeftSoEachJumpCountsOnce()
        {
            Play play = new Play();
            play.Do("touch", "wait 1", "release");
            var jumps = Play.Record(JumpEvent.STARTED);
            string[] scores = Enumerable.Range(0, 3).Select(i =>
            {
                // Each typed landing must bring the ball back to the ground it left, or the next
                // takeoff would not start a new jump; the count of 3 checks this.
                play.Do("takeoff 20 20", "wait 0.5", "land 20 -5 0 1", "wait 0.5");
                return play.Shows("Score");
            }).ToArray();

            Assert.Equal(3, jumps.Count);
            // The score grows by 1, then 2, then 3 over the three clean landings.
            Assert.Equal(new[] { "1", "3", "6" }, scores);
            Assert.Equal(0f, Play.Player.position.y);

            // Fallen below the ground it left, the ball is set back on it.
            play.Do("takeoff 0 5", "wait 1", "land 0 -80 0 1", "wait 2.1");
            Assert.Equal(0f, Play.Player.position.y);
            // The landing at -80 ends the game with the 6 scored by the three jumps.
            Assert.Equal("6", play.Shows("GameOverScore"));
        }

        [Fact]
        public void AJumpIsStartedToppedLandedAndValidatedAfterTheDistance()
        {
            Play play = new Play();
            var events = Play.Record(JumpEvent.STARTED, JumpClimaxEvent.TYPE, LandingEvent.TYPE, LandingValidatedEvent.TYPE);
            // The landing comes 1.36 s after the takeoff, past the top, and only 0.05 s of waiting
            // follows, which is too short for validation.
            play.Do("touch", "wait 0.1", "release", "takeoff 20 20", "wait 1.36", "land 20 -5 0 1", "wait 0.05");

            Assert.Equal(new[] { JumpEvent.STARTED, JumpClimaxEvent.TYPE, LandingEvent.TYPE }, events.Select(e => e.Type));
            // Precision 0 rounds both sides to whole numbers, so any height that rounds to 7
            // passes.
            Assert.Equal(6.8f, ((JumpClimaxEvent)events[1]).MaxHeight, 0);

            // By 0.2 s after the landing it has been validated; Play.Jump waits 0.3 s for this.
            play.Do("wait 0.15");
            Assert.Equal(LandingValidatedEvent.TYPE, events.Last().Type);
        }
    }
}
