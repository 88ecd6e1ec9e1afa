/*
 * Skin picker built on the scroll list. DisplaySkins fills it with the skins of a tab's type and
 * centres the one in use, and selecting an item fades in its details. The details are a use
 * button, an unlock button for locked rewarded-video skins, and a footer with unlock instructions
 * and optional progress text. Every fade is tagged with TweensId, so new content or a drag cancels
 * any fades still running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace UI.Skins
{
    public class SkinsList : ScrollList<SkinsListItemRenderer, SkinsListItemRendererData>
    {
        [SerializeField]
        private Button _useButton = null;
        [SerializeField]
        private CanvasGroup _useButtonCanvasGroup = null;

        [SerializeField]
        private Button _unlockButton = null;
        [SerializeField]
        private CanvasGroup _unlockButtonCanvasGroup = null;

        [SerializeField]
        private CanvasGroup _footer = null;

        [SerializeField]
        private Text _unlockInstructionsText = null;
        [SerializeField]
        private Text _unlockProgressText = null;
        
        [SerializeField]
        private float _detailsFadeDuration = 0;

        public void DisplaySkins(Tab selectedTab)
        {
            // The tab has to be a SkinsTab; otherwise the cast throws.
            global::Skins.SkinType skinType = ((SkinsTab)selectedTab).SkinType;

            global::Skins.BaseSkin[] skins = global::Skins.SkinsManager.Instance.GetSkinsForType(skinType);
            global::Skins.BaseSkin currentSkin = global::Skins.SkinsManager.Instance.GetCurrentSkinForType(skinType);

            SkinsListItemRendererData currentSkinData = null;
            SkinsListItemRendererData[] skinsData = new SkinsListItemRendererData[skins.Length];
            for (int i = 0; i < skins.Length; i++)
            {
                skinsData[i] = new SkinsListItemRendererData(skinType, skins[i].Id, this);
                // Matched by reference against the manager's current skin. If none matches,
                // currentSkinData stays null and no item ends up selected.
                if (skins[i] == currentSkin)
                {
                    currentSkinData = skinsData[i];
                }
            }
            SetContent(skinsData);

            // Details are hidden at once, before the initial selection fades the relevant ones
            // back in.
            _footer.alpha = 0;
            HideUseButton(0);

            // Unanimated, so the list jumps straight to the current skin.
            SelectItem(currentSkinData, false);
        }

        public void OnUseButtonTriggered()
        {
            // Needs a selection, which holds while the use button is interactable. In debug builds
            // the button also shows for locked skins, so the unlock check here still matters.
            if (!global::Skins.SkinsManager.Instance.GetSkin(SelectedItem.Data.SkinType, SelectedItem.Data.SkinId).IsUnlocked())
            {
                Debug.Log("Selected skin is not unlocked! Aborting selection.");
            }
            else
            {
                global::Skins.SkinsManager.Instance.SelectSkin(SelectedItem.Data.SkinType, SelectedItem.Data.SkinId);
            }

            // The button hides after either outcome.
            HideUseButton(_detailsFadeDuration);
        }

        protected override void OnItemSelected()
        {
            // Hiding first means a cleared selection, as at drag start, leaves every detail fading
            // out.
            HideDetails();
            if (SelectedItem != null)
            {
                ShowDetails();
            }
        }

        private void ShowDetails()
        {
            global::Skins.BaseSkin skin = global::Skins.SkinsManager.Instance.GetSkin(SelectedItem.Data.SkinType, SelectedItem.Data.SkinId);
            // The use button is offered for an unlocked skin not already in use, or for any skin
            // in a debug build.
            if ((skin.IsUnlocked() && !skin.IsSelected()) || Debug.isDebugBuild)
            {
                ShowUseButton(_detailsFadeDuration);
            }
            if (skin is global::Skins.RewardedVideoSkin && !skin.IsUnlocked())
            {
                ShowUnlockButton(_detailsFadeDuration);
            }

            // A default skin gets only its buttons; the footer stays hidden.
            if (skin is global::Skins.DefaultSkin)
            {
                return;
            }

            global::Skins.SkinAssets assets = global::Skins.SkinsManager.Instance.GetSkinAssets(SelectedItem.Data.SkinType, SelectedItem.Data.SkinId);

            _unlockInstructionsText.text = assets.GetUnlockingText();

            string progress = skin.GetProgress();
            // A null progress hides the text instead of showing an empty line.
            _unlockProgressText.enabled = progress != null;
            _unlockProgressText.text = progress;

            if (_unlockProgressText.enabled)
            {
                _unlockProgressText.DOFade(1f, _detailsFadeDuration).SetId(TweensId);
            }

            _footer.DOFade(1f, _detailsFadeDuration).SetId(TweensId);
        }

        private void HideDetails()
        {
            _footer.DOFade(0f, _detailsFadeDuration).SetId(TweensId);
            HideUseButton(_detailsFadeDuration);
            HideUnlockButton(_detailsFadeDuration);
        }

        private void ShowUseButton(float duration)
        {
            // OnStart flips interactable when the fade begins, so the button reacts before it is
            // fully visible. The hide methods disable their buttons the same way.
            _useButtonCanvasGroup.DOFade(1f, duration).SetId(TweensId).OnStart(() =>
            {
                _useButton.interactable = true;
            });
        }

        private void ShowUnlockButton(float duration)
        {
            _unlockButtonCanvasGroup.DOFade(1f, duration).SetId(TweensId).OnStart(() =>
            {
                _unlockButton.interactable = true;
            });
        }

        private void HideUseButton(float duration)
        {
            _useButtonCanvasGroup.DOFade(0f, duration).SetId(TweensId).OnStart(() =>
            {
                _useButton.interactable = false;
            });
        }

        private void HideUnlockButton(float duration)
        {
            _unlockButtonCanvasGroup.DOFade(0f, duration).SetId(TweensId).OnStart(() =>
            {
                _unlockButton.interactable = false;
            });
        }
    }
}
