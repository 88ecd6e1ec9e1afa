/*
 * Hides its own GameObject at Start; Restore forwards a restore request to CyveBex.
 */
using UnityEngine;

namespace Purchases
{
	public class RestorePurchases : MonoBehaviour
    {
    	private void Start()
        {
            gameObject.SetActive(false);
        }
        
        public void Restore()
        {
        	CyveBex.RestorePurchases();
        }
	}
}
