/*
 * Registers itself with CyveBex in Awake and receives purchase callbacks. Completion or failure
 * hides the wait pop-up; completing the no-ads product also enables premium, hides any
 * RemoveAdsPurchase button and dispatches a PurchaseEvent.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Purchases
{
	public class PurchaseDelegate : MonoBehaviour, IPurchaseDelegate
    {
        void Awake()
        {
            CyveBex.RegisterPurchaseDelegate(this);
        }
        
        public void OnInitializeFailure(InitializationFailureReason reason)
        {
        	Debug.Log("Failed to initialize purchases.");
        }
    
        public void OnPurchaseComplete(string productId)
        {
        	UI.WaitPopUp.Hide();
            
            // Other product IDs only hide the pop-up.
            if (productId.Equals("io.voodoo.iap.noads"))
            {
                RemoveAds();
            
                Events.GameEvents.DispatchEvent(new Events.PurchaseEvent(productId));
            }
        }

        private void RemoveAds()
        {
            CyveBex.EnablePremium();
            
            RemoveAdsPurchase removeAdsPurchase = FindObjectOfType<RemoveAdsPurchase>();
            // The button may be absent from the loaded scenes, hence the null check.
            if (removeAdsPurchase != null)
            {
                removeAdsPurchase.OnAdsRemoved();
            }
        }
    
        public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
        {
            UI.WaitPopUp.Hide();
        }
	}
}
