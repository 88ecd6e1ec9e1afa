/*
 * Loads the configured starting scene, replacing the current one, only when exactly one scene is
 * loaded; when more scenes are loaded it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Misc
{
    public class Bootstrap : MonoBehaviour
    {
        [SerializeField] private string _startingSceneName;

        private void Awake()
        {
            if (SceneManager.sceneCount == 1)
                SceneManager.LoadScene(_startingSceneName);
        }
    }
}
