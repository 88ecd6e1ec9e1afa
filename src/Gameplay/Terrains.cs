/*
 * Spawns and recycles terrain instances. Awake registers this component as the shared instance and
 * creates one LeanPool per child Terrain template, keyed by its TerrainId. It then deactivates its
 * own GameObject, so the templates stay hidden. SpawnTerrain and DespawnTerrain route calls to the
 * pool for each id, and GetMaterialForSkin maps a ground skin to its material.
 */
using System;
using System.Collections.Generic;
using Lean;
using Skins;
using UnityEngine;

namespace Gameplay
{
    [Serializable]
    public class TerrainMaterial
    {
        public SkinId SkinId;
        public Material Material;
    }
    
    public class Terrains : MonoBehaviour
    {
        [SerializeField] private TerrainMaterial[] _terrainMaterials;

        private Dictionary<TerrainId, LeanPool> _terrainPools;
    
        public static Terrains Instance {
            get;
            private set;
        }
        
        private void Awake()
        {
            Instance = this;
            
            Terrain[] terrains = GetComponentsInChildren<Terrain>();
            _terrainPools = new Dictionary<TerrainId, LeanPool>();
            foreach (var tile in terrains)
            {
                LeanPool pool = gameObject.AddComponent<LeanPool>();
                pool.Prefab = tile.gameObject;

                // Dictionary.Add throws if two child templates share an Id.
                _terrainPools.Add(tile.Id, pool);
            }
            
            gameObject.SetActive(false);
        }

        public Terrain SpawnTerrain(TerrainId id, Vector2 position, Transform parent)
        {
            // An id with no template throws a KeyNotFoundException.
            return _terrainPools[id].FastSpawn(position, Quaternion.identity, parent).GetComponent<Terrain>();
        }

        public void DespawnTerrain(Terrain terrain)
        {
            _terrainPools[terrain.Id].FastDespawn(terrain.gameObject);
        }

        public Material GetMaterialForSkin(SkinId skinId)
        {
            foreach (var terrainMaterial in _terrainMaterials)
            {
                // The first matching entry wins; a skin with no entry reaches the throw below.
                if (terrainMaterial.SkinId == skinId) return terrainMaterial.Material;
            }

            throw new Exception("Undefined material for ground : " + skinId);
        }
    }
}
