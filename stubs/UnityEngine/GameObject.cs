// Stand-in for Unity's UnityEngine.GameObject: a named node of the scene with its Transform and components,
// its own active flag and tag; AddComponent sends Awake/OnEnable when the object is active; Find and
// FindGameObjectsWithTag see active scene objects only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Its constructor creates the Transform and adds the object to Engine's scene list, unless it
    /// is a prefab asset. Adding a UI component swaps the Transform for a RectTransform that takes
    /// over its position, parent and children, and types named by RequireComponent are added first.
    /// SetActive calls Engine.Refresh only when activeInHierarchy really changes. Find matches the
    /// path's names from the last one upward, and a leading '/' requires a root object. Any tag
    /// string is accepted, and an undefined tag gives an empty array from FindGameObjectsWithTag,
    /// unlike Unity, which throws.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfFlag = true;
        internal bool isAsset;      // part of a loaded prefab: not in the scene, gets no messages
        internal bool keepOnLoad;   // DontDestroyOnLoad

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transformRef = (Transform)Engine.CreateComponent(this, typeof(Transform));
            components.Add(transformRef);
            if (!asset) Engine.sceneObjects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => transformRef;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transformRef.parentT == null || transformRef.parentT.gameObject.activeInHierarchy);
        internal bool IsLive => !isAsset && !destroyed;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            if (before != activeInHierarchy) Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = AddComponentSilently(type, true);
            if (c is MonoBehaviour mb && IsLive && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        // Creates the component (and those that [RequireComponent] names) without sending messages.
        internal Component AddComponentSilently(Type type, bool required)
        {
            if (type == typeof(Transform)) return transformRef;
            if (typeof(RectTransform).IsAssignableFrom(type) || NeedsRectTransform(type))
            {
                if (!(transformRef is RectTransform)) UseRectTransform();
                if (typeof(Transform).IsAssignableFrom(type)) return transformRef;
            }
            if (required)
                foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = Engine.CreateComponent(this, type);
            SerializedFields.FillNulls(c);
            components.Add(c);
            if (c is MonoBehaviour m && IsLive) Engine.behaviours.Add(m);
            return c;
        }

        // UI components live on a RectTransform, as in Unity.
        static bool NeedsRectTransform(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.UI" || t.FullName == "UnityEngine.Canvas") return true;
            return false;
        }

        void UseRectTransform()
        {
            Transform old = transformRef;
            var rt = (RectTransform)Engine.CreateComponent(this, typeof(RectTransform));
            rt.localPositionV = old.localPositionV; rt.localRotationV = old.localRotationV; rt.localScaleV = old.localScaleV;
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform ch in rt.children) ch.parentT = rt;
            components[components.IndexOf(old)] = rt;
            transformRef = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        internal IEnumerable<object> GetComponentsInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject go in Descendants())
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (type.IsInstanceOfType(c)) yield return c;
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformRef; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) is Component c) return c;
            return null;
        }

        // This object and all below it, parents before children.
        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (Transform ch in transformRef.children.ToArray())
                foreach (GameObject go in ch.gameObject.Descendants()) yield return go;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            if (rooted) parts = parts.Skip(1).ToArray();
            foreach (GameObject go in Engine.sceneObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transformRef;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.gameObject.name != parts[i]) break;
                }
                if (i < 0 && (!rooted || t.parentT == null)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.sceneObjects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }
}
