/*
 * Default ground skin; its unlock conditions always hold.
 */
namespace Skins.GroundSkins
{
    public class GroundDefaultSkin : DefaultSkin
    {
        public GroundDefaultSkin() : base(SkinType.Ground, SkinId.Default)
        { }
    }
}
