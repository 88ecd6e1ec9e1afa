/*
 * Game-over panel with an optional revive offer. A game-over event waits for the death effect and
 * then shows the current and best scores. If a rewarded video is available (or in the editor) and
 * revives remain, a revive button appears with a per-second countdown. Pressing it spends a revive
 * and plays the video, whose result ends the game or revives the player.
 */
using System.Collections;
using Events;
using Gameplay;
using Gameplay.Score;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class GameOverUI : MonoBehaviour
    {
        [SerializeField]
        private Text _scoreText;
        [SerializeField]
        private Text _bestScoreText;
        [SerializeField]
        private int _maxRevivesAllowed;
        [SerializeField]
        private Button _rvButton;
        [SerializeField]
        private Text _rvButtonCountdownText;
        [SerializeField]
        private int _rvAvailabilityTime;
        private GameManager _gameManager;
        private ScoreManager _scoreManager;
        /// <summary>
        /// Authored button scale, restored on each Show so a pulse or fade from an earlier
        /// countdown does not carry over.
        /// </summary>
        private Vector3 _rvButtonScale;
        /// <summary>
        /// Never reset here, so it caps revives across every game-over this object sees.
        /// </summary>
        private int _revivesCount;

        private void Awake()
        {
            _gameManager = FindObjectOfType<GameManager>();
            _scoreManager = FindObjectOfType<ScoreManager>();
            _rvButtonScale = _rvButton.transform.localScale;
            _revivesCount = 0;

            GameEvents.AddListener(GameOverEvent.TYPE, OnGameOver);
            GameEvents.AddListener(ReviveEvent.TYPE, OnRevive);
        }

        private void Start()
        {
            Hide();
        }

        private void Show(int score, int bestScore)
        {
            _scoreText.text = string.Empty + score;
            _bestScoreText.text = string.Empty + bestScore;
            gameObject.SetActive(true);

            if ((DalmevanSauce.IsRewardedVideoAvailable() || Application.isEditor) && _revivesCount < _maxRevivesAllowed)
            {
                _rvButton.transform.localScale = _rvButtonScale;
                _rvButton.GetComponent<CanvasGroup>().alpha = 1;
                _rvButton.gameObject.SetActive(true);
                StartCoroutine(StartCountdown());
            }
            else
            {
                _rvButton.gameObject.SetActive(false);
            }
        }

        private IEnumerator StartCountdown()
        {
            int currentCount = _rvAvailabilityTime;
            Vector3 buttonNormalScale = _rvButton.transform.localScale;
            Vector3 buttonBigScale = new Vector3(buttonNormalScale.x + 0.08f, buttonNormalScale.y + 0.08f, buttonNormalScale.z + 0.08f);

            // Runs at least once. With _rvAvailabilityTime 3 the text shows 3, 2, 1, each with a
            // 0.2 second grow by 0.08 per axis and a 0.8 second shrink, then 0 before a 0.5 second
            // fade and deactivation.
            do
            {
                _rvButtonCountdownText.text = string.Empty + currentCount;

                DOTween.Sequence()
                    .Append(_rvButton.transform.DOScale(buttonBigScale, 0.2f).SetEase(Ease.OutQuad))
                    .Append(_rvButton.transform.DOScale(buttonNormalScale, 0.8f).SetEase(Ease.OutQuart));

                yield return new WaitForSeconds(1.0f);
                currentCount -= 1;
            } while (currentCount > 0);

            _rvButtonCountdownText.text = string.Empty + currentCount;

            DOTween.Sequence()
                .Append(_rvButton.GetComponent<CanvasGroup>().DOFade(0f, 0.5f))
                .AppendCallback(() =>
                {
                    _rvButton.gameObject.SetActive(false);
                });
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnGameOver(Events.Event e)
        {
            // Delays the panel by the event's death effect duration; scores are read when the
            // delay ends.
            DOTween.Sequence().AppendInterval(((GameOverEvent) e).DeathEffectDuration).AppendCallback(() =>
            {
                Show(_scoreManager.GetScore(), _scoreManager.GetBestScore());
            });
        }

        private void OnRevive(Events.Event e)
        {
            Hide();
        }

        public void OnReviveButtonTriggered()
        {
            // Stops the countdown so its closing fade does not run while the video plays; pulse
            // tweens already started still finish.
            StopAllCoroutines();

            // Counted before the result, so an unwatched video still uses up a revive.
            _revivesCount++;

            DalmevanSauce.ShowRewardedVideo(watched =>
            {
                // Outside the editor an incomplete watch ends the game; in the editor the player
                // is always revived.
                if (!watched && !Application.isEditor)
                {
                    Debug.Log("User did not watch the video completely.");
                    _gameManager.EndGame();
                }
                else
                {
                    _gameManager.RevivePlayerAfterDeath();
                }
            });
        }

        private void OnDestroy()
        {
            GameEvents.RemoveListener(GameOverEvent.TYPE, OnGameOver);
            GameEvents.RemoveListener(ReviveEvent.TYPE, OnRevive);
        }
    }
}
