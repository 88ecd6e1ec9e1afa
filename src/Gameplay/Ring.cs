/*
 * Reports a ring as passed or missed. Any non-trigger collider entering the ring counts as passed
 * and plays a particle effect parented to the ring. The player getting more than 8 units past the
 * ring along x counts as missed. Enabling clears both flags, so a re-enabled ring reports again.
 */
using Challenges;
using DG.Tweening;
using Events;
using Gameplay.Player;
using UnityEngine;

namespace Gameplay
{
    public class Ring : MonoBehaviour
    {
        [SerializeField] private ParticleSystem _ringPassedParticlesPrefab;
        
        private Transform _playerTransform;
        
        private bool _ringPassed;
        private bool _ringMissed;
        
        private void OnEnable()
        {
            _ringPassed = false;
            _ringMissed = false;
        }

        private void Update()
        {
            if (_ringMissed || _ringPassed)
            {
                return;
            }

            // The player is looked up and cached on first need, and frames with no player do
            // nothing.
            if (_playerTransform == null)
            {
                PlayerController playerController = FindObjectOfType<PlayerController>();

                if (playerController == null)
                {
                    return;
                }

                _playerTransform = playerController.transform;
            }

            // Not missed yet while the player is less than 8 units past the ring's x.
            if (_playerTransform.position.x < transform.position.x + 8f)
            {
                return;
            }
            
            GameEvents.DispatchEvent(new RingEvent(RingEvent.Missed));
            _ringMissed = true;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Ignores other triggers, such as the player's ground sensor, so only a solid collider
            // counts, and only once.
            if (other.isTrigger || _ringPassed)
            {
                return;
            }
            
            _ringPassed = true;

            GameEvents.DispatchEvent(new RingEvent(RingEvent.Passed));
            
            // Parenting the particles to the ring makes the effect follow it.
            Instantiate(_ringPassedParticlesPrefab, transform).Play();
        }
    }
}
