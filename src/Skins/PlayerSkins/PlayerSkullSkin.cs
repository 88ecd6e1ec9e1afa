/*
 * Unlocks the first time the staying-still special event fires, with no further condition.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerSkullSkin : EventSkin
    {
        public PlayerSkullSkin() : base(SkinType.Player, SkinId.Skull, SpecialEvent.STAYING_STILL)
        { }
        
        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return true;
        }
    }
}
