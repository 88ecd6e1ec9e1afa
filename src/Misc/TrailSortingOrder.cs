/*
 * At Awake, applies one serialized sorting order to every TrailRenderer on this GameObject,
 * setting where trails draw among sprites.
 */
using UnityEngine;

namespace Misc
{
    public class TrailSortingOrder : MonoBehaviour
    {
        [SerializeField]
        private int _sortingOrder = 0;
        
        private void Awake()
        {
            TrailRenderer[] renderers = GetComponents<TrailRenderer>();
            
            foreach(TrailRenderer renderer in renderers)
            {
                renderer.sortingOrder = _sortingOrder;
            }
        }
    }
}
