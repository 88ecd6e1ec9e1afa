/*
 * Scales the object uniformly between a minimum and maximum size according to its height, held at
 * either end.
 */
using UnityEngine;

namespace Gameplay.Player
{
    public class ScaleWithY : MonoBehaviour
    {
        [SerializeField] private float _minSize;
        [SerializeField] private float _maxSize;

        [SerializeField] private float _minSizeY;
        [SerializeField] private float _maxSizeY;
        
        private void Update()
        {
            // Linear between the two heights. With heights 0 and 10 and sizes 1 and 3, y 5 gives
            // 2, and y 20 gives 3.
            float size = _minSize + Mathf.Clamp((transform.position.y - _minSizeY) / (_maxSizeY - _minSizeY), 0f, 1f) * (_maxSize - _minSize);
            transform.localScale = new Vector3(size, size, size);
        }
    }
}
