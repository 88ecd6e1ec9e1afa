/*
 * Unlocks on the first backward-dune-passed special event, with no further condition.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerVinylSkin : EventSkin
    {
        public PlayerVinylSkin() : base(SkinType.Player, SkinId.Vinyl,
            SpecialEvent.BACKWARD_DUNE_PASSED)
        { }
        
        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return true;
        }
    }
}
