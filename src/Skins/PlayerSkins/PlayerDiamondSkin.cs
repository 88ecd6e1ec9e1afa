/*
 * Unlocks on a purchase event for the no-ads product, or on any TryUnlock while CyveBex already
 * reports premium.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerDiamondSkin : EventSkin
    {
        public PlayerDiamondSkin() : base(SkinType.Player, SkinId.Diamond, "PurchaseEvent")
        {}

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return ((PurchaseEvent) e).ProductId == "io.voodoo.iap.noads";
        }

        protected override bool UnlockConditionsAreMet()
        {
            // With no event stored this is false, so the premium check decides.
            if (base.UnlockConditionsAreMet())
            {
                return true;
            }
            return CyveBex.IsPremium();
        }
    }
}
