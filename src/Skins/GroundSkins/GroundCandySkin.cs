/*
 * Ground Candy skin tied to best consecutive days played, target 3.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundCandySkin : StatSkin
    {
        public GroundCandySkin() : base(SkinType.Ground, SkinId.Candy,
            StatsManager.BestConsecutiveDaysPlayedStatKey, 3)
        { }
    }
}
