/*
 * Player Basketball skin tied to the total jumps stat, target 2000.
 */
using Stats;

namespace Skins.PlayerSkins
{
    public class PlayerBasketballSkin : StatSkin
    {
        public PlayerBasketballSkin() : base(SkinType.Player, SkinId.Basketball,
            StatsManager.TotalJumpsStatKey, 2000)
        { }
    }
}
