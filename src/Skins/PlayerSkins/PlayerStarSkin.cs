/*
 * Tied to the highest jump stat, target 120, and reports no progress text.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerStarSkin : StatSkin
    {
        public PlayerStarSkin() : base(SkinType.Player, SkinId.Star,
            StatsManager.HighestJumpStatKey, 120)
        { }
        
        public override string GetProgress()
        {
            return null;
        }
    }
}
