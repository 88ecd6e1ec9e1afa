/*
 * Asks Unity to target 60 frames per second from Awake.
 */
using UnityEngine;

namespace Misc
{
    public class FPSManager : MonoBehaviour
    {
        private void Awake()
        {
            Application.targetFrameRate = 60;
        }
    }
}
