/*
 * Player Demon skin tied to the total revives stat, target 20.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerDemonSkin : StatSkin
    {
        public PlayerDemonSkin() : base(SkinType.Player, SkinId.Demon,
            StatsManager.TotalReviveStatKey, 20)
        { }
    }
}
