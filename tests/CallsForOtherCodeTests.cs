/*
 * Tests small helper components and utilities one at a time on the bare engine: hex colour
 * parsing, a per-shader material cache, a wheel spun by the arrow keys, a particle burst that
 * removes itself, trail sorting order and a world canvas sized to the camera view. Each fact
 * resets the engine, builds its objects by hand, advances whole frames with Engine.Frame and then
 * reads the results. Private fields are filled through reflection before the frame or activation
 * that runs the component.
 */
using System;
using System.Reflection;
using Misc;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds what it needs on the bare engine.
    /// </summary>
    public class CallsForOtherCodeTests
    {
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        /// <summary>
        /// GetType().GetField with NonPublic and Instance finds only fields declared on the
        /// component's own class, not private ones of a base class. A wrong name gives null, and
        /// SetValue then throws NullReferenceException.
        /// </summary>
        private static void Set(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
        }

        /// <summary>
        /// Worked case: FF is 255/255 = 1 red, 80 is 128/255 ≈ 0.502 green, 00 is 0 blue. The
        /// fourth byte 40 is 64/255 ≈ 0.251 alpha, and without it alpha is 1.
        /// </summary>
        [Theory]
        [InlineData("FF8000", 1f)]
        [InlineData("#FF8000", 1f)]
        [InlineData("0xFF8000", 1f)]
        [InlineData("#FF800040", 0.251f)]
        public void ColorFromHexReadsRedGreenBlueAndAnAlpha(string hex, float alpha)
        {
            Assert.Equal(new Color(1, 0.502f, 0, alpha).ToString(), ColorUtils.ColorFromHex(hex).ToString());
            // One more digit leaves 7 or 9 hex digits, neither a plain colour nor one with alpha.
            // xUnit's Throws needs exactly System.Exception, not a subclass.
            Assert.Throws<Exception>(() => ColorUtils.ColorFromHex(hex + "0"));
        }

        [Fact]
        public void MaterialFactoryKeepsOneMaterialPerShaderUntilDisposed()
        {
            Engine.Reset();
            // Only the Bloom shader is created, so the Missing name below has no shader behind it.
            new Shader("Hidden/Post FX/Bloom");
            MaterialFactory factory = new MaterialFactory();
            Material bloom = factory.Get("Hidden/Post FX/Bloom");
            Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
            // The material's name is made from the shader path: "Hidden/Post FX/Bloom" becomes
            // "PostFX - Bloom".
            Assert.Equal("PostFX - Bloom", bloom.name);
            Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));

            factory.Dispose();
            // The disposed material is checked only after a frame has passed, and it then compares
            // equal to null.
            Engine.Frame();
            Assert.True(bloom == null);
            Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));
        }

        [Fact]
        public void AnArrowKeySpinsTheWheelAndItsClampedSpinGoesToItsMaterial()
        {
            Engine.Reset();
            GameObject wheel = new GameObject("Wheel");
            Rigidbody body = wheel.AddComponent<Rigidbody>();
            ExampleWheelController controller = wheel.AddComponent<ExampleWheelController>();
            controller.acceleration = 60;
            controller.motionVectorRenderer = new GameObject("MotionVectors").AddComponent<MeshRenderer>();
            Material material = controller.motionVectorRenderer.material = new Material(new Shader("Example/MotionVectors"));
            // The controller's clamped spin is read back from the material through this same
            // property id.
            int motionAmount = Shader.PropertyToID("_MotionAmount");

            Input.Keys.Add(KeyCode.UpArrow);
            // After 12 frames the value (0.132) is still under the 0.25 cap. Sixty more frames
            // reach the cap.
            Frames(12);
            Assert.Equal(0.132f, material.GetFloat(motionAmount), 3);
            Frames(60);
            Assert.Equal(0.25f, material.GetFloat(motionAmount));

            // Up must be released first, or both arrow keys would be held at once.
            Input.Keys.Clear();
            Input.Keys.Add(KeyCode.DownArrow);
            Frames(180);
            // After 180 frames of Down, the body is expected to spin at 100 about x, and the
            // material holds the negative cap.
            Assert.Equal(100, body.angularVelocity.x, 2);
            Assert.Equal(-0.25f, material.GetFloat(motionAmount));
        }

        [Fact]
        public void AOneShotParticleSystemGoesOnceItsParticlesAreGone()
        {
            Engine.Reset();
            GameObject burst = new GameObject("Burst");
            burst.AddComponent<ParticleSystem>().Play();
            burst.AddComponent<OneShotParticleSystem>();
            // The burst must outlive 50 frames and be gone within 20 more. Its GameObject then
            // compares equal to null.
            Frames(50);
            Assert.True(burst != null);
            Frames(20);
            Assert.True(burst == null);
        }

        [Fact]
        public void TrailSortingOrderSortsTheTrailsOnItsObject()
        {
            Engine.Reset();
            GameObject visual = new GameObject("Visual");
            // Built inactive, so _sortingOrder is set before activation runs TrailSortingOrder.
            // Activating then passes the 7 to the trail.
            visual.SetActive(false);
            TrailRenderer trail = visual.AddComponent<TrailRenderer>();
            Set(visual.AddComponent<TrailSortingOrder>(), "_sortingOrder", 7);
            visual.SetActive(true);
            Assert.Equal(7, trail.sortingOrder);
        }

        [Fact]
        public void FullScreenWorldCanvasFillsTheMainCameraViewWithItsOffset()
        {
            Engine.Reset();
            GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
            // The camera sits at z -10, but the canvas is expected at z 0, so only x and y follow
            // the camera.
            camera.transform.localPosition = new Vector3(3, 4, -10);
            camera.AddComponent<Camera>().orthographicSize = 5;
            RectTransform canvas = new GameObject("Canvas", typeof(RectTransform)).GetComponent<RectTransform>();
            canvas.localScale = new Vector3(0.01f, 0.01f, 1);
            // 0.1 of the view width shifts the canvas right of the camera's x of 3.
            Set(canvas.gameObject.AddComponent<FullScreenWorldCanvas>(), "_offsetXPercent", 0.1f);
            Engine.Frame();

            // The 16:9 view is 10 high and 17.78 wide; a tenth of it is 1.78.
            Assert.Equal(new Vector3(4.78f, 4, 0).ToString(), canvas.position.ToString());
            // The size is the view divided by the canvas scale of 0.01: 17.78 / 0.01 = 1777.78
            // wide and 10 / 0.01 = 1000 high.
            Assert.Equal(new Vector2(1777.78f, 1000).ToString(), canvas.sizeDelta.ToString());
        }
    }
}
