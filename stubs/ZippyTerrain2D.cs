// Stand-in for the ZippyTerrain2D plug-in: a terrain piece with its width and the mesh renderer it
// caches; building and drawing the ground mesh is the renderer's part.
using UnityEngine;

public class ZippyTerrain2D : MonoBehaviour
{
    public float width;
    public MeshRenderer cacheMeshRenderer;

    public void CreateGround()
    {
        if (cacheMeshRenderer == null)
        {
            cacheMeshRenderer = GetComponent<MeshRenderer>() ?? gameObject.AddComponent<MeshRenderer>();
        }
    }
}
