/*
 * Player Angel skin tied to the total revives stat, target 5.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerAngelSkin : StatSkin
    {
        public PlayerAngelSkin() : base(SkinType.Player, SkinId.Angel,
            StatsManager.TotalReviveStatKey, 5)
        { }
    }
}
