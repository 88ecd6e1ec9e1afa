/*
 * A ground segment built from a ZippyTerrain2D mesh. The mesh is rebuilt on Start, whenever
 * OnSpawn is called, and after each ground skin change that swaps its material. GetLeft and
 * GetRight give the segment's horizontal extent, taking the transform's x as the left edge and
 * adding the mesh width.
 */
using Events;
using Skins;
using UnityEngine;

namespace Gameplay
{
    public class Terrain : MonoBehaviour
    {
        public TerrainId Id;

        private ZippyTerrain2D _zippyTerrain;

        private void Awake()
        {
            _zippyTerrain = GetComponent<ZippyTerrain2D>();
        }

        private void Start()
        {
            Init();
            // Start builds the mesh once in Init and again in UpdateSkin, this time with the
            // selected ground material.
            UpdateSkin(SkinsManager.Instance.CurrentGroundSkin.Id);
            Events.GameEvents.AddListener(SkinEvent.SELECTED, OnSkinSelected);
        }

        private void OnSpawn()
        {
            Init();
        }

        private void OnSkinSelected(Events.Event e)
        {
            SkinEvent skinEvent = e as SkinEvent;
            if (skinEvent.SkinType == SkinType.Ground)
                UpdateSkin(skinEvent.SkinId);
        }

        private void UpdateSkin(SkinId selectedSkinId)
        {
            // The mesh is rebuilt right after the material swap.
            _zippyTerrain.cacheMeshRenderer.material = Terrains.Instance.GetMaterialForSkin(selectedSkinId);
            _zippyTerrain.CreateGround();
        }

        private void Init()
        {
            _zippyTerrain.CreateGround();
        }

        public float GetLeft()
        {
            return transform.position.x;
        }
        
        public float GetRight()
        {
            return transform.position.x + _zippyTerrain.width;
        }

        private void OnDestroy()
        {
            Events.GameEvents.RemoveListener(SkinEvent.SELECTED, OnSkinSelected);
        }
    }
}
