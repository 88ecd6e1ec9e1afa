/*
 * Rechecked whenever any skin is used for the first time; unlocks once at least 10 player skins
 * were used, showing progress such as 7/10.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerFireballGreenSkin : EventSkin
    {
        public PlayerFireballGreenSkin() : base(SkinType.Player, SkinId.FireballGreen,
            SkinEvent.USED_FIRST_TIME)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) >= 10;
        }

        public override string GetProgress()
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) + "/10";
        }
    }
}
