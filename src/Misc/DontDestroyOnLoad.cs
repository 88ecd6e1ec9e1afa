/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

namespace Misc
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
    	private void Awake()
    	{
    		DontDestroyOnLoad(gameObject);
    	}
    }
}
