/*
 * Ground Country skin tied to the total games stat, target 100.
 */
using Stats;

namespace Skins.GroundSkins
{
    public class GroundCountrySkin : StatSkin
    {
        public GroundCountrySkin() : base(SkinType.Ground, SkinId.Country,
            StatsManager.TotalGamesStatKey, 100)
        { }
    }
}
