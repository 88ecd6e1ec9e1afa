// Stand-in for the post-processing stack's profile asset, its bloom model and GraphicsUtils.Destroy;
// applying bloom to the picture is the renderer's part.
namespace UnityEngine.PostProcessing
{
    public class BloomModel
    {
        public struct BloomSettings
        {
            public float intensity;
        }

        public struct Settings
        {
            public BloomSettings bloom;
        }

        public Settings settings;
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public BloomModel bloom = new BloomModel();
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
