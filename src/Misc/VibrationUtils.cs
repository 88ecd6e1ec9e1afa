/*
 * Wraps Unity's Handheld.Vibrate so callers start one short device vibration.
 */
using UnityEngine;

namespace Misc
{
    public static class VibrationUtils
    {
        public static void Vibrate()
        {
            Handheld.Vibrate();
        }
    }
}
