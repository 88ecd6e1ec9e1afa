/*
 * For each damage event while enabled, spawns a copy of the damage particle prefab at the skin's
 * position and plays it. The burst size is scaled by the event's strength.
 */
using Events;
using UnityEngine;
using Event = Events.Event;

namespace Gameplay.Player
{
    public class PlayerSkinRenderer : SkinRenderer
    {
        [SerializeField] private ParticleSystem _damageParticles;

        private void OnEnable()
        {
            // Subscribed only while enabled, so a disabled skin shows no damage.
            GameEvents.AddListener(TakeDamageEvent.TYPE, ShowDamage);
        }
        
        private void OnDisable()
        {
            GameEvents.RemoveListener(TakeDamageEvent.TYPE, ShowDamage);
        }

        private void ShowDamage(Event e)
        {
            if (_damageParticles == null)
            {
                return;
            }
            
            ParticleSystem particles = Instantiate(_damageParticles, transform.position, Quaternion.identity);
            ParticleSystem.MainModule mainModule = particles.main;
            // Strength scales the prefab's particle cap. A cap of 40 with strength 0.5 gives 20,
            // and a strength above 1 raises the cap past the prefab value.
            mainModule.maxParticles = Mathf.RoundToInt(mainModule.maxParticles * ((TakeDamageEvent) e).Strength);
            particles.Play();
        }
    }
}
