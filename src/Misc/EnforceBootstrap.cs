/*
 * Loads the bootstrap scene additively when no Bootstrap object exists yet, so a scene started
 * directly still gets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Misc
{
    public class EnforceBootstrap : MonoBehaviour
    {
        [SerializeField]
        private string _bootstrapSceneName = "Bootstrap";

        private void Awake()
        {
            if (FindObjectOfType<Bootstrap>() == null)
            {
                SceneManager.LoadScene(_bootstrapSceneName, LoadSceneMode.Additive);
            }
        }
    }
}
