/*
 * Default player skin; its unlock conditions always hold.
 */
namespace Skins.PlayerSkins
{
    public class PlayerDefaultSkin : DefaultSkin
    {
        public PlayerDefaultSkin() : base(SkinType.Player, SkinId.Default)
        { }
    }
}
