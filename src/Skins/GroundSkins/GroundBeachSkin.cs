/*
 * Ground Beach skin tied to the total score stat, with target 10000.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundBeachSkin : StatSkin
    {
        public GroundBeachSkin() : base(SkinType.Ground, SkinId.Beach,
            StatsManager.TotalScoreStatKey, 10000)
        { }
    }
}
