/*
 * Destroys its GameObject once the attached particle system has no live particles left.
 */
using UnityEngine;

namespace Misc
{
    public class OneShotParticleSystem : MonoBehaviour
    {
        private ParticleSystem _particleSystem;
        
        private void Start()
        {
            _particleSystem = GetComponent<ParticleSystem>();
        }

        private void Update()
        {
            // Without a ParticleSystem the check is skipped and the object stays.
            if (_particleSystem && !_particleSystem.IsAlive())
            {
                Destroy(gameObject);
            }
        }
    }
}
