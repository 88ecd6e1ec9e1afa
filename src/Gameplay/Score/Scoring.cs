/*
 * Awards points during each jump as the player crosses three heights: the movable score line, a
 * fixed high-jump height and a fixed huge-jump height. A JumpEvent.STARTED resets three per-jump
 * flags, so each height pays at most once per jump. Update checks the heights every frame while a
 * jump is active. Points scale by the PerfectManager multiplier, and the two fixed heights also
 * apply their own multipliers and dispatch JumpEvent HIGH or HUGE. On landing, a jump that crossed
 * the score line raises the line for the next jump.
 */
using System;
using Gameplay.Player;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Events;
using Gameplay.Perfect;

namespace Gameplay.Score
{
    public class Scoring : MonoBehaviour
    {
        [SerializeField] private GameObject _scoreLine;
        [SerializeField] private int _pointsPerJump;
        [SerializeField] private int _highJumpMultiplier;
        [SerializeField] private int _hugeJumpMultiplier;
        [SerializeField] private GameObject _highJumpText;
        [SerializeField] private GameObject _hugeJumpText;

        private float _scoreLineMinY;
        private float _scoreLineMaxY;
        private float _scoreLineYIncrement;
        private float _highJumpY;
        private float _hugeJumpY;

        private PlayerJumpMonitor _playerJumpMonitor;
        private ScoreManager _scoreManager;
        private ScoreIncrement _scoreIncrement;
        private PerfectManager _perfectManager;

        private bool _isJumping;
        private int _scoringJumpsCount;
        private bool _didScore;
        private bool _didScoreHighJump;
        private bool _didScoreHugeJump;

        private string _highJumpBaseText;
        private string _hugeJumpBaseText;

        private void Awake()
        {
            if (!Settings.GameSettings.GetBool(Settings.GameSettings.Id.UseClassicScoring))
            {
                // With classic scoring off, every threshold is set to Int32.MaxValue and the
                // increment to 0. No height is ever crossed, so no points are awarded here.
                _scoreLineMinY = _scoreLineMaxY = _highJumpY = _hugeJumpY = Int32.MaxValue;
                _scoreLineYIncrement = 0f;
            }
            else
            {
                _scoreLineMinY = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.ScoringLineMinY);
                _scoreLineMaxY = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.ScoringLineMaxY);
                _scoreLineYIncrement = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.ScoringLineYIncrement);
                _highJumpY = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.HighJumpLineY);
                _hugeJumpY = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.HugeJumpLineY);
            }

            // These four components are looked up once, and Update relies on all of them being
            // present.
            _playerJumpMonitor = FindObjectOfType<PlayerJumpMonitor>();
            _scoreManager = FindObjectOfType<ScoreManager>();
            _scoreIncrement = FindObjectOfType<ScoreIncrement>();
            _perfectManager = FindObjectOfType<PerfectManager>();

            _isJumping = false;
            _scoringJumpsCount = 0;
        }

        private void Start()
        {
            Events.GameEvents.AddListener(JumpEvent.STARTED, StartedJumping);
            Events.GameEvents.AddListener(LandingEvent.TYPE, Landed);

            // The base texts are captured once, so each display is rebuilt from them rather than
            // appended to the previous points.
            _highJumpBaseText = _highJumpText.GetComponent<Text>().text;
            _hugeJumpBaseText = _hugeJumpText.GetComponent<Text>().text;

            // Places the line at its minimum height immediately.
            SetScoreLineTo(0, 0f);
        }

        private void StartedJumping(Events.Event e)
        {
            _isJumping = true;
            _didScore = false;
            _didScoreHighJump = false;
            _didScoreHugeJump = false;
        }

        void Update()
        {
            // Outside a jump, no height checks run.
            if (!_isJumping) return;

            if (!_didScore)
            {
                // The line's transform is read each frame, so while the line is still tweening
                // upward its current height is the one that counts.
                if (_playerJumpMonitor.transform.position.y > _scoreLine.transform.position.y)
                {
                    _scoreManager.AddScore(_pointsPerJump * _perfectManager.GetMultiplier());
                    _scoreIncrement.ShowScoreIncrement(_pointsPerJump * _perfectManager.GetMultiplier());

                    _didScore = true;
                }
            }

            if (!_didScoreHighJump)
            {
                // The checks are independent, so a fast rise can pay the score line, the high jump
                // and the huge jump in the same frame.
                if (_playerJumpMonitor.transform.position.y > _highJumpY)
                {
                    // Example: 1 point per jump, a perfect multiplier of 2 and a high multiplier
                    // of 5 add 10, on top of the 2 from the score line.
                    _scoreManager.AddScore(_pointsPerJump * _perfectManager.GetMultiplier() * _highJumpMultiplier);
                    DisplayToTheMoon(_pointsPerJump * _perfectManager.GetMultiplier() * _highJumpMultiplier);

                    _didScoreHighJump = true;
                    
                    Events.GameEvents.DispatchEvent(new Events.JumpEvent(Events.JumpEvent.HIGH));
                }
            }

            if (!_didScoreHugeJump)
            {
                if (_playerJumpMonitor.transform.position.y > _hugeJumpY)
                {
                    _scoreManager.AddScore(_pointsPerJump * _perfectManager.GetMultiplier() * _hugeJumpMultiplier);
                    DisplayToTheMoonAndBeyond(_pointsPerJump * _perfectManager.GetMultiplier() * _hugeJumpMultiplier);

                    _didScoreHugeJump = true;
                    
                    Events.GameEvents.DispatchEvent(new Events.JumpEvent(Events.JumpEvent.HUGE));
                }
            }
        }

        private void Landed(Events.Event e)
        {
            Events.LandingEvent landingEvent = e as Events.LandingEvent;
            Landing landing = landingEvent.Landing;
            // Ending the jump stops the height checks until the next JumpEvent.STARTED.
            _isJumping = false;

            // The landing is told whether this jump crossed the score line.
            landing.SetJumpDidScore(_didScore);

            if (_didScore)
            {
                // Only jumps that crossed the line are counted, so the line rises only after those
                // jumps.
                _scoringJumpsCount++;
                SetScoreLineTo(_scoringJumpsCount, 0.3f);
            }
        }

        private void SetScoreLineTo(int jumpsCount, float duration)
        {
            // The height is capped at _scoreLineMaxY. With defaults 4, 0.25 and 16, the line rises
            // 0.25 per scoring jump and stops at 16 after 48 jumps.
            _scoreLine.transform.DOMoveY(
                Mathf.Min(_scoreLineMinY + jumpsCount * _scoreLineYIncrement, _scoreLineMaxY),
                duration
            );
        }

        private void DisplayToTheMoon(int points)
        {
            // Shows the base text, a newline and "+points", then fires the Jump animation trigger.
            _highJumpText.GetComponent<Text>().text = _highJumpBaseText + "\n+" + points;
            _highJumpText.GetComponent<Animator>().SetTrigger("Jump");
        }

        private void DisplayToTheMoonAndBeyond(int points)
        {
            _hugeJumpText.GetComponent<Text>().text = _hugeJumpBaseText + "\n+" + points;
            _hugeJumpText.GetComponent<Animator>().SetTrigger("Jump");
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(JumpEvent.STARTED, StartedJumping);
            Events.GameEvents.RemoveListener(LandingEvent.TYPE, Landed);
        }
    }
}
