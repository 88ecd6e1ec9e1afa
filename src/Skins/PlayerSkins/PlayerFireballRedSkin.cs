/*
 * Rechecked whenever any skin is used for the first time; unlocks once at least 5 player skins
 * were used, showing progress such as 3/5.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerFireballRedSkin : EventSkin
    {
        public PlayerFireballRedSkin() : base(SkinType.Player, SkinId.FireballRed,
            SkinEvent.USED_FIRST_TIME)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) >= 5;
        }

        public override string GetProgress()
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) + "/5";
        }
    }
}
