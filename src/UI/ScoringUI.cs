/*
 * Classic score display, used only when the UseClassicScoring setting is on. It hides on death,
 * reappears on revive, and fades its texts and image out while a menu is open and back to their
 * authored alpha when the menu closes.
 */
using DG.Tweening;
using Events;
using Gameplay.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class ScoringUI : MonoBehaviour
    {
        [SerializeField]
        private Text _scoreText;
        [SerializeField]
        private Text _bestScoreText;
        [SerializeField]
        private Image _bestScoreImage;
        [SerializeField]
        private float _fadeOutDuration;
        [SerializeField]
        private float _fadeInDuration;
        private float _scoreTextAlpha;
        private float _bestScoreTextAlpha;
        private float _bestScoreImageAlpha;

        private void Awake()
        {
            if (!GameSettings.GetBool(GameSettings.Id.UseClassicScoring))
            {
                gameObject.SetActive(false);
                // Returns before any listener is registered, so with the setting off the panel
                // never reacts to events.
                return;
            }

            // Authored alphas, recorded so that closing a menu restores them rather than fading to
            // full opacity.
            _scoreTextAlpha = _scoreText.color.a;
            _bestScoreTextAlpha = _bestScoreText.color.a;
            _bestScoreImageAlpha = _bestScoreImage.color.a;
            GameEvents.AddListener(DeathEvent.TYPE, OnPlayerDeath);
            GameEvents.AddListener(ReviveEvent.TYPE, OnPlayerRevive);
            GameEvents.AddListener(MenuEvent.OPEN, OnMenuOpened);
            GameEvents.AddListener(MenuEvent.CLOSE, OnMenuClosed);
        }

        private void OnPlayerDeath(Events.Event obj)
        {
            // Listeners are removed only in OnDestroy, so the inactive panel still receives the
            // revive event that reactivates it.
            gameObject.SetActive(false);
        }

        private void OnPlayerRevive(Events.Event obj)
        {
            gameObject.SetActive(true);
        }

        private void OnMenuOpened(Events.Event obj)
        {
            _scoreText.DOFade(0, _fadeOutDuration);
            _bestScoreText.DOFade(0, _fadeOutDuration);
            _bestScoreImage.DOFade(0, _fadeOutDuration);
        }

        private void OnMenuClosed(Events.Event obj)
        {
            // Fades to each element's recorded alpha, for example 0.8 for a text authored at 0.8.
            _scoreText.DOFade(_scoreTextAlpha, _fadeInDuration);
            _bestScoreText.DOFade(_bestScoreTextAlpha, _fadeInDuration);
            _bestScoreImage.DOFade(_bestScoreImageAlpha, _fadeInDuration);
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(DeathEvent.TYPE, OnPlayerDeath);
            GameEvents.RemoveListener(ReviveEvent.TYPE, OnPlayerRevive);
            GameEvents.RemoveListener(MenuEvent.OPEN, OnMenuOpened);
            GameEvents.RemoveListener(MenuEvent.CLOSE, OnMenuClosed);
        }
    }
}
