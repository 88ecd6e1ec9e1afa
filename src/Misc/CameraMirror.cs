/*
 * Flips a camera's image on X, Y or both, as set by two game settings read once in Awake. A
 * negative projection scale mirrors the image, and because that reverses triangle winding, culling
 * is inverted only while this camera renders.
 */
using UnityEngine;
using Gameplay.Settings;

namespace Misc
{
    [RequireComponent (typeof(Camera))]
    [ExecuteInEditMode]
    public class CameraMirror : MonoBehaviour
    {
        Camera _camera;
        bool _flipHorizontal;
        bool _flipVertical;

        // Use this for initialization
        void Awake () {
            _camera = GetComponent<Camera>();
            _flipHorizontal = GameSettings.GetBool(GameSettings.Id.CameraMirrorX);
            _flipVertical = GameSettings.GetBool(GameSettings.Id.CameraMirrorY);
        }
        
        void OnPreCull()
        {
            // Resetting first keeps the flip from compounding onto last frame's already flipped
            // matrix.
            _camera.ResetWorldToCameraMatrix();
            _camera.ResetProjectionMatrix();
            Vector3 scale = new Vector3(_flipHorizontal ? -1 : 1, _flipVertical ? -1 : 1, 1);
            _camera.projectionMatrix = _camera.projectionMatrix * Matrix4x4.Scale(scale);
        }
        
        void OnPreRender()
        {
            GL.invertCulling = _flipHorizontal || _flipVertical;
        }
        
        void OnPostRender()
        {
            GL.invertCulling = false;
        }
    }
}
