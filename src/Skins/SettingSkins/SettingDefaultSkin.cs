/*
 * Default setting skin; SkinsManager keeps it at index 0 and falls back to it.
 */
namespace Skins.SettingSkins {
    public class SettingDefaultSkin : DefaultSkin {
        public SettingDefaultSkin() : base(SkinType.Setting, SkinId.Default) {}
    }
}
