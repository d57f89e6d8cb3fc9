// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, Camera.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string mName = string.Empty;

        // Set when the engine has destroyed the object; a destroyed object compares equal to null, as in Unity.
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.mDestroyed;
        }

        public static bool operator ==(Object lhs, Object rhs)
        {
            bool lhsNull = !lhs;
            bool rhsNull = !rhs;
            if (lhsNull || rhsNull)
                return lhsNull && rhsNull;
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator !=(Object lhs, Object rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : (other == null && !this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Deferred to the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored here, whereas Unity refuses to destroy an asset
            // unless it is true.
            if (obj)
                Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component)
                go = ((Component)target).gameObject;
            if (go)
                go.transform.root.gameObject.mKeepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mKeepOnLoad;
        private Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public int layer { get; set; }

        // Unity's old "active": the object's own active state; setting it enables/disables its behaviours.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t is not null; t = t.parent)
                {
                    if (!t.gameObject.mActiveSelf)
                        return false;
                }
                return !mDestroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
                return;
            List<Behaviour> before = Engine.LiveBehavioursUnder(this);
            mActiveSelf = value;
            Engine.UpdateEnabledState(before);
            Engine.UpdateEnabledState(Engine.LiveBehavioursUnder(this));
        }

        public void SetActiveRecursively(bool state)
        {
            List<Behaviour> before = Engine.LiveBehavioursUnder(this);
            SetActiveTree(this, state);
            Engine.UpdateEnabledState(before);
            Engine.UpdateEnabledState(Engine.LiveBehavioursUnder(this));
        }

        private static void SetActiveTree(GameObject go, bool state)
        {
            go.mActiveSelf = state;
            foreach (Transform child in go.transform.mChildren)
                SetActiveTree(child.gameObject, state);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T && !c.mDestroyed)
                    return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed)
                    return c;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            Engine.FillSerializedFields(c);
            mComponents.Add(c);
            Behaviour b = c as Behaviour;
            if (b is not null)
                Engine.Awaken(b);
            return c;
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
                return null;
            Component c = GetComponent(type);
            if (c)
                return c;
            foreach (Transform child in mTransform.mChildren)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c)
                    return c;
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true);
        }

        // A leading "/" means a root object; otherwise any active object of that name (the last path part).
        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject is not null ? mGameObject.transform : null; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public override string name
        {
            get { return mGameObject is not null ? mGameObject.name : base.name; }
            set
            {
                if (mGameObject is not null)
                    mGameObject.name = value;
                else
                    base.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return mGameObject is not null ? mGameObject.GetComponent<T>() : default(T);
        }
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Transform parent
        {
            get { return mParent; }
            // The local position, rotation and scale are kept, so the world position moves with
            // the new parent. Unity's parent setter keeps the world position instead.
            set
            {
                if (mParent is not null)
                    mParent.mChildren.Remove(this);
                mParent = value;
                if (mParent is not null)
                    mParent.mChildren.Add(this);
            }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent is not null)
                    t = t.mParent;
                return t;
            }
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // World values, through the parent chain.
        public Vector3 position
        {
            get { return mParent is null ? localPosition : mParent.ToWorld(localPosition); }
        }

        public Vector3 up
        {
            get
            {
                Vector3 v = new Vector3(0f, 1f, 0f);
                for (Transform t = this; t is not null; t = t.mParent)
                    v = t.localRotation * v;
                return v;
            }
        }

        private Vector3 ToWorld(Vector3 p)
        {
            Vector3 w = localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
            return mParent is null ? w : mParent.ToWorld(w);
        }
    }

    public class Behaviour : Component
    {
        private bool mEnabled = true;

        // Lifecycle state kept by the engine.
        internal bool mAwoken;
        internal bool mStarted;
        internal bool mEnableCalled;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                Engine.UpdateEnabledState(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<IEnumerator> mCoroutines = new List<IEnumerator>();

        // Runs the routine up to its first yield now, then one step per frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            // This returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that
            // can be yielded or passed to StopCoroutine.
            if (routine == null)
                return;
            if (Engine.Step(this, routine))
                mCoroutines.Add(routine);
        }
    }

    // Draws nothing; the frame step sends OnPostRender to the behaviours on an enabled camera's object.
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public int cullingMask { get; set; } = -1;

        // Renders nothing.
        public void Render()
        {
        }
    }
}
