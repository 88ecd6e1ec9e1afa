using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Score
{
    public class ScoreIncrement : MonoBehaviour
    {
        [SerializeField] private Text _scoreIncrementText;
        [SerializeField] private GameObject _scoringLine;
        
        private void Awake()
        {
            _scoreIncrementText.DOFade(0, 0.0f);
        }

        public void ShowScoreIncrement(int score)
        {
            // Placed one unit above the scoring line, keeping its own x and z.
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, _scoringLine.transform.position.y + 1, gameObject.transform.position.z);
            _scoreIncrementText.text = "+" + score;
            // Shown instantly, held for 0.7 s, then faded out over 0.3 s; an earlier increment's
            // fade-out is killed so it cannot hide this one.
            DOTween.Kill(this);
            DOTween.Sequence().Append(_scoreIncrementText.DOFade(1, 0.0f)).AppendInterval(0.7f).Append(_scoreIncrementText.DOFade(0, 0.3f)).SetId(this);
        }
    }
}
