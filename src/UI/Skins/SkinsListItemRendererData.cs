/*
 * Identifies one skin by type and id for a skins list item. It passes the owning list to the base
 * so that a clicked item can select itself.
 */
namespace UI.Skins
{
    public class SkinsListItemRendererData : ScrollListItemRendererData<SkinsListItemRenderer, SkinsListItemRendererData>
    {
        public SkinsListItemRendererData(global::Skins.SkinType skinType, global::Skins.SkinId skinId, SkinsList skinsList) : base(skinsList)
        {
            SkinType = skinType;
            SkinId = skinId;
        }
        
        public global::Skins.SkinType SkinType { get; private set; }
        public global::Skins.SkinId SkinId { get; private set; }
    }
}
