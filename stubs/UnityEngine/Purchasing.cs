// Stand-in for the two failure-reason enums of Unity IAP that the game's purchase delegate takes.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }
}
