// Stand-in for UnityEngine's rendering side, which is not rebuilt: cameras (orthographic view,
// projection matrix), renderers with their materials and colours, sprites as blank placeholders
// with a size, particle systems that live a second after Play, and animators that draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        [NonSerialized] private Matrix4x4? _projection;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        private float Aspect { get { return Screen.width / (float)Screen.height; } }

        public Matrix4x4 projectionMatrix
        {
            get { return _projection ?? Orthographic(); }
            set { _projection = value; }
        }

        public void ResetProjectionMatrix() { _projection = null; }

        /// <summary>
        /// The view follows the transform; there is no custom view matrix to drop.
        /// </summary>
        public void ResetWorldToCameraMatrix() {}

        private Matrix4x4 Orthographic()
        {
            const float near = 0.3f, far = 1000f;
            return new Matrix4x4
            {
                m00 = 1 / (orthographicSize * Aspect),
                m11 = 1 / orthographicSize,
                m22 = -2 / (far - near),
                m23 = -(far + near) / (far - near),
                m33 = 1
            };
        }

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (viewport.x - 0.5f) * 2 * orthographicSize * Aspect, p.y + (viewport.y - 0.5f) * 2 * orthographicSize, viewport.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> _propertyIds = new Dictionary<string, int>();
        private static readonly List<Shader> _included = new List<Shader>();

        /// <summary>
        /// For the host: a shader that is part of the build, so Find can return it.
        /// </summary>
        public Shader(string name)
        {
            this.name = name;
            _included.Add(this);
        }

        public static Shader Find(string name) { return _included.FirstOrDefault(s => s && s.name == name); }

        public static int PropertyToID(string name)
        {
            if (!_propertyIds.TryGetValue(name, out int id)) _propertyIds[name] = id = _propertyIds.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public Shader shader { get; private set; }

        public void SetFloat(int nameId, float value) { _floats[nameId] = value; }
        public float GetFloat(int nameId) { return _floats.TryGetValue(nameId, out float value) ? value : 0; }
    }

    /// <summary>
    /// Blank placeholder art: only its size in world units.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(float width, float height)
        {
            Size = new Vector2(width, height);
        }

        internal Vector2 Size { get; private set; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer {}

    public class TrailRenderer : Renderer
    {
        public Color startColor = new Color(1, 1, 1, 1);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.Size;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, 0));
            }
        }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem System;

            public int maxParticles
            {
                get { return System._maxParticles; }
                set { System._maxParticles = value; }
            }
        }

        [SerializeField] private int _maxParticles = 1000;
        [NonSerialized] private float _aliveUntil = -1;

        public MainModule main { get { return new MainModule { System = this }; } }

        /// <summary>
        /// Its particles live one second; drawing them is the renderer's part.
        /// </summary>
        public void Play() { _aliveUntil = Time.time + 1f; }

        public bool IsAlive() { return Time.time < _aliveUntil; }
    }

    /// <summary>
    /// Animations are drawing, which is not rebuilt: triggers are taken and play nothing.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) {}
    }
}
