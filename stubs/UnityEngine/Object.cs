// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// the messages Unity sends to scripts. Plain code, no rendering: only what the game's scripts call
// and what the host (example/) needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's null check: a destroyed object equals null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.AwakeTree();
            return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
        }

        /// <summary>
        /// Destroy takes effect at once here, while Unity waits until the end of the frame. A
        /// destroyed component also gets no OnDestroy here, though Unity sends it to a destroyed
        /// MonoBehaviour.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
        }

        /// <summary>
        /// Here a child marks its whole root as kept. Unity honours DontDestroyOnLoad only on root
        /// objects and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent here, while Unity sends one on each change of activity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) AwakeTree();
        }

        // First activation in the hierarchy runs Awake; while a scene is being built it waits until
        // every field is set.
        internal void AwakeTree()
        {
            if (Engine.building || !activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.DoAwake();
            foreach (var child in transform.children.ToArray()) child.gameObject.AwakeTree();
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyTree();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            foreach (var c in components) { c.destroyed = true; (c as MonoBehaviour)?.Send("OnDestroy"); }
            Engine.objects.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var cc = c.Clone();
                cc.gameObject = copy;
                if (cc is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(cc);
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
            return copy;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && !Engine.building && activeInHierarchy) m.DoAwake();
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>
        /// A name that no script answers is ignored silently here. By default Unity logs an error
        /// that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Send(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Send("Awake");
        }

        // Unity calls its messages (Awake, Start, Update, OnTriggerEnter, ...) by name, private or
        // public; an exception is logged and the game goes on.
        internal void Send(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try { info.Invoke(this, info.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine, frame = Engine.frameCount };
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double left;
        internal bool realtime, done;

        internal void Resume()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); done = true; }
            if (done) return;
            // Any other yielded value, such as a nested IEnumerator, waits a single frame here.
            // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to finish.
            left = routine.Current is WaitForSeconds w ? w.seconds : routine.Current is WaitForSecondsRealtime r ? r.seconds : 0;
            realtime = routine.Current is WaitForSecondsRealtime;
        }
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position here ignores every localScale, while Unity scales the local position
            // by the parents' scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => children[index];

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
