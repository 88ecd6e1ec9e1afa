/*
 * Notification view whose Init sets its icon to the skin-selector sprite of the given skin type
 * and id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Skins
{
    public class SkinUnlockNotification : MonoBehaviour
    {
        [SerializeField]
        private Image _icon = null;

        public void Init(global::Skins.SkinType skinType, global::Skins.SkinId skinId)
        {
            _icon.sprite = global::Skins.SkinsManager.Instance.GetSkinAssets(skinType, skinId).SkinSelectorSprite;
        }
    }
}
