/*
 * Checks the program's start. Whichever scene comes first, the Bootstrap root ends up alone beside
 * the game. The cohort that Play puts in the environment chooses the interstitial conditions
 * printed at start.
 */
using System;
using System.IO;
using Gameplay;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    public class StartTests
    {
        private const string FirstLaunchKey = "VoodooSauce.Interstitial.FirstAppLaunch";

        [Theory]
        [InlineData("Bootstrap", 1)]
        [InlineData("Game", 2)]
        public void BootstrapStaysOnceBesideEachGame(string firstScene, int scenes)
        {
            // Starting from Game loads Bootstrap beside it, giving two scenes. Starting from
            // Bootstrap gives one.
            Play play = new Play(firstScene);
            Bootstrap bootstrap = Object.FindObjectOfType<Bootstrap>();
            play.Do("wait 0.1");

            Assert.Equal(scenes, SceneManager.sceneCount);
            Assert.NotNull(Object.FindObjectOfType<GameManager>());
            Assert.Equal(60, Application.targetFrameRate);

            // A game ends and "Game" is loaded again: the Bootstrap root stays, alone.
            string output = play.Do("touch", "wait 0.5", "release", "land 0 -60 0 1", "wait 3", "click EndButton", "wait 0.1");
            Assert.Contains("Analytics: game started", output);
            // After the game reloads, one scene is counted in both cases, and the only Bootstrap
            // is the instance found at start.
            Assert.Equal(1, SceneManager.sceneCount);
            Assert.Same(bootstrap, Assert.Single(Object.FindObjectsOfType<Bootstrap>()));
        }

        [Theory]
        [InlineData("Ads 2 60/30/2", "60/30/2", "1")]
        [InlineData("Ads 2 60/30/3", "60/30/3", "1")]
        [InlineData("Ads 2 120/30/2", "120/30/2", "1")]
        [InlineData(null, "60/30/2", "")]
        public void TheCohortPicksTheInterstitialConditions(string cohort, string conditions, string firstLaunch)
        {
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
            // The prefs file is written before the start, with the first-launch key set to 1 on
            // one tab-separated line.
            File.WriteAllText(prefs, FirstLaunchKey + "\t1\n");
            Play play = new Play(prefsPath: prefs, cohort: cohort);

            Assert.Contains("Interstitial conditions: " + conditions + Environment.NewLine, play.Printed);
            // With a cohort the key keeps its 1. Without one, it reads back empty after the start.
            Assert.Equal(firstLaunch, PlayerPrefs.GetString(FirstLaunchKey));
        }
    }
}
