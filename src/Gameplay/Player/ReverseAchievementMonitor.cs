/*
 * Watches for a run of backward motion past x 40 and counts how many times the vertical velocity
 * turns downward during that run. Once a second descent has begun and the body is no longer
 * descending, it sends the backward-dune special event, on every frame that still meets those
 * conditions. Moving forward or dropping below x 40 ends the run, and the next backward motion
 * starts a fresh count. Death pauses all tracking until a revive event.
 */
using Events;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Player
{
    public class ReverseAchievementMonitor : MonoBehaviour
    {
        private Rigidbody2D _body;

        private bool _isMovingBackwards;
        private bool _isGoingDown;
        /// <summary>
        /// Descents begun in the current backward run.
        /// </summary>
        private int _downSlopesCount;
        private bool _isDead;

        private void Awake()
        {
            _body = GetComponent<Rigidbody2D>();
            _isDead = false;
            
            GameEvents.AddListener(DeathEvent.TYPE, OnDeath);
            GameEvents.AddListener(ReviveEvent.TYPE, OnRevive);
        }

        private void OnDeath(Event obj)
        {
            _isDead = true;
        }
        
        private void OnRevive(Event obj)
        {
            _isDead = false;
        }

        private void Update()
        {
            if (_isDead)
            {
                return;
            }
            
            // Left of x 40 backward motion is not tracked, and any run in progress is dropped.
            if (_body.position.x < 40)
            {
                _isMovingBackwards = false;
                return;
            }
            
            if (!_isMovingBackwards)
            {
                if (_body.velocity.x < 0)
                {
                    _isMovingBackwards = true;
                    _isGoingDown = false;
                    _downSlopesCount = 0;
                }
            }

            if (!_isMovingBackwards)
            {
                return;
            }

            // Any non-negative x velocity ends the run.
            if (_body.velocity.x >= 0)
            {
                _isMovingBackwards = false;
                return;
            }
            
            // Sequence that leads to the event: descend (count 1), rise, descend (count 2), rise.
            if (!_isGoingDown)
            {
                if (_body.velocity.y < 0)
                {
                    _isGoingDown = true;
                    _downSlopesCount++;
                }
            }

            if (_isGoingDown)
            {
                if (_body.velocity.y >= 0)
                {
                    _isGoingDown = false;
                }
            }
            
            if (!_isGoingDown && _downSlopesCount > 1)
            {
                GameEvents.DispatchEvent(new SpecialEvent(SpecialEvent.BACKWARD_DUNE_PASSED));
            }
        }
        
        private void OnDestroy()
        {
            GameEvents.RemoveListener(DeathEvent.TYPE, OnDeath);
            GameEvents.RemoveListener(ReviveEvent.TYPE, OnRevive);
        }
    }
}
