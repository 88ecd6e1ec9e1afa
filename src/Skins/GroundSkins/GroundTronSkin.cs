/*
 * Ground Tron skin tied to best perfects in one game, target 20.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundTronSkin : StatSkin
    {
        public GroundTronSkin() : base(SkinType.Ground, SkinId.Tron,
            StatsManager.BestPerfectsInOneGameStatKey, 20)
        { }
    }
}
