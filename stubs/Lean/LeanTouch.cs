// Stand-in for Lean Touch: the fingers on the screen are the ones the host puts down.
using System;
using System.Collections.Generic;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public bool IsOverGui;
    }

    public static class LeanTouch
    {
        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

        public static event Action<LeanFinger> OnFingerDown;

        /// <summary>
        /// For the host: a finger touches the screen, over the UI or not.
        /// </summary>
        public static void PutDown(bool isOverGui)
        {
            LeanFinger finger = new LeanFinger { IsOverGui = isOverGui };
            Fingers.Add(finger);
            if (OnFingerDown != null) OnFingerDown(finger);
        }

        /// <summary>
        /// For the host: every finger leaves the screen.
        /// </summary>
        public static void LiftAll() { Fingers.Clear(); }

        internal static void Reset()
        {
            Fingers.Clear();
            OnFingerDown = null;
        }
    }
}
