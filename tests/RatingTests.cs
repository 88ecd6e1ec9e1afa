/*
 * Runs the rating prompt through Play and checks what it prints and draws. ThirdStart restarts
 * twice on one PlayerPrefs file, checking that taps find no prompt, so each test starts where the
 * prompt is showing. The tests tap at screen points from Star, then check the printed rating and
 * URL, the star sprites, the removal of the popup and whether the prompt returns at the next
 * start.
 */
using System.Linq;
using UI.AppRater;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RatingTests
    {
        private const string NoPrompt = "Nothing named Stars on screen.";

        /// <summary>
        /// The middle of star k: the row is 5 units wide, centred, at 54 px a unit on the screen.
        /// </summary>
        private static Vector2 Star(int star) { return new Vector2(960 + 54 * (star - 3), 540); }

        /// <summary>
        /// Only the x coordinate varies. Tap(1) gives "tap Stars 852 540", since 960 + 54 × (1 − 3)
        /// = 852.
        /// </summary>
        private static string Tap(int star) { return "tap Stars " + Star(star).x + " 540"; }

        /// <summary>
        /// The rating box asks for 3 sessions: nothing shows on the first two starts.
        /// </summary>
        private static Play ThirdStart()
        {
            Play play = new Play();
            Assert.Contains(NoPrompt, play.Do(Tap(3)));
            // Restart keeps the same prefs file, so the session count carries over to the next
            // start.
            play = play.Restart();
            Assert.Contains(NoPrompt, play.Do(Tap(3)));
            return play.Restart();
        }

        [Theory]
        [InlineData(3, "mailto:support@")]
        [InlineData(4, "market://details?id=com.example.dunes")]
        public void OnTheThirdStartAStarRatesAndLowRatingsGoToSupport(int star, string url)
        {
            Play play = ThirdStart();
            Image[] stars = Enumerable.Range(1, 5).Select(i => Play.Find<Image>("Star" + i)).ToArray();
            string output = play.Do(Tap(star));

            Assert.Contains("User wants to rate " + star, output);
            Assert.Contains("Opening URL: " + url, output);
            // A rating of k leaves exactly k images sharing star 1's sprite, so star 1 itself is
            // always among them.
            Assert.Equal(star, stars.Count(image => image.sprite == stars[0].sprite));
            Assert.Null(Play.Find<AppRaterPopUp>("RatePopUp"));
            // Rated, or told to stop asking: no prompt at the next start.
            Assert.Contains(NoPrompt, play.Restart().Do(Tap(3)));
        }

        [Fact]
        public void CancelClosesThePromptAndPostponesIt()
        {
            Play play = ThirdStart();
            Assert.Contains("User cancelled rate pop up.", play.Do("click CancelRateButton"));
            Assert.Null(Play.Find<AppRaterPopUp>("RatePopUp"));
            Assert.Contains(NoPrompt, play.Restart().Do(Tap(3)));
        }

        [Fact]
        public void ARatingNeedsThePressAndTheReleaseOnTheStars()
        {
            Play play = ThirdStart();
            AppRaterStarGroup stars = Play.Find<AppRaterStarGroup>("Stars");
            PointerEventData pointer = new PointerEventData { position = Star(2) };
            // 1200 lies past the row's right edge at 960 + 54 × 2.5 = 1095, so a tap there hits no
            // star.
            Assert.DoesNotContain("User wants to rate", play.Do("tap Stars 1200 540"));

            // Calls the handlers directly to split press and release: pressed on star 2, then
            // released off the row, it gives no rating.
            stars.OnPointerDown(pointer);
            play.Do("wait 0.05");
            pointer.position = new Vector2(1200, 540);
            stars.OnPointerUp(pointer);
            Assert.DoesNotContain("User wants to rate", play.Printed);

            // Pressed on star 2 and slid to star 5: released there, it rates 5.
            pointer.position = Star(2);
            stars.OnPointerDown(pointer);
            play.Do("wait 0.05");
            pointer.position = Star(5);
            play.Do("wait 0.05");
            stars.OnPointerUp(pointer);
            Assert.Contains("User wants to rate 5", play.Printed);
        }
    }
}
