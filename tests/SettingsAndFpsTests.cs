using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsAndFpsTests
    {
        [Fact]
        public void EachClickOpensOrClosesTheFan()
        {
            Play play = new Play();
            Transform icon = Play.Find<Image>("SettingsIcon").transform;
            Shadow shadow = icon.GetComponent<Shadow>();
            Image removeAds = Play.Find<Image>("RemoveAdsButton");
            Assert.Contains("RemoveAdsButton does not respond.", play.Do("wait 0.1", "click RemoveAdsButton"));

            // Open: the icon turns a quarter, its shadow as much the other way, and the
            // sub-buttons come out and take touches.
            play.Do("click SettingsButton", "wait 0.3");
            Assert.Equal(90, icon.localRotation.eulerAngles.z, 2);
            Assert.Equal(new Vector2(-4, -4).ToString(), shadow.effectDistance.ToString());
            Assert.Equal(150, removeAds.transform.localPosition.y, 2);
            Assert.Equal(1, removeAds.color.a, 2);
            Assert.True(removeAds.raycastTarget);

            // Closed: they stop taking touches at once, and all goes back.
            Assert.Contains("RemoveAdsButton does not respond.", play.Do("click SettingsButton", "click RemoveAdsButton", "wait 0.3"));
            Assert.Equal(0, icon.localRotation.eulerAngles.z, 2);
            Assert.Equal(new Vector2(4, -4).ToString(), shadow.effectDistance.ToString());
            Assert.Equal(0, removeAds.transform.localPosition.y, 2);
            Assert.Equal(0, removeAds.color.a, 2);
        }

        [Fact]
        public void TheFpsReadoutShowsTheSmoothedFrameTimeAndRate()
        {
            Play play = new Play();
            // Each frame closes a tenth of the gap to the 1/60 s frame time, starting from 0.
            Assert.Contains("1.7 ms (600 fps)", play.Do("look"));
            Assert.Contains("16.7 ms (60 fps)", play.Do("wait 5", "look"));
        }
    }
}
