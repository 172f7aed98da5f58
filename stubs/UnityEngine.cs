// Stand-in for the Unity engine core (UnityEngine): objects and the scene graph, the message lifecycle,
// coroutines and Invoke, simulated time, input, Resources, Application, and the math value types.
// Engine.RunFrame runs one frame; Engine.Reset clears everything for tests (both stand-in only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // ---------------------------------------------------------------- frame loop (stand-in only)

    public static class Engine
    {
        public static event Action Tweening;
        public static event Action Resetting;
        /// <summary>Set by Application.Quit: the host ends the run after that frame.</summary>
        public static bool quitting;

        internal static int frame;               // number of the current (or last finished) frame
        internal static bool inEndOfFrame;
        internal static readonly List<Transform> roots = new List<Transform>();          // scene roots, in order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public static void RunFrame(float deltaTime)
        {
            frame++;
            Time.Advance(deltaTime);
            Lifecycle.RunStarts();
            // FixedUpdate and the fixed-phase coroutines run exactly once per frame here, whatever
            // deltaTime and Time.fixedDeltaTime are. Unity runs the fixed step zero or more times
            // per frame to keep pace with fixedDeltaTime.
            Lifecycle.Each("FixedUpdate");
            Scheduler.Run(Scheduler.Fixed);
            Lifecycle.RunStarts();
            Lifecycle.Each("Update");
            Scheduler.Run(Scheduler.Normal);
            try { Tweening?.Invoke(); } catch (Exception e) { Messages.Log(e); }
            Lifecycle.RunStarts();
            Lifecycle.Each("LateUpdate");
            inEndOfFrame = true;
            try
            {
                Scheduler.Run(Scheduler.EndOfFrame);
                Lifecycle.FlushDestroys();
                SceneManager.ActivatePending();
            }
            finally { inEndOfFrame = false; }
            Input.Clear();
        }

        public static void Reset()
        {
            foreach (Transform r in roots.ToArray()) Lifecycle.Kill(r.gameObject);
            Resources.Clear();
            foreach (MonoBehaviour mb in behaviours) mb.destroyed = true;
            roots.Clear();
            behaviours.Clear();
            Scheduler.Clear();
            Lifecycle.pending.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            frame = 0;
            quitting = false;
            Resetting?.Invoke();
        }

        // List.Remove would use Object.Equals, where two destroyed objects are equal.
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }

    // ---------------------------------------------------------------- messages and lifecycle

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived declaration of the method, any access, with argc parameters.
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (cache.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type k = type; found == null && k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
            {
                found = k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
            }
            cache[(type, name, argc)] = found;
            return found;
        }

        // Calls and logs an exception as Unity does, so the frame goes on.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException ?? e); }
            catch (Exception e) { Log(e); }
            return null;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum && value is string s) return Enum.Parse(type, s);
            if (value is IConvertible) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        internal static void Log(Exception e) => Debug.LogError(e);
    }

    internal static class Lifecycle
    {
        internal static readonly List<(Object obj, double due)> pending = new List<(Object, double)>();

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.onEnabled) continue;
                mb.started = true;
                if (Messages.Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        internal static void Each(string message)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (mb.started && mb.onEnabled && !mb.destroyed) Messages.Call(mb, message);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake"); }
            if (mb.enabledSelf && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Messages.Call(mb, "OnDisable");
        }

        // go's hierarchy became active (on) or inactive; go itself is handled whatever its activeSelf.
        internal static void Propagate(GameObject go, bool on)
        {
            if (on && !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (on) Activate(mb);
                else { Scheduler.StopAll(mb); Disable(mb); }    // Unity stops coroutines on deactivation
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, on);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledSelf) Activate(mb); else Disable(mb);
        }

        internal static void Schedule(Object obj, float t)
        {
            if (!(obj is null) && !obj.destroyed) pending.Add((obj, Time.now + t));
        }

        internal static void FlushDestroys()
        {
            var due = pending.Where(p => Time.now + 1e-5 >= p.due).ToList();
            pending.RemoveAll(p => Time.now + 1e-5 >= p.due);
            foreach (var p in due) DestroyNow(p.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Propagate(go, false);
                CallOnDestroy(go);
                go.transform.Detach();
                Kill(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Scheduler.StopAll(mb);
                    Disable(mb);
                    if (mb.awoken) Messages.Call(mb, "OnDestroy");
                    Scheduler.Forget(mb);
                    Engine.RemoveRef(Engine.behaviours, mb);
                }
                Engine.RemoveRef(c.gameObject.components, c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Call(mb, "OnDestroy");
            foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
        }

        // Marks a hierarchy destroyed without messages.
        internal static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb) { Scheduler.Forget(mb); Engine.RemoveRef(Engine.behaviours, mb); }
                c.destroyed = true;
            }
            go.destroyed = true;
        }
    }

    // Blank placeholders for unwritten scenes and prefabs (see DESIGN item 5).
    internal static class Placeholders
    {
        const int MaxDepth = 3;
        static int depth;
        static readonly HashSet<Type> filling = new HashSet<Type>();

        internal static bool CanAdd(Type t) =>
            typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        // Unity's serialized defaults: null GameObject/Component fields get a blank child named after the field,
        // arrays and lists become empty, strings "". A component field whose type is already being filled
        // (A -> A, A -> B -> A), or beyond MaxDepth, stays null.
        internal static void Fill(MonoBehaviour mb)
        {
            // Unity's AddComponent makes no new GameObjects for empty fields. The blank child
            // objects described above are made by this stub alone, and each fill can add up to
            // MaxDepth levels of them.
            Type type = mb.GetType();
            bool added = filling.Add(type);
            depth++;
            try
            {
                for (Type k = type; k != typeof(MonoBehaviour); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!Serialized(f) || f.GetValue(mb) != null) continue;
                        Type ft = f.FieldType;
                        object v = null;
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                        else if (ft == typeof(GameObject)) v = Child(mb, f.Name);
                        else if (CanAdd(ft) && depth < MaxDepth && !filling.Contains(ft)) v = Child(mb, f.Name).Add(ft);
                        if (v != null) f.SetValue(mb, v);
                    }
            }
            finally
            {
                depth--;
                if (added) filling.Remove(type);
            }
        }

        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static GameObject Child(Component owner, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }

    // Instantiate: clones a hierarchy, copies fields, remaps references inside the clone.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject root = Tree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Object)pair.Value, map);
            root.objName = src.objName + "(Clone)";
            Transform t = root.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.eulerAngles = Vector3.zero; }
            else if (parent != null && worldPositionStays)
            {
                t.position = src.transform.position;
                t.eulerAngles = src.transform.eulerAngles;
                t.localScale = Transform.Unscale(src.transform.lossyScale, parent.lossyScale);
            }
            if (root.activeInHierarchy) Lifecycle.Propagate(root, true);
            return map[original];
        }

        static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.objName) { activeSelf = src.activeSelf, tagName = src.tagName };
            if (src.transform is RectTransform) go.ToRect();
            go.transform.CopyLocal(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                Tree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Project classes: the fields Unity serializes; stand-in classes: all their state.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledSelf = b.enabledSelf;
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type k = from.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour)
                 && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (stub || Placeholders.Serialized(f)) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out Object m) ? m : o;
                case UnityEventBase e: return Activator.CreateInstance(e.GetType(), true);   // runtime listeners are not cloned
                case Array a when a.Rank == 1:
                    Array na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    IList nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(Copy(x, map));
                    return nl;
                default: return v;
            }
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object x, Object y) => ReferenceEquals(x, y);
            public int GetHashCode(Object o) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
    }

    // ---------------------------------------------------------------- coroutines and Invoke

    internal static class Scheduler
    {
        internal const int Fixed = 0, Normal = 1, EndOfFrame = 2;
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();

        sealed class Timer { internal MonoBehaviour owner; internal string name; internal MethodInfo method; internal double due; internal float rate; }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
            running.Add(co);
            Step(co);                         // the first step runs at once, as in Unity
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Messages.Log(e); more = false; }
            if (co.done) return;              // stopped from inside its own step
            if (!more) { Stop(co); return; }
            object cur = co.routine.Current;
            co.waitFrame = cur is WaitForEndOfFrame && Engine.inEndOfFrame ? Engine.frame + 1 : Engine.frame;
            if (cur is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
            else if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) cur = Start(co.owner, nested, null);
            co.wait = cur;
        }

        static bool Ready(Coroutine co, int phase)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return phase == EndOfFrame && Engine.frame >= co.waitFrame;
            if (Engine.frame <= co.waitFrame) return false;   // every other wait resumes in a later frame
            if (w is WaitForFixedUpdate) return phase == Fixed;
            if (phase != Normal) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.now + 1e-5 >= co.resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        internal static void Run(int phase)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) Stop(co);
                else if (Ready(co, phase)) Step(co);
            }
            if (phase == Normal) RunTimers();
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                for (int n = 0; n < 100 && timers.Contains(t) && Time.now + 1e-5 >= t.due; n++)
                {
                    if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
                    Messages.Invoke(t.owner, t.method, null);
                }
            }
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
        }

        internal static void StopWhere(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in running.ToArray())
                if (ReferenceEquals(co.owner, owner) && match(co)) Stop(co);
        }

        internal static void StopAll(MonoBehaviour owner) => StopWhere(owner, c => true);

        internal static void Invoke(MonoBehaviour owner, string name, float time, float rate)
        {
            MethodInfo m = Messages.Find(owner.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            timers.Add(new Timer { owner = owner, name = name, method = m, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            timers.RemoveAll(t => ReferenceEquals(t.owner, owner) && t.name == name);

        internal static void Forget(MonoBehaviour owner)
        {
            StopAll(owner);
            timers.RemoveAll(t => ReferenceEquals(t.owner, owner));
        }

        internal static void Clear()
        {
            foreach (Coroutine co in running) co.done = true;
            running.Clear();
            timers.Clear();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal object wait;
        internal int waitFrame;
        internal double resumeAt;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float waitTime;
        double until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        // As Unity: the wait starts at the first check and resets when over, so one instance can be reused.
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.real + waitTime;
                bool wait = Time.real + 1e-5 < until;
                if (!wait) until = -1;
                return wait;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int sceneIndex;
        internal AsyncOperation() { }
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;     // Unity holds 0.9 until the scene activates
        public bool allowSceneActivation { get; set; } = true;
    }

    // ---------------------------------------------------------------- objects

    public class Object
    {
        internal string objName = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject?.objName : objName;
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool dx = Dead(x), dy = Dead(y);
            return dx || dy ? dx && dy : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !Dead(exists);
        public override bool Equals(object other) => other == null ? destroyed : other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Lifecycle.Schedule(obj, 0f);
        public static void Destroy(Object obj, float t) => Lifecycle.Schedule(obj, t);
        public static void DestroyImmediate(Object obj) => Lifecycle.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);
        /// <summary>
        /// The rotation argument is ignored here, as in the generic overload below. The clone's
        /// Euler angles are set to zero.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, false, position);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null);
        // Only Quaternion.identity can be made, so the clone's rotation is always identity.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, false, position);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (Transform r in Engine.roots.ToArray())
            {
                Component c = r.gameObject.Search(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, isAsset, dontDestroy;
        internal string tagName = "Untagged";
        Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            objName = name;
            tr = new Transform { go = this };
            components.Add(tr);
            Engine.roots.Add(tr);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get => tagName; set => tagName = value; }

        // Prefab assets (Resources) are outside the scene: never active, so they get no messages.
        public bool activeInHierarchy =>
            !destroyed && activeSelf && (tr.parent == null ? !isAsset : tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Lifecycle.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        public Component AddComponent(Type componentType) => Add(componentType);

        /// <summary>
        /// A missing component is added and returned here when Placeholders.CanAdd allows its type,
        /// where Unity's GetComponent returns null. Null still comes back for a type that cannot be
        /// added or for a destroyed object.
        /// </summary>
        public T GetComponent<T>() => (T)(object)Get(typeof(T), true);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);

        public static GameObject Find(string name)
        {
            string[] segs = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            Transform first = null;
            foreach (Transform r in Engine.roots.ToArray())
            {
                first = name.StartsWith("/") ? (r.gameObject.activeSelf && r.name == segs[0] ? r : null) : Search(r, t => t.name == segs[0]);
                if (first != null) break;
            }
            // Unity returns null when no active object matches. Here a new root object with the
            // first segment's name is made instead, and Transform.Find makes the remaining
            // segments.
            if (first == null) first = new GameObject(segs[0]).transform;     // placeholder
            return segs.Length == 1 ? first.gameObject : first.Find(string.Join("/", segs.Skip(1))).gameObject;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (Transform r in Engine.roots.ToArray())
            {
                Transform t = Search(r, x => x.gameObject.tagName == tag);
                if (t != null) return t.gameObject;
            }
            // Unity's FindWithTag returns null when no active object has the tag, and throws for a
            // tag that is not defined. Here a new root object carrying the tag is made and
            // returned.
            return new GameObject(tag) { tagName = tag };                    // placeholder
        }

        // Depth-first over active objects.
        static Transform Search(Transform t, Func<Transform, bool> match)
        {
            if (!t.gameObject.activeSelf) return null;
            if (match(t)) return t;
            foreach (Transform c in t.children.ToArray())
            {
                Transform found = Search(c, match);
                if (found != null) return found;
            }
            return null;
        }

        // The first T on an active object, depth-first.
        internal Component Search(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = components.FirstOrDefault(type.IsInstanceOfType);
            if (c != null) return c;
            foreach (Transform child in tr.children.ToArray())
                if ((c = child.gameObject.Search(type)) != null) return c;
            return null;
        }

        internal Component Get(Type type, bool addMissing)
        {
            Component c = components.FirstOrDefault(type.IsInstanceOfType);
            if (c != null || !addMissing || destroyed) return c;
            if (type == typeof(RectTransform)) return ToRect();
            return Placeholders.CanAdd(type) ? Add(type) : null;
        }

        internal Component Add(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) return ToRect();
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Placeholders.Fill(mb);
                if (activeInHierarchy) Lifecycle.Activate(mb);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
        }

        // Unity gives UI objects a RectTransform in place of the Transform.
        internal RectTransform ToRect()
        {
            if (tr is RectTransform rect) return rect;
            Transform old = tr;
            RectTransform rt = new RectTransform { go = this, parentT = old.parentT, children = old.children };
            rt.CopyLocal(old);
            foreach (Transform c in rt.children) c.parentT = rt;
            List<Transform> siblings = old.Siblings();
            int i = siblings.FindIndex(x => ReferenceEquals(x, old));
            if (i >= 0) siblings[i] = rt;
            components[0] = rt;
            tr = rt;
            return rt;
        }

        void Send(string name, object value, bool hasValue)
        {
            bool any = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                Type t = mb.GetType();
                MethodInfo m = (hasValue ? Messages.Find(t, name, 1) : null) ?? Messages.Find(t, name, 0);
                if (m == null) continue;
                any = true;
                object[] args = m.GetParameters().Length == 1 ? new[] { Messages.Convert(value, m.GetParameters()[0].ParameterType) } : null;
                Messages.Invoke(mb, m, args);
            }
            if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when a tag not defined in the project
        /// is set, and CompareTag logs an error for one.
        /// </summary>
        public string tag { get => go.tagName; set => go.tagName = value; }
        public bool CompareTag(string tag) => go.tagName == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        // Self first, then active children depth-first; a T is added to self when none exists (placeholder).
        public T GetComponentInChildren<T>() =>
            (T)(object)(go.Get(typeof(T), false)
                ?? go.transform.children.Select(c => c.gameObject.Search(typeof(T))).FirstOrDefault(c => c != null)
                ?? go.Get(typeof(T), true));
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get => enabledSelf;
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour mb) Lifecycle.EnabledChanged(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartByName(methodName, null, false);
        public Coroutine StartCoroutine(string methodName, object value) => StartByName(methodName, value, true);

        Coroutine StartByName(string methodName, object value, bool hasValue)
        {
            MethodInfo m = (hasValue ? Messages.Find(GetType(), methodName, 1) : null) ?? Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { Messages.Convert(value, m.GetParameters()[0].ParameterType) } : null;
            IEnumerator routine = (IEnumerator)m.Invoke(this, args);   // an iterator runs nothing until MoveNext
            return Scheduler.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) => Scheduler.StopWhere(this, c => c.name == methodName);
        public void StopCoroutine(IEnumerator routine) => Scheduler.StopWhere(this, c => ReferenceEquals(c.routine, routine));
        public void StopCoroutine(Coroutine routine) => Scheduler.StopWhere(this, c => ReferenceEquals(c, routine));
        public void StopAllCoroutines() => Scheduler.StopAll(this);

        public void Invoke(string methodName, float time) => Scheduler.Invoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Scheduler.Invoke(this, methodName, time, Math.Max(repeatRate, 1e-5f));
        public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    // Rotation is kept as Euler angles; world angles add up along the parents (exact for the 2D z rotations used).
    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPos, localEuler, localScl = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent { get => parentT; set => SetParent(value); }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null) t = t.parentT;
                return t;
            }
        }

        public int childCount => children.Count;
        // A placeholder parent gets blank children up to the index asked for.
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject("Child" + children.Count).transform.SetParent(this, false);
            // Unity throws for an index outside 0 to childCount-1. Here only a negative index
            // throws, from the list, and a larger one grows the children first.
            return children[index];
        }
        public int GetSiblingIndex() => Siblings().FindIndex(x => ReferenceEquals(x, this));

        public void SetAsFirstSibling()
        {
            List<Transform> s = Siblings();
            Engine.RemoveRef(s, this);
            s.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            List<Transform> s = Siblings();
            Engine.RemoveRef(s, this);
            s.Add(this);
        }

        internal List<Transform> Siblings() =>
            parentT != null ? parentT.children : gameObject.isAsset ? new List<Transform> { this } : Engine.roots;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentT)) return;
            for (Transform p = parent; p != null; p = p.parentT) if (ReferenceEquals(p, this)) return;   // no cycles
            Vector3 wp = position, we = eulerAngles, ws = lossyScale;
            bool was = gameObject.activeInHierarchy;
            Detach();
            parentT = parent;
            if (parent != null) parent.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                eulerAngles = we;
                localScl = Unscale(ws, parent != null ? parent.lossyScale : new Vector3(1, 1, 1));
            }
            if (was != gameObject.activeInHierarchy) Lifecycle.Propagate(gameObject, !was);
        }

        internal void Detach()
        {
            if (parentT != null) Engine.RemoveRef(parentT.children, this);
            else Engine.RemoveRef(Engine.roots, this);
            parentT = null;
        }

        // Finds a descendant by path, making blank objects for the missing parts (placeholders).
        public Transform Find(string n)
        {
            // Unity's Transform.Find returns null for a path that does not exist. This one never
            // returns null: an empty path gives this transform itself.
            Transform t = this;
            foreach (string seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform c = t.children.Find(x => x.gameObject.objName == seg);
                if (c == null)
                {
                    c = new GameObject(seg).transform;
                    c.SetParent(t, false);
                }
                t = c;
            }
            return t;
        }

        public void Rotate(Vector3 eulers) => localEuler = localEuler + eulers;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => Normalize(localEuler); set => localEuler = value; }

        public Vector3 eulerAngles
        {
            get => Normalize(WorldEuler);
            set => localEuler = parentT == null ? value : value - parentT.WorldEuler;
        }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + parentT.Dir(Scale(localPos, parentT.lossyScale));
            set => localPos = parentT == null ? value : Unscale(parentT.InverseDir(value - parentT.position), parentT.lossyScale);
        }

        public Vector3 forward => Dir(Vector3.forward);
        public Vector3 up => Dir(Vector3.up);

        internal Vector3 WorldEuler => parentT == null ? localEuler : parentT.WorldEuler + localEuler;
        internal Vector3 lossyScale => parentT == null ? localScl : Scale(parentT.lossyScale, localScl);

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos;
            localEuler = from.localEuler;
            localScl = from.localScl;
            if (from is RectTransform a && this is RectTransform b) b.sizeDelta = a.sizeDelta;
        }

        // Unity applies Euler rotations z first, then x, then y.
        internal Vector3 Dir(Vector3 v)
        {
            Vector3 e = WorldEuler;
            return RotY(RotX(RotZ(v, e.z), e.x), e.y);
        }

        Vector3 InverseDir(Vector3 v)
        {
            Vector3 e = WorldEuler;
            return RotZ(RotX(RotY(v, -e.y), -e.x), -e.z);
        }

        static Vector3 RotZ(Vector3 v, float deg) { double a = deg * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a); return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z); }
        static Vector3 RotX(Vector3 v, float deg) { double a = deg * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a); return new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c)); }
        static Vector3 RotY(Vector3 v, float deg) { double a = deg * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a); return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(-v.x * s + v.z * c)); }

        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static float Wrap(float d) { d %= 360f; return d < 0 ? d + 360f : d; }
        static Vector3 Normalize(Vector3 e) => new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 sizeDelta { get; set; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text => content;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    // ---------------------------------------------------------------- Resources

    // Text assets come from <app>/Resources/<path>.json or .txt. Anything else is a blank placeholder:
    // a GameObject prefab (carrying the project's MonoBehaviour named like the file, if any), or a blank asset.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> behaviourTypes = new Dictionary<string, Type>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string text = ReadText(path);
                if (text != null) return new TextAsset(text) { name = LastSegment(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // An untyped load under Image/ is an image file, which Unity loads as a Texture2D.
            if (type == typeof(Object))
                type = (path.StartsWith("Image/", StringComparison.Ordinal) ? typeof(Object).Assembly.GetType("UnityEngine.Texture2D") : null) ?? typeof(GameObject);
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            Object made;
            // Unity returns null when no asset exists at the path. Here, apart from text files, a
            // blank object is made and cached under the type name and path.
            if (type == typeof(GameObject)) made = Prefab(path);
            else if (typeof(Component).IsAssignableFrom(type)) made = ((GameObject)Load(path, typeof(GameObject))).Get(type, true);
            else if (!type.IsAbstract) { made = (Object)Activator.CreateInstance(type, true); made.name = path; }
            else return null;
            cache[key] = made;
            return made;
        }

        static string ReadText(string path)
        {
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return File.ReadAllText(file);
            }
            return null;
        }

        static string LastSegment(string path) => path.Substring(path.LastIndexOf('/') + 1);

        static GameObject Prefab(string path)
        {
            string name = LastSegment(path);
            GameObject go = new GameObject(name);
            Engine.RemoveRef(Engine.roots, go.transform);
            go.isAsset = true;
            Type t = BehaviourType(name);
            if (t != null) go.Add(t);
            return go;
        }

        static Type BehaviourType(string name)
        {
            if (behaviourTypes.TryGetValue(name, out Type found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                string an = asm.GetName().Name;
                if (an.StartsWith("System") || an.StartsWith("Microsoft") || an.StartsWith("xunit") || an == "mscorlib" || an == "netstandard") continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                found = types.FirstOrDefault(x => x != null && x.Name == name && !x.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(x));
                if (found != null) return behaviourTypes[name] = found;
            }
            return null;
        }

        internal static void Clear()
        {
            foreach (Object o in cache.Values)
            {
                if (o is GameObject go) Lifecycle.Kill(go);
                else if (!(o is null)) o.destroyed = true;
            }
            cache.Clear();
        }
    }

    // ---------------------------------------------------------------- time, input, platform

    public static class Time
    {
        internal static double now, real;      // scaled game time and unscaled time, in seconds

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is not clamped here, while Unity caps it at Time.maximumDeltaTime. A long
            // frame therefore passes its full length into scaled time, so WaitForSeconds waits,
            // Destroy delays and Invoke timers all advance by the whole amount.
            deltaTime = dt * timeScale;
            now += deltaTime;
            real += dt;
        }

        internal static void Reset()
        {
            now = real = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    // What the host set is good for the next frame only.
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Unity's acceleration is read-only. Here it is set from outside and goes back to zero in
        /// Clear after every frame.
        /// </summary>
        public static Vector3 acceleration { get; set; }
        /// <summary>
        /// Returns exactly the value the host set, or 0 for any other name. Unity smooths keyboard
        /// axes, and it throws for an axis name not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => keysDown.Contains(KeyCode.Mouse0 + button);

        public static void SetKeyDown(KeyCode k) => keysDown.Add(k);
        public static void SetAxis(string name, float v) => axes[name] = v;

        internal static void Clear()
        {
            keysDown.Clear();
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Unity's internetReachability is read-only. Here any code can set it, and Engine.Reset
        /// puts it back to ReachableViaLocalAreaNetwork.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Both are fixed values here, whatever machine runs the program. Unity reports the real
        /// platform and whether the editor is running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        /// <summary>
        /// This is the program's base directory, not the &lt;game&gt;_Data folder that Unity
        /// players report.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static string persistentDataPath
        {
            get
            {
                // The path comes from the GAME_DATA_PATH variable, otherwise from a folder under
                // the user's .local/share. The folder is created on every read. Unity builds its
                // own path from the company and product names and ignores this variable.
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "lotusdew");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only the LANG variable is read, and it can give just three results. Unity asks
                // the operating system and can return many more languages.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("ko")) return SystemLanguage.Korean;
                return SystemLanguage.English;
            }
        }

        public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// This only logs the address, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        /// <summary>
        /// Unity's Quit ends the player. Here it only logs and sets Engine.quitting, and the host
        /// ends the run after the current frame.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, not the real screen or window size that Unity reports.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; } = -2;   // SleepTimeout.SystemSetting
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape = 27, Space = 32, Mouse0 = 323 }
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Chinese = 6, English = 10, Korean = 23, Russian = 30, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    // ---------------------------------------------------------------- math

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static float Angle(Vector3 from, Vector3 to)
        {
            double den = Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (double)(to.x * to.x + to.y * to.y + to.z * to.z));
            if (den < 1e-15) return 0f;
            double dot = (from.x * to.x + from.y * to.y + from.z * to.z) / den;
            return (float)(Math.Acos(Math.Max(-1, Math.Min(1, dot))) * 180 / Math.PI);
        }
    }

    /// <summary>
    /// Both are empty here, with none of the fields or members of Unity's Vector4 and Matrix4x4.
    /// </summary>
    public struct Vector4 { }
    public struct Matrix4x4 { }

    // Only identity exists here (no API makes another rotation).
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>
    /// Empty here, with none of Unity's r, g, b and a byte fields.
    /// </summary>
    public struct Color32 { }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
    }

    public struct LayerMask
    {
        // No layers exist here (and Physics2D finds nothing), so every mask is empty.
        public static int GetMask(params string[] layerNames) => 0;
    }
}
