/*
 * Carries the id of a purchased product under one fixed type key.
 */
namespace Events
{
    public class PurchaseEvent : Event
    {
        public const string TYPE = "PurchaseEvent";

        public PurchaseEvent(string productId) : base(TYPE)
        {
            ProductId = productId;
        }

        public string ProductId { get; private set; }
    }
}
