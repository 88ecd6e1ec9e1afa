/*
 * Shows the scoring line sprite only when classic scoring is on. The sprite starts fully
 * transparent and fades in on the first touch that is not over the GUI. Opening a menu cancels the
 * pending fade-in, and closing it waits for a touch again. A game over hides the object after the
 * death effect, and a revive shows it again. Handlers stay registered while the object is
 * inactive, because they are removed only in OnDestroy.
 */
using UnityEngine;
using Lean.Touch;
using DG.Tweening;

namespace Gameplay.Score
{
    public class ScoreLineManager : MonoBehaviour
    {
        private SpriteRenderer _sprite;
        private float _spriteDefaultAlpha;

        private void Awake()
        {
            if (!Settings.GameSettings.GetBool(Settings.GameSettings.Id.UseClassicScoring))
            {
                // With classic scoring off, the object is turned off before any listener is added.
                gameObject.SetActive(false);
                return;
            }

            _sprite = GetComponent<SpriteRenderer>();
            _spriteDefaultAlpha = _sprite.color.a;
            // A zero-duration fade hides the sprite at once, while _spriteDefaultAlpha keeps the
            // original alpha for FadeIn.
            _sprite.DOFade(0, 0f);
            WaitForTouchToFadeIn();

            Events.GameEvents.AddListener(Events.MenuEvent.OPEN, OnMenuOpen);
            Events.GameEvents.AddListener(Events.MenuEvent.CLOSE, OnMenuClose);
            Events.GameEvents.AddListener(Events.GameOverEvent.TYPE, OnGameOver);
            Events.GameEvents.AddListener(Events.ReviveEvent.TYPE, OnRevive);
        }

        private void WaitForTouchToFadeIn()
        {
            LeanTouch.OnFingerDown += FadeIn;
        }

        private void StopWaitingForTouchForFadeIn()
        {
            LeanTouch.OnFingerDown -= FadeIn;
        }

        private void FadeIn(LeanFinger finger)
        {
            // A touch over the GUI leaves the subscription in place, so a later touch can still
            // trigger the fade-in.
            if (finger.IsOverGui) return;

            _sprite.DOFade(_spriteDefaultAlpha, 0.6f);
            // Unsubscribing after the first valid touch means each wait fades the sprite in only
            // once.
            StopWaitingForTouchForFadeIn();
        }

        private void OnMenuOpen(Events.Event obj)
        {
            StopWaitingForTouchForFadeIn();
        }

        private void OnMenuClose(Events.Event obj)
        {
            WaitForTouchToFadeIn();
        }

        private void OnGameOver(Events.Event e)
        {
            Events.GameOverEvent gameOverEvent = e as Events.GameOverEvent;
            // Deactivation waits for the event's DeathEffectDuration, so the line stays visible
            // during the death effect.
            DOTween.Sequence()
                .AppendInterval(gameOverEvent.DeathEffectDuration)
                .AppendCallback(() => { gameObject.SetActive(false); });
        }

        private void OnRevive(Events.Event obj)
        {
            gameObject.SetActive(true);
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(Events.MenuEvent.OPEN, OnMenuOpen);
            Events.GameEvents.RemoveListener(Events.MenuEvent.CLOSE, OnMenuClose);
            Events.GameEvents.RemoveListener(Events.GameOverEvent.TYPE, OnGameOver);
            Events.GameEvents.RemoveListener(Events.ReviveEvent.TYPE, OnRevive);

            StopWaitingForTouchForFadeIn();
        }
    }
}
