using UnityEngine;

namespace Purchases
{
	public class RemoveAdsPurchase : MonoBehaviour
    {
        [SerializeField]
        private string _productId = default(string);
        
        private void Awake()
        {
        	//For users who updated from the version before the implementation of CyveBex.EnablePremium, this will make sure they stay premium!
            if (!CyveBex.IsPremium() && PlayerPrefs.GetInt("AdManager.IsPremium", 0) == 1)
            {
                CyveBex.EnablePremium();
            }
        }
        
        /// <summary>
        /// Runs after Awake's migration, so the button is hidden for migrated players too.
        /// </summary>
        private void Start()
        {
            if (CyveBex.IsPremium())
            {
                gameObject.SetActive(false);
            }
        }

        public void Purchase()
        {
            // Shown before the request; PurchaseDelegate hides it on completion or failure.
            UI.WaitPopUp.Show();
        	CyveBex.Purchase(_productId);
        }
        
        public void OnAdsRemoved()
        {
        	gameObject.SetActive(false);
        }
	}
}
