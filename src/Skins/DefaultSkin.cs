/*
 * Skin that unlocks on its first TryUnlock and reports no progress.
 */
namespace Skins
{
    public class DefaultSkin : BaseSkin
    {
        public DefaultSkin(SkinType skinType, SkinId skinId) : base(skinType, skinId)
        { }

        /// <summary>
        /// Hides IsNew instead of overriding it, so BaseSkin still reads the stored flag.
        /// </summary>
        public new bool IsNew()
        {
            return false;
        }

        protected override bool UnlockConditionsAreMet()
        {
            return true;
        }

        public override string GetProgress()
        {
            return null;
        }
    }
}
