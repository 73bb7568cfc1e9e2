// Stand-in for the Unity engine (UnityEngine): objects, components, the life cycle, coroutines and
// the frame loop, written for this project's scripts and its console host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unlike Unity, which keeps only root objects and warns when given a child, this walks
            // up to the root and keeps the whole tree the target sits in.
            Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
            while (t.parent) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, true, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            if (Engine.building) Engine.built.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating sends no OnDisable here, unlike Unity. It only stops the coroutines whose
        /// owners end up inactive, through ActiveChanged.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform && components.Count > 0)
            {
                // A RectTransform takes the place of the plain Transform.
                Transform old = transform, t = component as Transform;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                t.parentTransform = old.parentTransform;
                t.children = old.children;
                foreach (Transform child in t.children) child.parentTransform = t;
                if (t.parentTransform) t.parentTransform.children[t.parentTransform.children.IndexOf(old)] = t;
                components[0] = t;
                return component;
            }
            components.Add(component);
            if (!Engine.building && activeInHierarchy) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) return (T)(object)c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
            {
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            }
            foreach (Transform child in t.children) Collect(child, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for a tag
        /// missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awake, started, destroying;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            // Only turning a behaviour on sends a message (OnEnable, once it has woken in an
            // active object). Turning it off sends no OnDisable, unlike Unity. As in Unity,
            // disabling leaves its coroutines running.
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                if (!was && value && awake && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable", null);
            }
        }

        internal virtual void EngineUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this) c.done = true;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double until;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time { get { return (float)now; } }
        /// <summary>
        /// Every frame here lasts exactly 0.02 seconds times timeScale, as set by Engine.Frame,
        /// whereas Unity measures the real time between frames.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; Unity starts at the same value but lets scripts set
        /// it.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1;
    }

    // The engine's host part: the frame loop, the life cycle and the object tree.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> built = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        private static List<Object> doomed = new List<Object>();
        private static List<Action> later = new List<Action>();
        private static int frameCount;
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.FindAll(g => !g.transform.parent); }
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            later.Clear();
            Time.now = 0;
            Time.timeScale = 1;
        }

        public static void NextFrame(Action action)
        {
            later.Add(action);
        }

        public static void Frame()
        {
            frameCount++;
            List<Action> actions = new List<Action>(later);
            later.Clear();
            foreach (Action action in actions) action();

            // FixedUpdate runs exactly once per frame and before Start, so a new behaviour gets a
            // FixedUpdate ahead of its Start. Unity runs FixedUpdate zero or more times per frame
            // and calls Start before any of them.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour m in Live<MonoBehaviour>()) Send(m, "FixedUpdate", null);
                Physics.Step();
            }

            Time.deltaTime = 0.02f * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (Behaviour b in Live<Behaviour>()) b.EngineUpdate();
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
            {
                if (!m.started && m.awake)
                {
                    m.started = true;
                    Send(m, "Start", null);
                }
            }
            foreach (MonoBehaviour m in Live<MonoBehaviour>()) Send(m, "Update", null);

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.frame != frameCount && Time.now + 1e-6 >= c.until) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (Object obj in doomed.ToArray()) Remove(obj);
            doomed.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void Resume(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (!c.owner || c.owner.destroying || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Console.Error.WriteLine("error: " + e);
                return;
            }
            // Only WaitForSeconds is understood. Any other yielded value, including null or a
            // nested Coroutine, resumes on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.until = Time.now + (wait != null ? wait.seconds : 0);
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is T && !c.destroyed && !c.destroying && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add((T)c);
                }
            }
            return found;
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray()) Send(c, message, arg);
        }

        internal static void Send(Component c, string message, object arg)
        {
            if (!(c is MonoBehaviour) || c.destroyed || c.destroying || !c.gameObject.activeInHierarchy) return;
            string key = c.GetType().FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = methods[key] = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null) return;
            try
            {
                method.Invoke(c, method.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("error: " + e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake", null);
            }
            if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable", null);
        }

        internal static void WakeTree(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
            foreach (Transform child in t.children.ToArray()) WakeTree(child);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive && !building) WakeTree(go.transform);
            if (!isActive && wasActive)
            {
                // Coroutines stop with their object.
                foreach (Coroutine c in coroutines)
                {
                    if (c.owner && !c.owner.gameObject.activeInHierarchy) c.done = true;
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is Component) ((Component)obj).destroying = true;
            else foreach (GameObject g in FindAllIn(((GameObject)obj).transform)) g.components.ForEach(c => c.destroying = true);
            doomed.Add(obj);
        }

        internal static void Remove(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        // Loads a scene: drops the roots not kept, builds the new one, then wakes what it made.
        internal static void Load(Action build)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.transform.parent && !g.kept) Remove(g);
            }
            building = true;
            built.Clear();
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in built.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray()) Wake(c);
            }
        }

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is GameObject ? original as GameObject : (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source.transform, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.SetParent(parent, false);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            if (building) built.AddRange(FindAllIn(copy.transform));
            else WakeTree(copy.transform);
            return (T)map[original];
        }

        private static List<GameObject> FindAllIn(Transform t)
        {
            List<GameObject> all = new List<GameObject> { t.gameObject };
            foreach (Transform child in t.children) all.AddRange(FindAllIn(child));
            return all;
        }

        private static GameObject CopyTree(Transform source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.gameObject.name);
            built.Remove(copy);
            copy.tag = source.gameObject.tag;
            copy.layer = source.gameObject.layer;
            copy.active = source.gameObject.active;
            map[source.gameObject] = copy;
            foreach (Component c in source.gameObject.components)
            {
                Component clone;
                if (c is Transform)
                {
                    if (c is RectTransform) copy.AddComponent<RectTransform>();
                    clone = copy.transform;
                    clone.transform.localPosition = source.localPosition;
                    clone.transform.localRotation = source.localRotation;
                    clone.transform.localScale = source.localScale;
                }
                else
                {
                    clone = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.gameObject = copy;
                    copy.components.Add(clone);
                }
                map[c] = clone;
            }
            foreach (Transform child in source.children)
            {
                CopyTree(child, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Copies the public fields, and every field of the engine's own components, pointing
        // references inside the copied tree at the copy's own parts.
        private static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only a script's public fields are copied, with no SerializeField or
                    // NonSerialized to change that, unlike Unity. A plain class object held in a
                    // field is shared with the original, where Unity copies a Serializable one.
                    if (field.IsPublic || type.Assembly == typeof(Object).Assembly) field.SetValue(copy, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.ContainsKey(value)) return map[value];
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            // Unity does not carry dictionaries over to a clone; here a new dictionary with the
            // same keys and values is made.
            if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static List<string> names = new List<string>();
        private static List<Action> builds = new List<Action>();
        private static Scene active;
        private static int pending = -1;

        public static void Register(string name, Action build)
        {
            int index = names.IndexOf(name);
            if (index < 0)
            {
                names.Add(name);
                builds.Add(build);
            }
            else
            {
                builds[index] = build;
            }
        }

        public static void LoadScene(string name)
        {
            pending = names.IndexOf(name);
        }

        public static void LoadScene(int buildIndex)
        {
            pending = buildIndex;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void LoadPending()
        {
            if (pending < 0 || pending >= names.Count) return;
            active = new Scene { name = names[pending], buildIndex = pending };
            pending = -1;
            Console.WriteLine("scene: " + active.name);
            Engine.Load(builds[active.buildIndex]);
        }
    }
}
