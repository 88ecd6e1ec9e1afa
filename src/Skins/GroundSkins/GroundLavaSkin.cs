/*
 * Ground Lava skin tied to best jumps in one game, target 20.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundLavaSkin : StatSkin
    {
        public GroundLavaSkin() : base(SkinType.Ground, SkinId.Lava,
            StatsManager.BestJumpsInOneGameStatKey, 20)
        { }
    }
}
