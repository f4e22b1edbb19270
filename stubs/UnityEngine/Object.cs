// Stand-in for Unity's UnityEngine.Object: the base of everything the engine owns. A destroyed object
// compares equal to null and converts to false; Instantiate makes a deep copy, Destroy waits for the end
// of the frame, FindObjectOfType looks at active scene objects only.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && c.gameObject is GameObject go ? go.name : objectName; }
            set { if (this is Component c && c.gameObject is GameObject go) go.name = value; else objectName = value ?? ""; }
        }

        public int GetInstanceID() => instanceId;

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Instantiate: a deep copy (see Cloner); a copy of a scene or prefab object gets its messages at once.
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Engine.pendingDestroys.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transformRef.parentT != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.FindObjects(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjects(typeof(T)).Cast<T>().ToArray();
    }
}
