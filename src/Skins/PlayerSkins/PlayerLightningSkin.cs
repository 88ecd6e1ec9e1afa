/*
 * Rechecked on each first use of any skin; unlocks once used player skins reach the player skin
 * total minus one, e.g. 19 of 20.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerLightningSkin : EventSkin
    {
        public PlayerLightningSkin() : base(SkinType.Player, SkinId.Lightning,
            SkinEvent.USED_FIRST_TIME)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            // Every player skin but one must be used.
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player)
                   >= SkinsManager.Instance.GetSkinsCountForType(SkinType.Player) - 1;
        }
    }
}
