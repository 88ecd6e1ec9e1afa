/*
 * Player Tron skin tied to the total perfects stat, target 2000.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerTronSkin : StatSkin
    {
        public PlayerTronSkin() : base(SkinType.Player, SkinId.Tron,
            StatsManager.TotalPerfectsStatKey, 2000)
        { }
    }
}
