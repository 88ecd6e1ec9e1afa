/*
 * Drives the player's rigidbody. The body is held still until the first touch outside the GUI,
 * which starts either a normal game or the current challenge. After that, while a finger is down,
 * each frame pushes along +x when grounded and pulls down when airborne. Landings become damage
 * events scaled against the death threshold, and a lethal landing or entering a hole kills the
 * player. Death stops the body and fails the challenge unless the finish line was already reached.
 * A revive suspends physics for the animation time and restores the player as grounded, and an
 * open skin menu freezes the body and input.
 */
using System.Collections;
using Challenges;
using DG.Tweening;
using Events;
using Lean.Touch;
using Misc;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Player
{
    public class PlayerController : MonoBehaviour
    {
        private float _thrustPower;
        private float _attractPower;
        /// <summary>
        /// Passed to Landing.IsLethal and used as the divisor of the damage strength, so a landing
        /// at exactly this magnitude sends a strength of 1.
        /// </summary>
        private float _deathMinMagnitude;

        private Rigidbody2D _body;

        private bool _isGameStarted;
        private bool _isInSkinMenu;
        /// <summary>
        /// Set by collisions with anything not tagged Blocker. Update uses it to choose between
        /// thrust and the downward pull.
        /// </summary>
        private bool _isOnTheGround;
        private bool _isAlive;
        /// <summary>
        /// Once set, a later death sends no challenge failure.
        /// </summary>
        private bool _finishLineReached;

        private void Awake()
        {
            _thrustPower = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.PlayerThrustPower);
            _attractPower = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.PlayerAttractPower);
            _deathMinMagnitude = Settings.GameSettings.GetFloat(Settings.GameSettings.Id.PlayerDeathMinMagnitude);

            _body = GetComponent<Rigidbody2D>();

            _isGameStarted = false;
            _isInSkinMenu = false;
            _isOnTheGround = false;
            _isAlive = true;

            GameEvents.AddListener(LandingEvent.TYPE, OnLanding);
            GameEvents.AddListener(ReviveEvent.TYPE, OnRevive);

            GameEvents.AddListener(ChallengeEvent.FinishLineReached, OnFinishLineReached);
            GameEvents.AddListener(ChallengeEvent.Failed, OnChallengeFailed);

            GameEvents.AddListener(MenuEvent.OPEN, OnSkinMenuOpen);
            GameEvents.AddListener(MenuEvent.CLOSE, OnSkinMenuClose);
        }

        private void Update()
        {
            // Before the first touch and while the skin menu is open, velocity is zeroed every
            // frame, cancelling whatever the physics step added.
            if (!_isGameStarted || _isInSkinMenu)
            {
                _body.velocity = Vector2.zero;
            }
            
            if (_isInSkinMenu)
            {
                return;
            }

            // Returning here means force is applied only while a finger is on the screen.
            if (LeanTouch.Fingers.Count == 0)
            {
                return;
            }

            // Only the starting touch is filtered by the GUI check. Once play has started, touches
            // over the GUI still apply force.
            if (!_isGameStarted && LeanTouch.Fingers[0].IsOverGui)
            {
                return;
            }
            
            // Start on first touch.
            if (!_isGameStarted)
            {
                // The flag is set before dispatching, so the start or challenge-start event is
                // sent once.
                _isGameStarted = true;

                if (ChallengesManager.IsInChallenge())
                {
                    GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Started, ChallengesManager.CurrentChallengeId));
                }
                else
                {
                    GameEvents.DispatchEvent(new GameStartedEvent());
                }
            }

            if (!_isAlive)
            {
                return;
            }

            // Scales force up for frames longer than the target frame time, and never below 1. At
            // a 60 fps target, a 1/30 s frame gives 2 and a 1/120 s frame gives 1. When
            // targetFrameRate is left at Unity's default of -1, the ratio is negative and the
            // factor is 1.
            float deltaOfNeutralFrame = Mathf.Max(1.0f, Time.deltaTime / (1.0f / Application.targetFrameRate));
            
            // Control jump power.
            if (_isOnTheGround)
            {
                _body.AddForce(new Vector2(_thrustPower * deltaOfNeutralFrame, 0.0f));
            }
            else
            {
                _body.AddForce(new Vector2(0, -_attractPower * deltaOfNeutralFrame));
            }
        }

        private void OnLanding(Event e)
        {
            // Before start or after death, landings cause no damage and no second death.
            if (!_isGameStarted)
            {
                return;
            }
            
            if (!_isAlive)
            {
                return;
            }

            Landing landing = ((LandingEvent) e).Landing;
            
            // Strength is magnitude over threshold. A magnitude of 6 with a threshold of 12 sends
            // 0.5.
            GameEvents.DispatchEvent(new TakeDamageEvent(landing.GetMagnitude() / _deathMinMagnitude));

            if (landing.IsLethal(_deathMinMagnitude))
            {
                Die();
            }
        }

        /// <summary>
        /// Marks the player dead first, so Update stops applying force and hole triggers cannot
        /// call this again. It then stops all motion, announces the death and fails the challenge
        /// only if the finish line was not reached.
        /// </summary>
        private void Die()
        {
            _isAlive = false;

            _body.velocity = Vector2.zero;
            _body.angularVelocity = 0f;

            GameEvents.DispatchEvent(new DeathEvent());

            if (ChallengesManager.IsInChallenge() && !_finishLineReached)
            {
                GameEvents.DispatchEvent(new ChallengeEvent(ChallengeEvent.Failed, ChallengesManager.CurrentChallengeId));
            }

            VibrationUtils.Vibrate();
        }

        private void OnRevive(Event e)
        {
            StartCoroutine(RevivePlayerCoroutine(((ReviveEvent) e).ReviveAnimationDuration));
        }

        /// <summary>
        /// Physics is switched off for the delay so the body neither moves nor collides during the
        /// revive animation. Afterwards the player counts as grounded, so the next touch gives
        /// thrust rather than the downward pull.
        /// </summary>
        IEnumerator RevivePlayerCoroutine(float reviveDelay)
        {
            _body.velocity = Vector2.zero;
            _body.angularVelocity = 0f;

            _body.simulated = false;

            yield return new WaitForSeconds(reviveDelay);
            
            _body.simulated = true;

            _isOnTheGround = true;
            _isAlive = true;
        }

        /// <summary>
        /// Stops control without zeroing motion or sending a death event.
        /// </summary>
        private void OnChallengeFailed(Event obj)
        {
            _isAlive = false;
            VibrationUtils.Vibrate();
        }

        private void OnFinishLineReached(Event obj)
        {
            _finishLineReached = true;
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            // Any contact other than a Blocker counts as ground, both when entering and when
            // leaving.
            if (!other.gameObject.CompareTag("Blocker"))
            {
                _isOnTheGround = true;
            }
        }
        
        private void OnCollisionExit2D(Collision2D other)
        {
            if (!other.gameObject.CompareTag("Blocker"))
            {
                _isOnTheGround = false;
            }
        }
        
        private void OnTriggerEnter2D(Collider2D other)
        {
            // A ball already dead from a landing or a failed challenge does not die again.
            if (other.gameObject.CompareTag("Hole") && _isAlive)
            {
                Die();
            }
        }

        private void OnSkinMenuClose(Event obj)
        {
            _isInSkinMenu = false;
        }

        private void OnSkinMenuOpen(Event obj)
        {
            _isInSkinMenu = true;
        }
        
        private void OnDestroy()
        {
            GameEvents.RemoveListener(LandingEvent.TYPE, OnLanding);
            GameEvents.RemoveListener(ReviveEvent.TYPE, OnRevive);
            
            GameEvents.RemoveListener(ChallengeEvent.FinishLineReached, OnFinishLineReached);
            GameEvents.RemoveListener(ChallengeEvent.Failed, OnChallengeFailed);
            
            GameEvents.RemoveListener(MenuEvent.OPEN, OnSkinMenuOpen);
            GameEvents.RemoveListener(MenuEvent.CLOSE, OnSkinMenuClose);
        }
    }
}
