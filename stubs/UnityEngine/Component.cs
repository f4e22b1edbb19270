// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: a part of a GameObject. A
// MonoBehaviour gets its messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationQuit) by name from the host (Engine), and runs Invoke timers and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject constructingOwner;
        internal GameObject owner;

        public Component() { owner = constructingOwner; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transformRef;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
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
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;   // live: OnEnable sent and OnDisable not yet

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null));
        }
    }
}
