/*
 * Holds the current run score and the best score and shows both in UI texts. The best score is
 * written to PlayerPrefs as soon as it is beaten. Each AddScore also dispatches a ScoreEvent that
 * carries the added amount, not the total.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Score
{
    public class ScoreManager : MonoBehaviour
    {
        private static readonly string BEST_SCORE_KEY = "BestScore";

        [SerializeField] private Text _scoreText;
        [SerializeField] private Text _bestScoreText;
        private int _score;
        private int _bestScore;

        private void Awake()
        {
            // A missing key yields 0, so a first run starts with a best score of 0.
            _bestScore = PlayerPrefs.GetInt(BEST_SCORE_KEY, 0);
            _bestScoreText.text = string.Empty + _bestScore;

            _score = 0;
            _scoreText.text = string.Empty + _score;
        }

        public void AddScore(int scoreToAdd)
        {
            _score += scoreToAdd;
            _scoreText.text = string.Empty + _score;

            // The comparison is strictly greater, so equalling the best score writes nothing.
            if (_score > _bestScore)
            {
                PlayerPrefs.SetInt(BEST_SCORE_KEY, _score);
                _bestScore = _score;
                _bestScoreText.text = string.Empty + _bestScore;
            }

            Events.GameEvents.DispatchEvent(new Events.ScoreEvent(scoreToAdd));
        }

        public int GetScore()
        {
            return _score;
        }

        public int GetBestScore()
        {
            return _bestScore;
        }
    }
}
