// Stand-in for Unity's player loop, which Unity itself runs and the host drives here: scenes built
// by registered builders, script messages found by name, frames of 1/60 s with fixed steps of
// 0.02 s, coroutines, Destroy and scene loads at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A loaded scene; objects belong to it by reference.
    /// </summary>
    internal sealed class LoadedScene {}

    public static class Engine
    {
        public const float FrameDuration = 1f / 60f;
        public const float FixedStepDuration = 0.02f;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Behaviour> _behaviours = new List<Behaviour>();
        private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<LoadedScene> _loaded = new List<LoadedScene>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<KeyValuePair<string, bool>> _toLoad = new List<KeyValuePair<string, bool>>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private static LoadedScene _active;
        private static LoadedScene _building;
        private static int _loading;

        internal static LoadedScene DontDestroyOnLoadScene = new LoadedScene();
        internal static float Now;
        internal static float FixedNow;
        internal static bool InFixedStep;

        internal static int FrameCount { get; private set; }

        internal static int SceneCount { get { return _loaded.Count; } }

        internal static GameObject[] SceneObjects { get { return _objects.Where(go => !go._destroyed).ToArray(); } }

        /// <summary>
        /// What a scene file holds: the builder creates the scene's objects; Awake follows once the
        /// whole scene exists.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            _sceneBuilders[name] = build;
        }

        /// <summary>
        /// Starts the first scene as Unity does, loads requested during its Awake included.
        /// </summary>
        public static void StartScene(string name)
        {
            LoadNow(name, false);
            EndOfFrame();
        }

        /// <summary>
        /// A prefab: kept out of the scene, never awoken or found, only cloned.
        /// </summary>
        public static void MakeAsset(GameObject prefab)
        {
            foreach (GameObject go in Subtree(prefab))
            {
                go._isAsset = true;
                _objects.Remove(go);
                _behaviours.RemoveAll(b => b.gameObject == go);
            }
        }

        public static void Frame()
        {
            FrameCount++;
            // Each call moves game time on by exactly 1/60 s, whatever Application.targetFrameRate
            // is set to, while Unity moves it by the real time since the last frame; so here five
            // fixed steps fall in every six frames (Now 0.0167 runs none, 0.0333 runs one up to
            // 0.02).
            Now += FrameDuration;

            // Scripts enabled by another's Start still start before this frame's updates.
            Behaviour[] starting;
            while ((starting = _behaviours.Where(b => !b._started && IsRunning(b)).ToArray()).Length > 0)
            {
                foreach (Behaviour b in starting)
                {
                    if (b._started || !IsRunning(b)) continue;
                    b._started = true;
                    Send(b, "Start");
                }
            }

            while (FixedNow + FixedStepDuration <= Now + 1e-5f)
            {
                FixedNow += FixedStepDuration;
                InFixedStep = true;
                Broadcast("FixedUpdate");
                Physics2D.Step(FixedStepDuration);
                InFixedStep = false;
            }

            Broadcast("Update");
            ResumeCoroutines(false);
            DG.Tweening.DOTween.Step(FrameDuration);
            Broadcast("LateUpdate");

            foreach (Camera camera in _behaviours.OfType<Camera>().Where(IsRunning).ToArray())
            {
                camera.gameObject.SendMessage("OnPreCull");
                camera.gameObject.SendMessage("OnPreRender");
                camera.gameObject.SendMessage("OnPostRender");
            }
            GUI.Labels.Clear();
            // Unity calls OnGUI at least twice a frame, once for layout and once for repaint, and
            // again for input events; this stub calls it once, after clearing the previous frame's
            // labels.
            Broadcast("OnGUI");

            ResumeCoroutines(true);
            // Unity finishes a Destroy before it renders the frame that asked for it; here
            // destruction waits until after the camera messages, OnGUI and end-of-frame
            // coroutines, so an object destroyed this frame still gets all of them.
            EndOfFrame();
        }

        /// <summary>
        /// Forgets every object, scene, coroutine and engine setting, for a clean start.
        /// </summary>
        public static void Reset()
        {
            _objects.Clear();
            _behaviours.Clear();
            _loaded.Clear();
            _toDestroy.Clear();
            _toLoad.Clear();
            _coroutines.Clear();
            _active = null;
            DontDestroyOnLoadScene = new LoadedScene();
            Now = FixedNow = 0;
            FrameCount = 0;
            Application.targetFrameRate = -1;
            GL.invertCulling = false;
            GUI.Labels.Clear();
            Input.Keys.Clear();
            PlayerPrefs.Reload();
            Physics2D.Reset();
            DG.Tweening.DOTween.Reset();
            Lean.Touch.LeanTouch.Reset();
            PaperPlaneTools.RateBox.Reset();
            CyveBex.Reset();
            DalmevanSauce.RewardedVideoWatched = true;
        }

        private static bool IsRunning(Behaviour b)
        {
            return !b._destroyed && b._awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Broadcast(string message)
        {
            foreach (Behaviour b in _behaviours.ToArray())
            {
                if (b._started && IsRunning(b)) Send(b, message);
            }
        }

        internal static void Send(Behaviour b, string message, object arg = null)
        {
            MethodInfo method = FindMessage(b.GetType(), message);
            if (method == null || b._destroyed) return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (!_messages.TryGetValue(type, out Dictionary<string, MethodInfo> methods))
            {
                _messages[type] = methods = new Dictionary<string, MethodInfo>();
            }
            if (!methods.TryGetValue(message, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                methods[message] = found;
            }
            return found;
        }

        internal static void Register(GameObject go)
        {
            go._scene = _building ?? _active;
            _objects.Add(go);
        }

        internal static void Added(Component component)
        {
            if (!(component is Behaviour b) || component.gameObject._isAsset) return;
            _behaviours.Add(b);
            if (_loading == 0 && b.gameObject.activeInHierarchy) Wake(b);
        }

        private static void Wake(Behaviour b)
        {
            if (b._destroyed) return;
            if (!b._awoken)
            {
                b._awoken = true;
                Send(b, "Awake");
            }
            if (!b._onEnableSent && b.enabled && b.gameObject.activeInHierarchy)
            {
                b._onEnableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void SendEnable(Behaviour b, bool enable)
        {
            if (enable) Wake(b);
            else if (b._onEnableSent)
            {
                b._onEnableSent = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Activate(GameObject root)
        {
            if (_loading > 0 || root._isAsset) return;
            foreach (GameObject go in Subtree(root))
            {
                foreach (Behaviour b in go._components.OfType<Behaviour>().ToArray())
                {
                    if (go.activeInHierarchy) Wake(b);
                }
            }
        }

        internal static void Deactivate(GameObject root)
        {
            if (_loading > 0 || root._isAsset) return;
            foreach (GameObject go in Subtree(root))
            {
                foreach (Behaviour b in go._components.OfType<Behaviour>().ToArray())
                {
                    SendEnable(b, false);
                    StopCoroutines(b);
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> result = new List<GameObject> { root };
            for (int i = 0; i < result.Count; i++)
            {
                result.InsertRange(i + 1, result[i].transform._children.Select(t => t.gameObject));
            }
            return result;
        }

        internal static void CheckAlive(Object o)
        {
            if (o._destroyed)
                throw new InvalidOperationException("The object of type '" + o.GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            GameObject root = obj as GameObject;
            List<Component> components = root != null
                ? Subtree(root).SelectMany(go => go._components).ToList()
                : new[] { obj }.OfType<Component>().ToList();
            foreach (Behaviour b in components.OfType<Behaviour>())
            {
                SendEnable(b, false);
                if (b._awoken) Send(b, "OnDestroy");
                StopCoroutines(b);
            }
            foreach (Component c in components)
            {
                c._destroyed = true;
                _behaviours.Remove(c as Behaviour);
            }
            if (root != null)
            {
                foreach (GameObject go in Subtree(root))
                {
                    go._destroyed = true;
                    _objects.Remove(go);
                }
                Transform parent = root.transform.parent;
                if (parent != null) parent._children.Remove(root.transform);
                // As Unity's layout groups do, a row lays its children out again once one is gone.
                if (parent is RectTransform rect) UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
            }
            else if (obj is Component component)
            {
                component.gameObject._components.Remove(component);
            }
            obj._destroyed = true;
        }

        private static void EndOfFrame()
        {
            while (_toDestroy.Count > 0)
            {
                Object obj = _toDestroy[0];
                _toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            while (_toLoad.Count > 0)
            {
                KeyValuePair<string, bool> load = _toLoad[0];
                _toLoad.RemoveAt(0);
                LoadNow(load.Key, load.Value);
            }
        }

        /// <summary>
        /// Unity's SceneManager.LoadScene completes in the next frame; here the load runs at the
        /// end of the frame that asked for it, so the new scene's Awake and OnEnable come before
        /// the next Frame call and its Start comes inside that call.
        /// </summary>
        internal static void RequestLoad(string name, bool additive)
        {
            _toLoad.Add(new KeyValuePair<string, bool>(name, additive));
        }

        private static void LoadNow(string name, bool additive)
        {
            if (!_sceneBuilders.TryGetValue(name, out Action build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in _objects.Where(o => o.transform.parent == null && o._scene != DontDestroyOnLoadScene).ToArray())
                {
                    DestroyNow(go);
                }
                _loaded.Clear();
            }
            LoadedScene scene = new LoadedScene();
            _loaded.Add(scene);
            if (!additive || _active == null) _active = scene;

            _building = scene;
            _loading++;
            try
            {
                build();
            }
            finally
            {
                _loading--;
                _building = null;
            }
            foreach (GameObject go in _objects.Where(o => o._scene == scene && o.transform.parent == null).ToArray())
            {
                if (go.activeInHierarchy) Activate(go);
            }
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone;
            _loading++;
            try
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                clone._scene = parent != null ? parent.root.gameObject._scene : _active;
                clone.transform.SetParent(parent, false);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally
            {
                _loading--;
            }
            if (clone.activeInHierarchy) Activate(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            List<GameObject> sources = Subtree(source);
            foreach (GameObject src in sources)
            {
                GameObject copy = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
                copy.tag = src.tag;
                copy.SetActive(src.activeSelf);
                map[src] = copy;
                map[src.transform] = copy.transform;
                if (src != source) copy.transform.SetParent((Transform)map[src.transform.parent], false);
                foreach (Component c in src._components.Skip(1))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (GameObject src in sources)
            {
                foreach (Component c in src._components)
                {
                    CopyFields(c, (Component)map[c], map);
                }
            }
            return (GameObject)map[source];
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields of the game's scripts,
        /// every non-bookkeeping field of the engine's own components.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            // Unity copies the persistent listeners of a UnityEvent into the clone; here the clone
            // gets a new event with no listeners.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Other values are copied as they are, so a List, a Dictionary or an instance of a
            // game class ends up shared by the original and the clone, while Unity gives the clone
            // its own copy of serialized lists and classes and leaves a Dictionary field at its
            // initial value; a delegate field is set to null here, where Unity would keep its
            // initial value.
            return value is Delegate ? null : value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { Owner = owner, Routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                // Unity logs this as an error; here it is a plain log line, and the returned
                // coroutine is never advanced.
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return coroutine;
            }
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine c in _coroutines.Where(c => ReferenceEquals(c.Owner, owner))) c.Done = true;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.Routine.MoveNext())
                {
                    c.Done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.Done = true;
                return;
            }
            object current = c.Routine.Current;
            c.AtEndOfFrame = current is WaitForEndOfFrame;
            c.ResumeFrame = c.AtEndOfFrame ? FrameCount : FrameCount + 1;
            c.ResumeTime = current is WaitForSeconds wait ? Now + wait.Seconds : 0;
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.Done || c.AtEndOfFrame != endOfFrame || FrameCount < c.ResumeFrame || Now + 1e-5f < c.ResumeTime) continue;
                Advance(c);
            }
            _coroutines.RemoveAll(c => c.Done);
        }
    }
}
