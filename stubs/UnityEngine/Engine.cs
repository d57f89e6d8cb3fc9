// Stand-in for the Unity engine: the player loop (component lifecycle, one-frame step, messages, destroy, level load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The host-side frame step of the engine stand-in (what the Unity player does between frames).
    public static class Engine
    {
        private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> mObjects = new List<GameObject>();
        private static readonly List<Object> mDestroyQueue = new List<Object>();
        private static readonly Queue<Event> mEventQueue = new Queue<Event>();
        private static readonly Dictionary<string, MethodInfo> mMethodCache = new Dictionary<string, MethodInfo>();

        // One frame: advance Time, then Update, FixedUpdate, LateUpdate and OnGUI on every enabled
        // behaviour; OnGUI runs once per queued input event, then once for Repaint.
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);

            foreach (Behaviour b in RunningBehaviours())
            {
                if (!b.mStarted && IsRunning(b))
                {
                    b.mStarted = true;
                    Call(b, "Start", null, false);
                }
            }
            CallAll("Update");
            foreach (Behaviour b in RunningBehaviours())
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb is not null && mb.mCoroutines.Count > 0 && IsRunning(mb))
                {
                    foreach (IEnumerator routine in mb.mCoroutines.ToArray())
                    {
                        if (!Step(mb, routine))
                            mb.mCoroutines.Remove(routine);
                    }
                }
            }
            // FixedUpdate runs exactly once per frame here, after Update and the coroutine steps.
            // Unity instead runs it from its fixed-timestep loop before Update, zero or more times
            // per frame.
            CallAll("FixedUpdate");
            CallAll("LateUpdate");

            // No Layout event is ever sent, so OnGUI sees only the queued input events and one
            // Repaint. Unity sends a Layout event to OnGUI before each of the others.
            while (mEventQueue.Count > 0)
            {
                Event.current = mEventQueue.Dequeue();
                CallAll("OnGUI");
            }
            Event.current = new Event(EventType.Repaint, Event.current != null ? Event.current.mousePosition : Vector2.zero);
            CallAll("OnGUI");

            // Once per frame (Unity: once per camera that sees it), for objects whose renderer is enabled.
            foreach (Behaviour b in RunningBehaviours())
            {
                Renderer r = b.GetComponent<Renderer>();
                if (b is MonoBehaviour && b.mStarted && IsRunning(b) && r is not null && r.enabled)
                    Call(b, "OnWillRenderObject", null, false);
            }

            foreach (Behaviour b in RunningBehaviours())
            {
                if (b is Camera && IsRunning(b))
                {
                    foreach (Component c in b.gameObject.mComponents.ToArray())
                    {
                        if (c is MonoBehaviour && IsRunning((Behaviour)c))
                            Call(c, "OnPostRender", null, false);
                    }
                }
            }

            FlushDestroyQueue();
        }

        // Queues one input event (MouseDown / MouseDrag / MouseUp at a point, in GUI coordinates) for the next frame.
        public static void QueueEvent(EventType type, Vector2 mousePosition)
        {
            mEventQueue.Enqueue(new Event(type, mousePosition));
        }

        // Destroys every object and resets Time, Screen and the input queue (a fresh player).
        // No game code runs: the objects are dropped without OnDisable/OnDestroy.
        public static void Reset()
        {
            foreach (GameObject go in mObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents)
                    c.mDestroyed = true;
            }
            mObjects.Clear();
            mDestroyQueue.Clear();
            mEventQueue.Clear();
            Event.current = new Event(EventType.Repaint, Vector2.zero);
            Time.Reset();
            Application.Reset();
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
            Debug.errorCount = 0;
        }

        // ---- lifecycle ----

        internal static void Register(GameObject go)
        {
            mObjects.Add(go);
        }

        // Awake then OnEnable, as AddComponent does in Unity (only on an active object).
        internal static void Awaken(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy)
                return;
            b.mAwoken = true;
            Call(b, "Awake", null, false);
            UpdateEnabledState(b);
        }

        // Calls OnEnable or OnDisable when the behaviour's running state changed.
        internal static void UpdateEnabledState(Behaviour b)
        {
            if (b.mDestroyed || b.gameObject is null)
                return;
            bool running = b.enabled && b.gameObject.activeInHierarchy;
            if (running && !b.mAwoken)
            {
                b.mAwoken = true;
                Call(b, "Awake", null, false);
                if (b.mDestroyed)
                    return;
                running = b.enabled && b.gameObject.activeInHierarchy;
            }
            if (!b.mAwoken || running == b.mEnableCalled)
                return;
            b.mEnableCalled = running;
            Call(b, running ? "OnEnable" : "OnDisable", null, false);
        }

        internal static void UpdateEnabledState(List<Behaviour> list)
        {
            foreach (Behaviour b in list)
                UpdateEnabledState(b);
        }

        internal static List<Behaviour> LiveBehavioursUnder(GameObject go)
        {
            List<Behaviour> list = new List<Behaviour>();
            CollectBehaviours(go, list);
            return list;
        }

        private static void CollectBehaviours(GameObject go, List<Behaviour> list)
        {
            foreach (Component c in go.mComponents)
            {
                if (c is Behaviour && !c.mDestroyed)
                    list.Add((Behaviour)c);
            }
            foreach (Transform child in go.transform.mChildren)
                CollectBehaviours(child.gameObject, list);
        }

        private static bool IsRunning(Behaviour b)
        {
            return !b.mDestroyed && b.mEnableCalled && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static List<Behaviour> RunningBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in mObjects.ToArray())
            {
                foreach (Component c in go.mComponents)
                {
                    Behaviour b = c as Behaviour;
                    if (b is not null && IsRunning(b))
                        list.Add(b);
                }
            }
            return list;
        }

        private static void CallAll(string method)
        {
            foreach (Behaviour b in RunningBehaviours())
            {
                if (IsRunning(b) && (b.mStarted || !(b is MonoBehaviour)))
                    Call(b, method, null, false);
            }
        }

        // ---- coroutines ----

        internal static bool Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
                // Any yielded value other than an IEnumerator just resumes the routine next frame,
                // so a wait object such as WaitForSeconds does not delay it as it does in Unity. A
                // yielded IEnumerator is started as a separate coroutine, and the outer routine
                // goes on next frame instead of waiting for it to finish.
                IEnumerator nested = routine.Current as IEnumerator;
                if (nested != null)
                    owner.StartCoroutine(nested);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        // ---- messages ----

        // Finds the behaviour's own method (public or not, on its class or a base) and calls it;
        // an exception is logged as an error, as Unity does, and the frame goes on.
        internal static bool Call(Component target, string method, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(target.GetType(), method, hasArg);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && target is MonoBehaviour)
                    ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string method, bool hasArg)
        {
            string key = type.AssemblyQualifiedName + ":" + method + ":" + hasArg;
            MethodInfo found;
            if (mMethodCache.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(MethodFlags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method || m.IsGenericMethodDefinition)
                        continue;
                    int count = m.GetParameters().Length;
                    if (count == 0 || (hasArg && count == 1))
                    {
                        if (found == null || count == 1)
                            found = m;
                    }
                }
            }
            mMethodCache[key] = found;
            return found;
        }

        // Calls the method on every behaviour of the object (enabled or not, as Unity does);
        // an error is logged when none has it.
        internal static void SendMessage(GameObject go, string method, object value, bool hasArg)
        {
            if (!go)
                return;
            bool received = false;
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.mDestroyed)
                    received |= Call(c, method, value, hasArg);
            }
            if (!received)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static GameObject Find(string name)
        {
            if (name == null)
                return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in mObjects)
            {
                if (go.mDestroyed || !go.activeInHierarchy)
                    continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= 0 && match; i--)
                {
                    match = t is not null && t.gameObject.name == parts[i];
                    t = t is not null ? t.parent : null;
                }
                if (match && (!rootOnly || t is null))
                    return go;
            }
            return null;
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj)
        {
            if (!mDestroyQueue.Contains(obj))
                mDestroyQueue.Add(obj);
        }

        private static void FlushDestroyQueue()
        {
            while (mDestroyQueue.Count > 0)
            {
                Object obj = mDestroyQueue[0];
                mDestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            GameObject go = obj as GameObject;
            if (go is not null)
            {
                foreach (Transform child in go.transform.mChildren.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.mComponents.ToArray())
                {
                    if (!(c is Transform))
                        DestroyNow(c);
                }
                go.transform.parent = null;
                go.transform.mDestroyed = true;
                go.mDestroyed = true;
                mObjects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp is not null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                Behaviour b = comp as Behaviour;
                if (b is not null && b.mEnableCalled)
                {
                    b.mEnableCalled = false;
                    Call(b, "OnDisable", null, false);
                }
                comp.mDestroyed = true;
                if (b is not null && b.mAwoken)
                    Call(b, "OnDestroy", null, false);
                comp.gameObject.mComponents.Remove(comp);
                return;
            }
            // A ScriptableObject gets only OnDestroy here; Unity calls its OnDisable first.
            if (obj is ScriptableObject)
                Call(obj, "OnDestroy");
            obj.mDestroyed = true;
        }

        // For objects that are not components (ScriptableObject): same reflection call.
        internal static void Call(Object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method, false);
            if (m == null)
                return;
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // ---- level load ----

        // Destroys every object not kept by DontDestroyOnLoad, then sends OnLevelWasLoaded(level) to the kept behaviours.
        internal static void LoadLevel(int level)
        {
            foreach (GameObject go in mObjects.ToArray())
            {
                if (go && go.transform.parent is null && !go.mKeepOnLoad)
                    DestroyNow(go);
            }
            foreach (GameObject go in mObjects.ToArray())
            {
                foreach (Component c in go.mComponents.ToArray())
                {
                    if (c is MonoBehaviour && !c.mDestroyed && ((Behaviour)c).mAwoken)
                        Call(c, "OnLevelWasLoaded", level, true);
                }
            }
        }

        // ---- serialized fields ----

        // Like Unity's loader: no null in a public field of a [Serializable] class type (a blank
        // instance) or of an array / List type (empty), recursively; a type already on the path is left null.
        internal static void FillSerializedFields(object target)
        {
            Fill(target, new HashSet<Type> { target.GetType() });
        }

        private static void Fill(object target, HashSet<Type> path)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                // Only public fields are filled, while Unity's loader also fills private fields
                // marked [SerializeField].
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(target) != null)
                        continue;
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft.IsArray && ft.GetArrayRank() == 1)
                        value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        value = Activator.CreateInstance(ft);
                    else if (IsBlankable(ft) && !path.Contains(ft))
                    {
                        value = Activator.CreateInstance(ft, true);
                        path.Add(ft);
                        Fill(value, path);
                        path.Remove(ft);
                    }
                    if (value != null)
                        f.SetValue(target, value);
                }
            }
        }

        // A custom (not framework), non-generic, non-abstract [Serializable] class, as Unity's loader takes.
        private static bool IsBlankable(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable
                && t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System")
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
    }
}
