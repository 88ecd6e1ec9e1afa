using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One run of the program through the host, from clean static state, with its own
    /// PlayerPrefs file; Restart runs the program again on the same file.
    /// </summary>
    public sealed class Play
    {
        private readonly Host _host = new Host();
        private readonly StringWriter _output = new StringWriter();

        public Play(string scene = "Bootstrap", string prefsPath = null, string cohort = null)
        {
            PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
            Environment.SetEnvironmentVariable("SAUCE_COHORT", cohort);
            Engine.Reset();
            Listeners.Clear();
            Gameplay.Settings.GameSettings.Reset();
            typeof(UI.FadeToBlack).GetField("_isShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Console.SetOut(_output);
            _host.Start(scene);
        }

        public string PrefsPath { get; private set; }

        /// <summary>
        /// What the program printed since its start or the last Do, the test's own calls included.
        /// </summary>
        public string Printed { get { return _output.ToString(); } }

        public Play Restart(string scene = "Bootstrap") { return new Play(scene, PrefsPath); }

        /// <summary>
        /// Runs the commands and returns what the program printed meanwhile.
        /// </summary>
        public string Do(params string[] commands)
        {
            _output.GetStringBuilder().Clear();
            foreach (string command in commands) _host.Execute(command);
            return _output.ToString();
        }

        /// <summary>
        /// The look command's line for a text or slider, without its name.
        /// </summary>
        public string Shows(string name)
        {
            foreach (string line in Do("look").Split('\n'))
            {
                if (line.StartsWith(name + ": ")) return line.Substring(name.Length + 2).TrimEnd('\r');
            }
            return null;
        }

        /// <summary>
        /// From the ground: a takeoff at 20 forward, the flight down to the takeoff height, a
        /// landing with the given impact and normal, then time for the landing to be validated.
        /// </summary>
        public void Jump(float verticalSpeed, string landing = "20 -5 0 1")
        {
            Do("takeoff 20 " + verticalSpeed, "land " + landing, "wait 0.3");
        }

        /// <summary>
        /// The game's events of these types, from now on.
        /// </summary>
        public static List<Events.Event> Record(params string[] types)
        {
            List<Events.Event> events = new List<Events.Event>();
            foreach (string type in types) Events.GameEvents.AddListener(type, events.Add);
            return events;
        }

        /// <summary>
        /// The game's event listeners by event type.
        /// </summary>
        public static IDictionary Listeners { get { return (IDictionary)typeof(Events.GameEvents).GetField("_typeToListeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

        public static Transform Player { get { return UnityEngine.Object.FindObjectOfType<Gameplay.Player.PlayerController>().transform; } }

        public static T Find<T>(string name) where T : Component
        {
            foreach (T component in UnityEngine.Object.FindObjectsOfType<T>())
            {
                if (component.name == name) return component;
            }
            return null;
        }
    }
}
