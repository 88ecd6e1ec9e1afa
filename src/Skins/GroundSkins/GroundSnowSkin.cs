/*
 * Ground Snow skin tied to total high jumps, with target 300.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundSnowSkin : StatSkin
    {
        public GroundSnowSkin() : base(SkinType.Ground, SkinId.Snow,
            StatsManager.TotalHighJumpsStatKey, 300)
        { }
    }
}
