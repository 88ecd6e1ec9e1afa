/*
 * Player Black Hole skin tied to total high jumps, target 1000.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerBlackHoleSkin : StatSkin
    {
        public PlayerBlackHoleSkin() : base(SkinType.Player, SkinId.Blackhole,
            StatsManager.TotalHighJumpsStatKey, 1000)
        { }
    }
}
