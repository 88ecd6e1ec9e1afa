// Stand-in for Lean Pool: spawning reuses a despawned copy of the prefab or makes a new one, and
// sends it OnSpawn; despawning puts the copy away inactive.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanPool : MonoBehaviour
    {
        public GameObject Prefab;

        private readonly List<GameObject> _despawned = new List<GameObject>();

        public GameObject FastSpawn(Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone;
            if (_despawned.Count > 0)
            {
                clone = _despawned[_despawned.Count - 1];
                _despawned.RemoveAt(_despawned.Count - 1);
                clone.transform.SetParent(parent, false);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                clone.SetActive(true);
            }
            else
            {
                clone = Instantiate(Prefab, position, rotation, parent);
            }
            clone.SendMessage("OnSpawn");
            return clone;
        }

        public void FastDespawn(GameObject clone)
        {
            clone.SetActive(false);
            _despawned.Add(clone);
        }
    }
}
