/*
 * List entry for one skin: it shows the skin's selector sprite, tinted dark when locked, with
 * selected and new marks shown only when unlocked. It redraws whenever an unlock, selection or
 * first-use event arrives for its skin type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Skins
{
    public class SkinsListItemRenderer : ScrollListItemRenderer<SkinsListItemRendererData, SkinsListItemRenderer>
    {
        [SerializeField]
        private Image _image = null;
        [SerializeField]
        private GameObject _selectedImage = null;
        [SerializeField]
        private GameObject _newImage = null;

        private static readonly Color LockedColor = new Color(0.1f, 0.1f, 0.1f, 0.35f);

        private void Awake()
        {
            // Called explicitly because this Awake hides the base one, which registers the click
            // handler.
            base.Awake();
            Events.GameEvents.AddListener(Events.SkinEvent.UNLOCKED, OnSkinChanged);
            Events.GameEvents.AddListener(Events.SkinEvent.SELECTED, OnSkinChanged);
            Events.GameEvents.AddListener(Events.SkinEvent.USED_FIRST_TIME, OnSkinChanged);
        }

        private void OnSkinChanged(Events.Event e)
        {
            Events.SkinEvent evt = (Events.SkinEvent)e;
            // Filtered by type only, not by id, so every item of that type redraws on each such
            // event.
            if (evt.SkinType == Data.SkinType)
            {
                UpdateRenderer();
            }
        }

        protected override void UpdateRenderer()
        {
            _image.sprite = global::Skins.SkinsManager.Instance.GetSkinAssets(Data.SkinType, Data.SkinId).SkinSelectorSprite;

            global::Skins.BaseSkin skin = global::Skins.SkinsManager.Instance.GetSkin(Data.SkinType, Data.SkinId);
            
            if (skin.IsUnlocked())
            {
                _image.color = new Color(1, 1, 1, 1);
                _selectedImage.SetActive(skin.IsSelected());
                _newImage.SetActive(skin.IsNew());
            }
            else
            {
                // Locked skins use LockedColor, a dark, mostly transparent tint, and never show
                // the marks.
                _image.color = LockedColor;
                _selectedImage.SetActive(false);
                _newImage.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.SkinEvent.UNLOCKED, OnSkinChanged);
            Events.GameEvents.RemoveListener(Events.SkinEvent.SELECTED, OnSkinChanged);
            Events.GameEvents.RemoveListener(Events.SkinEvent.USED_FIRST_TIME, OnSkinChanged);
        }
    }
}
