/*
 * Player Beach skin tied to best score in one game, target 100.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerBeachSkin : StatSkin
    {
        public PlayerBeachSkin() : base(SkinType.Player, SkinId.Beach,
            StatsManager.BestScoreInOneGameStatKey, 100)
        { }
    }
}
