/*
 * Fills a slider with the share of skins unlocked across its configured skin types. The value is
 * set on Start and again after every unlock event, whatever its skin type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Skins
{
    public class SkinProgressButton : MonoBehaviour
    {
        [SerializeField]
        private global::Skins.SkinType[] _skinTypes = null;
        
        private Slider _slider;

        private void Awake()
        {
            _slider = GetComponentInChildren<Slider>();
            Events.GameEvents.AddListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
        }

        private void Start()
        {
            UpdateProgress();
        }

        private void OnSkinUnlocked(Events.Event obj)
        {
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // Floats, so the ratio below is not integer division.
            float skinCount = 0;
            float unlockedCount = 0;

            foreach (global::Skins.SkinType skinType in _skinTypes)
            {
                skinCount += global::Skins.SkinsManager.Instance.GetSkinsCountForType(skinType);
                unlockedCount += global::Skins.SkinsManager.Instance.GetUnlockedSkinsCountForType(skinType);
            }

            // Totals are pooled across types; for example, 10 and 5 skins with 6 unlocked give 6 /
            // 15 = 0.4.
            _slider.value = unlockedCount / skinCount;
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.SkinEvent.UNLOCKED, OnSkinUnlocked);
        }
    }
}
