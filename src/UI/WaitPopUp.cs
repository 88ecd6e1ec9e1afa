using UnityEngine;

namespace UI
{
    /// <summary>
    /// Blocks the screen while a store request runs; static so the purchase scripts, which live in
    /// the Bootstrap scene, reach the pop-up of the current Game scene.
    /// </summary>
    public class WaitPopUp : MonoBehaviour
    {
        private static WaitPopUp _instance;

        private void Awake()
        {
            _instance = this;
            gameObject.SetActive(false);
        }

        public static void Show()
        {
            _instance.gameObject.SetActive(true);
        }

        public static void Hide()
        {
            _instance.gameObject.SetActive(false);
        }
    }
}
