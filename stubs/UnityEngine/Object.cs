// Stand-in for the Unity engine: Object, GameObject, Component, Transform, MonoBehaviour and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal bool destroyed, destroying;
        readonly int id = ++nextId;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override int GetHashCode() { return id; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        internal Object Clone() { var o = (Object)MemberwiseClone(); o.destroyed = false; o.destroying = false; return o; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keep = true;
        }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Live<T>().FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool m_Active = true;

        /// <summary>
        /// Any string is accepted here, unlike Unity, where assigning a tag that is not defined in
        /// the tag manager throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy)
            {
                if (value) Engine.Activate(this); else Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            bool rect = type == typeof(RectTransform);
            if (rect || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type)) UpgradeTransform();
            if (rect) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.ActivateComponent(c);
            return c;
        }

        internal void UpgradeTransform()
        {
            if (transform is RectTransform) return;
            Transform old = transform;
            var rt = new RectTransform();
            rt.gameObject = this;
            rt.CopyFrom(old);
            foreach (Transform child in rt.children) child.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
            components[components.IndexOf(old)] = rt;
            transform = rt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> list)
        {
            if (!inactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, inactive, list);
        }

        /// <summary>
        /// The name is compared as a whole, so a name containing '/' is matched literally, whereas
        /// Unity treats such a name as a path and walks the hierarchy along it.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Hierarchy().Find(go => go.activeInHierarchy && go.name == name); }
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed && Engine.FindMethod(c.GetType(), methodName) != null)
                    {
                        found = true;
                        Engine.Send(c, methodName, value);
                    }
                }
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject?.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool awoken, enableSent, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (destroyed || gameObject == null) return;
                if (value) { if (gameObject.activeInHierarchy && awoken) Engine.ActivateComponent(this); }
                else if (enableSent) { enableSent = false; Engine.Send(this, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new InvokeEntry { target = this, method = methodName, due = Engine.time + time, minFrame = Engine.frame + 1 }); }
        public void CancelInvoke(string methodName) { Engine.invokes.ForEach(i => { if (i.target == this && i.method == methodName) i.cancelled = true; }); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return Engine.StartCoroutine(this, r as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == this && c.methodName == methodName); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, eof;
        internal object wait;
        internal int readyFrame;
        internal double readyTime;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public sealed class WaitForEndOfFrame { }
    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone { get; internal set; }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        internal void CopyFrom(Transform o)
        {
            m_Parent = o.m_Parent; children = o.children;
            localPosition = o.localPosition; localScale = o.localScale;
        }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null) m_Parent.children.RemoveAll(t => ReferenceEquals(t, this));
            m_Parent = p;
            if (p != null) p.children.Add(this);
            // Only the world position is kept when worldPositionStays is true, whereas Unity also
            // adjusts local rotation and scale so that the world rotation and scale stay the same.
            if (worldPositionStays) position = world;
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Engine.Activate(go); else Engine.Deactivate(go); }
        }

        public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
        /// <summary>
        /// The world position combines only the parent's position and its accumulated scale, with
        /// no rotation, unlike Unity, where parent rotations also move children.
        /// </summary>
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
            set
            {
                if (m_Parent == null) { localPosition = value; return; }
                Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
                localPosition = new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// The rect is always the sizeDelta box centred on the object, as with a 0.5 pivot, whereas
        /// Unity's rect also depends on the anchors and the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        /// <summary>
        /// This maps straight onto localPosition, whereas in Unity anchoredPosition is measured
        /// from the anchor reference point and equals the local position only for some anchor and
        /// pivot setups.
        /// </summary>
        public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    internal sealed class InvokeEntry
    {
        internal MonoBehaviour target;
        internal string method;
        internal double due;
        internal int minFrame;
        internal bool cancelled;
    }

    // The runtime behind the objects: lifecycle messages, invokes, coroutines, destruction, scenes, frames.
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static int frame, building;
        internal static bool inFrame, endOfFrame;
        internal static double time, realtime;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        // Finds a method by name up the class chain, private included; prefers the overload taking the argument or not.
        internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
        {
            var key = Tuple.Create(type, name + withArg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
                    if (found == null || n == (withArg ? 1 : 0)) found = m;
                }
            }
            methods[key] = found;
            return found;
        }

        // Sends a message by name; exceptions are logged, as Unity does, and the frame goes on.
        internal static object Send(Component target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name, arg != null);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
            return null;
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (GameObject go in Hierarchy())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) Send(c, message, arg);
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform c in go.transform.children) Walk(c.gameObject, list);
        }

        internal static List<GameObject> Hierarchy()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in objects) if (go.transform.parent == null) Walk(go, list);
            return list;
        }

        internal static void ActivateComponent(Component c)
        {
            if (building > 0 || !(c is Behaviour b) || c.destroyed) return;
            if (b is MonoBehaviour && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            else b.awoken = true;
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (building > 0) return;
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy) ActivateComponent(c);
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
                if (c is MonoBehaviour mb) StopCoroutines(r => r.owner == mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // Outside a frame the object is destroyed at once, whereas Unity always delays Destroy
            // until after the current update loop.
            if (!inFrame) DestroyNow(obj);
            else destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed || obj.destroying) return;
            obj.destroying = true;
            // A Transform passed alone is left untouched with no message, whereas Unity logs an
            // error saying that destroying the transform component is not allowed.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                if (go.transform.m_Parent != null) go.transform.m_Parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
                go.transform.m_Parent = null;
                objects.RemoveAll(o => ReferenceEquals(o, go));
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            }
            else if (obj is Transform) { obj.destroying = false; return; }
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject.components.RemoveAll(c => ReferenceEquals(c, comp));
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            c.destroying = true;
            if (c is Behaviour b)
            {
                if (b.enableSent) { b.enableSent = false; Send(b, "OnDisable"); }
                if (b is MonoBehaviour mb)
                {
                    StopCoroutines(r => r.owner == mb);
                    invokes.ForEach(i => { if (i.target == mb) i.cancelled = true; });
                    if (b.awoken) Send(b, "OnDestroy");
                }
            }
            c.destroyed = true;
        }

        internal static Object Instantiate(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.Clone();
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
            }
            finally { building--; }
            if (copy.activeInHierarchy) Activate(copy);
            return map.TryGetValue(original, out Object result) ? result : copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            if (src.transform is RectTransform srt)
            {
                go.UpgradeTransform();
                ((RectTransform)go.transform).sizeDelta = srt.sizeDelta;
            }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, including private and non-serialized ones,
                // whereas Unity's Instantiate copies only serialized fields, so the others start
                // at their defaults in the clone.
                var cc = (Component)c.Clone();
                cc.gameObject = go;
                if (cc is Behaviour b) { b.awoken = false; b.enableSent = false; b.started = false; }
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only fields typed as Object or Object[] are pointed at their clones, whereas Unity
            // also remaps references held in serialized lists.
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Object[] arr && Array.Exists(arr, e => e is object && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] is object && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(match)) c.done = true;
            coroutines.RemoveAll(match);
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (Coroutine w in c.waiters.ToArray()) if (w.wait == c) Step(w);
                return;
            }
            object y = c.routine.Current;
            c.wait = y;
            c.eof = false;
            c.readyFrame = frame + 1;
            if (y is WaitForSeconds ws) c.readyTime = time + ws.seconds;
            else if (y is WaitForEndOfFrame) { c.eof = true; c.readyFrame = inFrame && !endOfFrame ? frame : frame + 1; }
            else if (y is Coroutine other && !other.done) other.waiters.Add(c);
        }

        static bool Ready(Coroutine c)
        {
            if (c.done || c.eof || frame < c.readyFrame) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return time >= c.readyTime - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // The components of type T on the active objects, in hierarchy order.
        internal static List<T> Live<T>()
        {
            var list = new List<T>();
            foreach (GameObject go in Hierarchy())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        internal static void Frame()
        {
            inFrame = true;
            endOfFrame = false;
            frame++;
            time += Time.deltaTime;
            realtime += Time.Step;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            try
            {
                foreach (AsyncOperation op in loads.ToArray()) { loads.Remove(op); LoadNow(op); }

                foreach (MonoBehaviour b in Live<MonoBehaviour>())
                {
                    if (!b.destroyed && b.enabled && b.awoken && !b.started && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
                // Each frame sends only Start and Update, whereas Unity also sends FixedUpdate,
                // LateUpdate and the rendering and GUI messages, none of which arrive here.
                foreach (MonoBehaviour b in Live<MonoBehaviour>())
                    if (!b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy)
                        Send(b, "Update");

                var due = invokes.FindAll(i => !i.cancelled && frame >= i.minFrame && time >= i.due - 1e-6);
                foreach (InvokeEntry i in due.OrderBy(e => e.due).ToList())
                {
                    if (i.cancelled) continue;
                    i.cancelled = true;
                    if (i.target.destroyed) continue;
                    MethodInfo m = FindMethod(i.target.GetType(), i.method);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                    else Send(i.target, i.method);
                }
                invokes.RemoveAll(i => i.cancelled);

                foreach (Coroutine c in coroutines.ToArray()) if (Ready(c)) Step(c);
                endOfFrame = true;
                foreach (Coroutine c in coroutines.ToArray())
                    if (!c.done && c.eof && frame >= c.readyFrame) Step(c);

                foreach (Object o in destroyQueue.ToArray()) { destroyQueue.Remove(o); DestroyNow(o); }
            }
            finally
            {
                inFrame = false;
                keysDown.Clear();
            }
        }

        internal static void LoadNow(AsyncOperation op)
        {
            if (!scenes.TryGetValue(op.scene, out Action build))
            {
                Debug.LogError("Scene '" + op.scene + "' couldn't be loaded because it has not been registered.");
                op.isDone = true;
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            destroyQueue.RemoveAll(o => o.destroyed);
            Application.loadedLevelName = op.scene;
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject go in Hierarchy())
                if (go.activeInHierarchy && !go.destroyed)
                    foreach (Component c in go.components.ToArray())
                        if (go.activeInHierarchy) ActivateComponent(c);
            op.isDone = true;
        }

        internal static AsyncOperation Load(string name)
        {
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }
    }
}
