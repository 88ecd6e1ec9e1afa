/*
 * Copies the physics object's position to this transform every frame, leaving its rotation and
 * scale alone.
 */
using DG.Tweening;
using Events;
using Gameplay.Perfect;
using Lean.Touch;
using UnityEngine;

namespace Gameplay.Player
{
    public class PlayerRenderer : MonoBehaviour
    {
        [SerializeField] private Transform _playerPhysics;

        private void Update()
        {
            transform.position = _playerPhysics.position;
        }
    }
}
