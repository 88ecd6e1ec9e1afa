/*
 * Rotates this object about z each frame in one of three inspector-chosen ways. It can point along
 * the player's direction of travel plus its own starting angle, copy the player's rotation, or add
 * the player's change in z angle since the last frame, scaled by a factor.
 */
using UnityEngine;

namespace Gameplay.Player
{
    public class RotationController : MonoBehaviour
    {
        public enum Type
        {
            WithVelocity,
            WithPhysics,
            WithFactor,
        }

        [SerializeField] private Type _type;

        [SerializeField] private Rigidbody2D _playerBody;
        [SerializeField] private Transform _playerTransform;
        
        private Quaternion _startRotation;
        private Quaternion _previousRotation;

        /// <summary>
        /// Scale applied to the player's turning in WithFactor mode. 1 matches it, 0.5 halves it
        /// and a negative value reverses it.
        /// </summary>
        [SerializeField] private float _factor = 1.0f;
        
        private void Awake()
        {
            _startRotation = transform.rotation;

            if (_type == Type.WithFactor)
            {
                // Baseline so the first delta is measured from the player's rotation at Awake.
                _previousRotation = _playerTransform.rotation;
            }
        }

        private void Update()
        {
            if (_type == Type.WithVelocity)
            {
                // Moving left, the velocity is negated so the angle stays within -90 to 90 degrees
                // and the object does not flip. Velocity (-1, 1) gives -45 rather than 135.
                float angle = _playerBody.velocity.x >= 0 ? Mathf.Atan2(_playerBody.velocity.y, _playerBody.velocity.x) : Mathf.Atan2(-_playerBody.velocity.y, -_playerBody.velocity.x);
                transform.rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg + _startRotation.eulerAngles.z);
            }
            else if (_type == Type.WithPhysics)
            {
                transform.rotation = _playerTransform.rotation;
            }
            else if (_type == Type.WithFactor)
            {
                // eulerAngles.z runs from 0 to 360, so a raw difference jumps when the angle
                // wraps, and the smallest of three candidates is kept. Going from 350 to 10 gives
                // -340, -700 and 20, so 20 is used. Ties fall to deltaC.
                float deltaA = _playerTransform.rotation.eulerAngles.z - _previousRotation.eulerAngles.z;
                float deltaB = _playerTransform.rotation.eulerAngles.z - (_previousRotation.eulerAngles.z + 360);
                float deltaC = _playerTransform.rotation.eulerAngles.z - (_previousRotation.eulerAngles.z - 360);

                float delta;

                if (Mathf.Abs(deltaA) < Mathf.Abs(deltaB) && Mathf.Abs(deltaA) < Mathf.Abs(deltaC))
                {
                    delta = deltaA;
                }
                else if (Mathf.Abs(deltaB) < Mathf.Abs(deltaA) && Mathf.Abs(deltaB) < Mathf.Abs(deltaC))
                {
                    delta = deltaB;
                }
                else
                {
                    delta = deltaC;
                }
                
                transform.rotation = Quaternion.Euler(0f, 0f, transform.rotation.eulerAngles.z + delta * _factor);
                // Stored after applying, so the next frame measures only the new change.
                _previousRotation = _playerTransform.rotation;
            }
        }
    }
}
