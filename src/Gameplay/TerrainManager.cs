/*
 * Streams ground segments past the camera, keeping an ordered, left-to-right list of spawned
 * terrains placed end to end at a fixed y. Start lays out either the first segment or every
 * terrain of the current challenge in order. Each Update recomputes the camera's horizontal bounds
 * and returns to the pool any segments that have fully passed the left edge plus a margin. It then
 * appends random segments until the last one starts past the right edge.
 */
using System.Collections.Generic;
using Challenges;
using UnityEngine;

namespace Gameplay
{
    public class TerrainManager : MonoBehaviour
    {
        [SerializeField] private TerrainId _startingTerrainId;
        [SerializeField] private float _startingTerrainOffsetX;
        [SerializeField] private TerrainId[] _terrainsIds;
        [SerializeField] private float _offsetY;
        [SerializeField] private float _destroyMargin;
        
        private Camera _camera;
        private float _screenRatio;
        private float _cameraLeft;
        private float _cameraRight;
        
        private List<Terrain> _terrains;

        private void Awake()
        {
            _camera = Camera.main;
            // The aspect is captured once in Awake. The bounds combine it with the camera's
            // current orthographicSize, so zooming the camera changes them.
            _screenRatio = Screen.width * 1f / (Screen.height * 1f);

            _terrains = new List<Terrain>();
        }

        private void Start()
        {
            AddStartingTerrain();
        }

        private void AddStartingTerrain()
        {
            UpdateCameraBounds();
            
            if (ChallengesManager.IsInChallenge())
            {
                Debug.Log("Challenge started, adding challenge terrains ...");

                var challengeTerrains = ChallengesManager.Instance.GetChallenge(ChallengesManager.CurrentChallengeId).GetTerrains();
                // The first challenge terrain starts at the offset from the camera's left edge,
                // and each later one starts at the previous one's right edge.
                var posX = _cameraLeft + _startingTerrainOffsetX;
                for (int i = 0; i < challengeTerrains.Count; i++)
                {
                    if (_terrains.Count > 0)
                    {
                        posX = _terrains[_terrains.Count - 1].GetRight();
                    }
                    
                    _terrains.Add(Terrains.Instance.SpawnTerrain(
                        challengeTerrains[i],
                        new Vector2(posX, _offsetY),
                        transform
                    ));
                }
            }
            else
            {
                _terrains.Add(Terrains.Instance.SpawnTerrain(
                    _startingTerrainId,
                    new Vector2(_cameraLeft + _startingTerrainOffsetX, _offsetY),
                    transform
                ));
            }
        }

        private void Update()
        {
            UpdateCameraBounds();
            PoolUselessTerrains();
            AddNextTerrainIfNeeded();
        }

        private void UpdateCameraBounds()
        {
            // The half-width is orthographicSize times the aspect. Example: camera x 10, size 5
            // and aspect 16:9 give a left edge of 1.11 and a right edge of 18.89.
            _cameraLeft = _camera.transform.position.x - _camera.orthographicSize * _screenRatio;
            _cameraRight = _cameraLeft + _camera.orthographicSize * _screenRatio * 2f;
        }

        private void PoolUselessTerrains()
        {
            // Only the front of the list is checked, since terrains are ordered left to right; the
            // loop stops at the first terrain still in range.
            while (_terrains.Count > 0)
            {
                Terrain terrain = _terrains[0];
                
                if (terrain.GetRight() < _cameraLeft - _destroyMargin)
                {
                    Terrains.Instance.DespawnTerrain(terrain);
                    _terrains.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
        }

        private void AddNextTerrainIfNeeded()
        {
            // Needs at least one terrain in the list.
            Terrain terrain = _terrains[_terrains.Count - 1];
            
            if (terrain.GetLeft() < _cameraRight)
            {
                AddTerrainAt(terrain.GetRight());
                
                // Repeats until the newest terrain starts at or beyond the right edge, so a wide
                // view can gain several segments in one frame.
                AddNextTerrainIfNeeded();
            }
        }

        private void AddTerrainAt(float posX)
        {
            // Random.Range with int arguments excludes the upper bound, so every index of
            // _terrainsIds can be picked and none falls outside it.
            Terrain terrain = Terrains.Instance.SpawnTerrain(
                _terrainsIds[Random.Range(0, _terrainsIds.Length)],
                new Vector2(posX, _offsetY),
                transform
            );
            _terrains.Add(terrain);
        }
    }
}
