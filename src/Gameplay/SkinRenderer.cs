/*
 * Keeps its GameObject active only while its configured skin id is the selected skin for its skin
 * type. Start applies the current choice from SkinsManager, and SkinEvent.SELECTED updates it
 * later. The handler stays registered while the object is inactive, so a deactivated variant can
 * switch itself back on. If _skinType matches none of the three cases, the object keeps its active
 * state until a matching event arrives.
 */
using Events;
using Skins;
using UnityEngine;

namespace Gameplay
{
    public class SkinRenderer : MonoBehaviour
    {
        [SerializeField] private SkinType _skinType;
        [SerializeField] private SkinId _skinId;

        private void Start()
        {
            switch (_skinType)
            {
                case SkinType.Player:
                    UpdateSkin(SkinsManager.Instance.CurrentPlayerSkin.Id);
                    break;
                case SkinType.Ground:
                    UpdateSkin(SkinsManager.Instance.CurrentGroundSkin.Id);
                    break;
                case SkinType.Setting:
                    UpdateSkin(SkinsManager.Instance.CurrentSettingSkin.Id);
                    break;
            }

            Events.GameEvents.AddListener(SkinEvent.SELECTED, OnSkinSelected);
        }

        private void OnSkinSelected(Events.Event e)
        {
            SkinEvent skinEvent = e as SkinEvent;
            // Events for other skin types are ignored.
            if (skinEvent.SkinType == _skinType)
                UpdateSkin(skinEvent.SkinId);
        }

        private void UpdateSkin(SkinId selectedSkinId)
        {
            gameObject.SetActive(_skinId == selectedSkinId);
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(SkinEvent.SELECTED, OnSkinSelected);
        }
    }
}
