/*
 * Ground Space skin tied to best high jumps in one game, target 5.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundSpaceSkin : StatSkin
    {
        public GroundSpaceSkin() : base(SkinType.Ground, SkinId.Space,
            StatsManager.BestHighJumpsInOneGameStatKey, 5)
        { }
    }
}
