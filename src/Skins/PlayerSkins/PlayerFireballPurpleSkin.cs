/*
 * Rechecked whenever any skin is used for the first time; unlocks once at least 15 player skins
 * were used, showing progress such as 7/15.
 */
using Events;

namespace Skins.PlayerSkins
{
    public class PlayerFireballPurpleSkin : EventSkin
    {
        public PlayerFireballPurpleSkin() : base(SkinType.Player, SkinId.FireballPurple,
            SkinEvent.USED_FIRST_TIME)
        { }

        protected override bool UnlockConditionsAreMetWithEvent(Event e)
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) >= 15;
        }

        public override string GetProgress()
        {
            return SkinsManager.Instance.GetUsedSkinsCountForType(SkinType.Player) + "/15";
        }
    }
}
