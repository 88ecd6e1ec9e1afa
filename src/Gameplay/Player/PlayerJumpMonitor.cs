/*
 * Detects the player's jumps and landings. A ground trigger keeps the colliders it overlaps, and
 * once play has started, a jump begins when that set becomes empty. The next collision during a
 * jump builds a Landing from the velocity of the previous physics step and announces it at once.
 * The landing is validated only after the player has moved a set distance along x, and leaving the
 * ground in between marks it not smooth. FixedUpdate also reports the jump apex. It sends a
 * no-hands event when a jump begun below the max multiplier had no finger down and its perfect
 * landing finds the multiplier at max.
 */
using Challenges;
using DG.Tweening;
using Events;
using Gameplay.Perfect;
using Lean.Touch;
using UnityEngine;

namespace Gameplay.Player
{
    public class PlayerJumpMonitor : MonoBehaviour
    {
        [SerializeField] private Collider2D _groundTriggerCollider;
        /// <summary>
        /// Distance along x the player must travel after a landing before it is validated.
        /// </summary>
        [SerializeField] private float _smoothLandingValidationDistance;
        
        private PerfectManager _perfectManager;

        private bool _isGameStarted;

        private System.Collections.Generic.List<Collider2D> _touchedGrounds;

        private bool _isJumping;
        private Rigidbody2D _body;
        /// <summary>
        /// Velocity from the previous physics step. It serves for apex detection and as the
        /// landing's incoming velocity, taken before the contact changed it.
        /// </summary>
        private Vector2 _previousVelocity;
        private Landing _currentLanding;
        private bool _isValidatingLanding;
        private float _landingValidatedAt;
        private bool _isSmoothLanding;
        /// <summary>
        /// Starts true only when the jump begins below the max multiplier, and any finger on screen
        /// during the flight clears it.
        /// </summary>
        private bool _isNoHandPerfectJump;

        private void Awake()
        {
            _perfectManager = FindObjectOfType<PerfectManager>();
            
            _isGameStarted = false;
            
            _touchedGrounds = new System.Collections.Generic.List<Collider2D>();

            _isJumping = false;

            _body = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// Its only job is to mark play as started on the first touch outside the GUI.
        /// PlayerController sends the start events.
        /// </summary>
        private void Update()
        {
            if (_isGameStarted)
            {
                return;
            }

            if (LeanTouch.Fingers.Count == 0)
            {
                return;
            }

            if (!_isGameStarted && LeanTouch.Fingers[0].IsOverGui)
            {
                return;
            }
            
            // Start on first touch.
            if (!_isGameStarted)
            {
                _isGameStarted = true;
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Every trigger contact counts as ground; there is no tag filter here.
            _touchedGrounds.Add(other);
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (_touchedGrounds.Contains(other))
            {
                _touchedGrounds.Remove(other);
            }

            // Walks backwards so RemoveAt does not shift entries not yet visited. It drops any
            // collider no longer touching the ground sensor, including ones whose own exit was not
            // reported.
            for (int i = _touchedGrounds.Count - 1; i >= 0; i--)
            {
                if (!_touchedGrounds[i].IsTouching(_groundTriggerCollider))
                {
                    _touchedGrounds.RemoveAt(i);
                }
            }

            if (!_isGameStarted)
            {
                return;
            }

            // Only the last ground contact leaving starts a jump.
            if (_touchedGrounds.Count == 0)
            {
                _isJumping = true;
                _isNoHandPerfectJump = !_perfectManager.IsMaxPerfect();

                // Leaving the ground before a pending landing is validated makes that landing not
                // smooth.
                if (_isValidatingLanding)
                {
                    _isSmoothLanding = false;
                }

                GameEvents.DispatchEvent(new JumpEvent(JumpEvent.STARTED));
            }
        }

        private void FixedUpdate()
        {
            if (!_isGameStarted)
            {
                return;
            }
            
            if (_isJumping)
            {
                // The apex is the step where vertical velocity goes from non-negative to
                // non-positive. The event carries the current y.
                if (_previousVelocity.y >= 0 && _body.velocity.y <= 0)
                {
                    GameEvents.DispatchEvent(new JumpClimaxEvent(transform.position.y));
                }
            }
            
            if (_isJumping && _isNoHandPerfectJump && LeanTouch.Fingers.Count > 0)
            {
                _isNoHandPerfectJump = false;
            }
            
            // Saved after the apex check, so the collision callback and the next step see this
            // step's velocity.
            _previousVelocity = _body.velocity;

            if (_isValidatingLanding)
            {
                if (transform.position.x >= _landingValidatedAt)
                {
                    _currentLanding.Validate(_isSmoothLanding);
                    _isValidatingLanding = false;
                    GameEvents.DispatchEvent(new LandingValidatedEvent(_currentLanding));

                    // Checked after the validated event is sent, so IsMaxPerfect reflects any
                    // change made while handling that event.
                    if (_currentLanding.IsPerfect() && _isNoHandPerfectJump && _perfectManager.IsMaxPerfect())
                    {
                        GameEvents.DispatchEvent(new SpecialEvent(SpecialEvent.NO_HANDS_PERFECT));
                    }
                }
            }

            if (!_isJumping)
            {
                // Starts a jump once y goes above 10 while none is tracked. It sets the same flags
                // and sends the same event as the trigger path.
                if (transform.position.y > 10)
                {
                    _isJumping = true;
                    _isNoHandPerfectJump = !_perfectManager.IsMaxPerfect();
                    GameEvents.DispatchEvent(new JumpEvent(JumpEvent.STARTED));
                    Debug.Log("FIXED JUMPING STATE");
                }
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (!_isGameStarted)
            {
                return;
            }

            // Only the first collision of a jump becomes a landing, whatever the collider's tag.
            if (!_isJumping)
            {
                return;
            }

            _isJumping = false;
            _currentLanding = new Landing(collision, _previousVelocity);
            StartValidatingSmoothLanding();
            GameEvents.DispatchEvent(new LandingEvent(_currentLanding));
        }

        /// <summary>
        /// A landing starts out smooth and is validated at the first physics step where x reaches
        /// the target. A landing at x 100 with a distance of 5 validates at x 105 or beyond.
        /// </summary>
        private void StartValidatingSmoothLanding()
        {
            _isValidatingLanding = true;
            _landingValidatedAt = transform.position.x + _smoothLandingValidationDistance;
            _isSmoothLanding = true;
        }
    }
}
