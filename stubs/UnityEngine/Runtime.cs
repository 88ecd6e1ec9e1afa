// Stand-in for UnityEngine's static services: Debug (to standard output), Application, Screen (a
// 1920x1080 landscape phone), Time, Input, Handheld, GUI labels, GL, and SceneManagement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// A development build, as the host is: Unity's editor and development players say true.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine(exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static bool isEditor { get { return false; } }

        /// <summary>
        /// The phone would hand the address to its browser, mail or store app.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Opening URL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Time
    {
        public static float time { get { return Engine.InFixedStep ? Engine.FixedNow : Engine.Now; } }
        public static float deltaTime { get { return Engine.InFixedStep ? Engine.FixedStepDuration : Engine.FrameDuration; } }
    }

    public enum KeyCode
    {
        UpArrow = 273,
        DownArrow = 274
    }

    public static class Input
    {
        /// <summary>
        /// The keys the host holds down.
        /// </summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return Keys.Contains(key); }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Vibrating");
        }
    }

    public static class GL
    {
        public static bool invertCulling;
    }

    public enum TextAnchor
    {
        LowerRight = 8
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// The labels drawn in this frame's OnGUI, for the host to read off the screen.
        /// </summary>
        public static readonly List<string> Labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Labels.Add(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static int sceneCount { get { return Engine.SceneCount; } }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestLoad(sceneName, mode == LoadSceneMode.Additive);
        }
    }
}
