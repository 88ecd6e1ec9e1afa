/*
 * Shows this object while any of its configured skin types has fewer used skins than unlocked
 * ones, and hides it otherwise. It checks on Start, and again whenever a first-use or unlock event
 * arrives for one of those types.
 */
using System.Linq;
using UnityEngine;

namespace UI.Skins
{
    public class SkinBadge : MonoBehaviour
    {
        [SerializeField]
        private global::Skins.SkinType[] _skinTypes = null;

        private void Awake()
        {
            // Listeners live from Awake to OnDestroy, so hiding the object does not stop later
            // events from showing it again.
            Events.GameEvents.AddListener(Events.SkinEvent.USED_FIRST_TIME, OnSkinsChange);
            Events.GameEvents.AddListener(Events.SkinEvent.UNLOCKED, OnSkinsChange);
        }

        private void Start()
        {
            UpdateVisibility();
        }

        private void OnSkinsChange(Events.Event e)
        {
            // Events for skin types not in _skinTypes are ignored.
            if (_skinTypes.Contains(((Events.SkinEvent)e).SkinType))
            {
                UpdateVisibility();
            }
        }

        private void UpdateVisibility()
        {
            foreach (global::Skins.SkinType skinType in _skinTypes)
            {
                // For example, 2 used out of 3 unlocked shows the badge. The first type that
                // qualifies decides, and the rest are skipped.
                if (global::Skins.SkinsManager.Instance.GetUsedSkinsCountForType(skinType) <
                    global::Skins.SkinsManager.Instance.GetUnlockedSkinsCountForType(skinType))
                {
                    gameObject.SetActive(true);
                    return;
                }
            }

            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.SkinEvent.USED_FIRST_TIME, OnSkinsChange);
            Events.GameEvents.RemoveListener(Events.SkinEvent.UNLOCKED, OnSkinsChange);
        }
    }
}
