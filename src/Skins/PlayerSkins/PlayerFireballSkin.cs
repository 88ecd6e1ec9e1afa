/*
 * Player Fireball skin tied to the total games stat, target 10.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerFireballSkin : StatSkin
    {
        public PlayerFireballSkin() : base(SkinType.Player, SkinId.Fireball,
            StatsManager.TotalGamesStatKey, 10)
        { }
    }
}
