// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: a part of a GameObject. A
// MonoBehaviour gets its messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationQuit) by name from the host (Engine), and runs Invoke timers and coroutines.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject constructingOwner;
        internal GameObject owner;

        public Component() { owner = constructingOwner; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transformRef;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string tag) => owner.tag == tag;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => owner.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => owner.GetComponentInParent(type);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb) Engine.UpdateEnabled(mb);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;   // live: OnEnable sent and OnDisable not yet

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.name == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => ReferenceEquals(i.owner, this) && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.Root == routine).ToArray()) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.methodName == methodName).ToArray()) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this)).ToArray()) c.Stop(); }
    }
}
