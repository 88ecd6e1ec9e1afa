/*
 * Player Unicorn skin tied to best huge jumps in one game, target 6.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerUnicornSkin : StatSkin
    {
        public PlayerUnicornSkin() : base(SkinType.Player, SkinId.Unicorn,
            StatsManager.BestHugeJumpsInOneGameStatKey, 6)
        { }
    }
}
