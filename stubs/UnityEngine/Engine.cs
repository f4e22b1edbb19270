// Not in Unity: the host side of the stand-in, which plays the engine's part. The Player and the tests
// drive it: Step(dt) runs one frame (Start of new scripts, Update, due invokes and coroutines, LateUpdate,
// end-of-frame coroutines, the frame's destroys, then a pending scene load, which calls SceneBuilder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the state that GameObject, Component and Coroutine share: static lists of objects,
    /// scripts, pending Starts, coroutines, Invoke timers and pending destroys. A destroyed object
    /// is only flagged and its script's timers and coroutines are dropped; Purge removes flagged
    /// entries the next time sceneObjects or behaviours is read. Each pass loops over a copy, so a
    /// script may add or destroy objects during it. Message methods are found by reflection once
    /// per type and cached, and an exception thrown inside one is logged and kept. Start runs in
    /// repeated rounds, up to 100, so scripts enabled during a Start also start in the same frame.
    /// </summary>
    public static class Engine
    {
        // Set by the host: builds the named scene's objects once the old scene's are gone.
        public static Action<string> SceneBuilder;

        static string resourcesPath, persistentDataPath;
        public static string ResourcesPath
        {
            get => resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { resourcesPath = value; Resources.ClearCache(); }
        }
        public static string PersistentDataPath
        {
            get
            {
                if (persistentDataPath != null) return persistentDataPath;
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData") : env;
            }
            set => persistentDataPath = value;
        }

        // Application.Quit was called (OnApplicationQuit has then been sent at the end of the frame).
        public static bool QuitRequested { get; internal set; }
        // Exceptions thrown by the scripts' messages, invokes and coroutines (logged, as Unity does, then kept here).
        public static readonly List<Exception> Exceptions = new List<Exception>();
        // Where Debug writes; null: standard output.
        public static TextWriter LogWriter;

        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> allBehaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static double clock;
        internal static string activeScene = "";
        internal static string pendingScene;
        static bool purge, quitSent;

        // Scene objects (GameObjects and MonoBehaviours) still alive, in creation order.
        internal static List<GameObject> sceneObjects { get { Purge(); return allObjects; } }
        internal static List<MonoBehaviour> behaviours { get { Purge(); return allBehaviours; } }
        static void Purge()
        {
            if (!purge) return;
            purge = false;
            allObjects.RemoveAll(o => o.destroyed);
            allBehaviours.RemoveAll(b => b.destroyed);
        }

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at;
            public float rate;
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            clock += dt;
            Time.timeSinceLevelLoad += dt;
            Time.frameCount++;

            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.live) Send(mb, Messages.Of(mb.GetType()).Update);
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.live) Send(mb, Messages.Of(mb.GetType()).LateUpdate);
            RunCoroutines(true);

            Object[] due = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (Object d in due) DestroyNow(d);

            if (pendingScene != null) LoadPendingScene();
            if (QuitRequested) Quit();
            Input.EndFrame();
        }

        // Sends OnApplicationQuit to the active scripts (once) and marks the run as over.
        public static void Quit()
        {
            QuitRequested = true;
            if (quitSent) return;
            quitSent = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed && mb.owner.activeInHierarchy) Send(mb, Messages.Of(mb.GetType()).OnApplicationQuit);
        }

        // Forgets every object, timer, cache, the time and the input: a clean start (for tests).
        public static void Reset()
        {
            foreach (GameObject go in allObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            allObjects.Clear(); allBehaviours.Clear(); pendingStarts.Clear();
            coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            Resources.ClearCache();
            clock = 0;
            Time.deltaTime = Time.timeSinceLevelLoad = 0f;
            Time.frameCount = 0;
            Input.Reset();
            activeScene = "";
            pendingScene = null;
            QuitRequested = quitSent = false;
            Exceptions.Clear();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && pendingStarts.Count > 0; round++)
            {
                MonoBehaviour[] list = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour mb in list)
                    if (mb.live && !mb.started)
                    {
                        mb.started = true;
                        Send(mb, Messages.Of(mb.GetType()).Start);
                    }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || clock < inv.at - 1e-6) continue;
                if (inv.rate > 0f) inv.at += Math.Max(inv.rate, 1e-5f);
                else invokes.Remove(inv);
                Send(inv.owner, inv.method);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.IsDue(endOfFrame)) co.Advance();
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = mb, method = m, at = clock + time, rate = rate });
        }

        // ---- messages ----

        internal class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
            public static Messages Of(Type t)
            {
                if (!cache.TryGetValue(t, out Messages m))
                    cache[t] = m = new Messages
                    {
                        Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
                        Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0), OnDisable = FindMethod(t, "OnDisable", 0),
                        OnDestroy = FindMethod(t, "OnDestroy", 0), OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
                    };
                return m;
            }
        }

        // A method of the script by name, private ones and those of its base classes too (the nearest wins).
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        internal static void Send(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator routine && mb.owner.activeInHierarchy) Coroutine.Start(mb, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        // Awake (once), then OnEnable if the script is enabled.
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, Messages.Of(mb.GetType()).Awake);
            }
            UpdateEnabled(mb);
        }

        // Sends OnEnable or OnDisable when the script's "enabled and active" state has changed.
        internal static void UpdateEnabled(MonoBehaviour mb)
        {
            GameObject go = mb.owner;
            bool want = mb.awoken && !mb.destroyed && go != null && go.IsLive && go.activeInHierarchy && mb.enabled;
            if (want == mb.live) return;
            mb.live = want;
            if (want)
            {
                if (!mb.started && !pendingStarts.Contains(mb)) pendingStarts.Add(mb);
                Send(mb, Messages.Of(mb.GetType()).OnEnable);
            }
            else Send(mb, Messages.Of(mb.GetType()).OnDisable);
        }

        // After the active state of `root` (or of a parent) changed: wakes, enables or disables the scripts below.
        internal static void Refresh(GameObject root)
        {
            if (!root.IsLive) return;
            foreach (GameObject go in root.Descendants().ToList())
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (go.activeInHierarchy) Wake(mb);
                    else
                    {
                        UpdateEnabled(mb);
                        foreach (Coroutine co in coroutines.Where(x => ReferenceEquals(x.owner, mb)).ToArray()) co.Stop();
                    }
                }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            GameObject before = Component.constructingOwner;
            Component.constructingOwner = go;
            try
            {
                var c = (Component)Activator.CreateInstance(type, true);
                c.owner = go;
                return c;
            }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { Component.constructingOwner = before; }
        }

        // ---- destroying ----

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject root)
            {
                if (root.isAsset) return;
                List<GameObject> all = root.Descendants().ToList();
                var scripts = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in scripts) if (mb.live) { mb.live = false; Send(mb, Messages.Of(mb.GetType()).OnDisable); }
                foreach (MonoBehaviour mb in scripts) if (mb.awoken && !mb.destroyed) Send(mb, Messages.Of(mb.GetType()).OnDestroy);
                Transform t = root.transformRef;
                t.parentT?.children.Remove(t);
                t.parentT = null;
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                Forget(scripts);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c.owner != null && c.owner.isAsset) return;
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Send(mb, Messages.Of(mb.GetType()).OnDisable); }
                    if (mb.awoken) Send(mb, Messages.Of(mb.GetType()).OnDestroy);
                    Forget(new List<MonoBehaviour> { mb });
                }
                c.owner?.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
            purge = true;
        }

        static void Forget(List<MonoBehaviour> scripts)
        {
            if (scripts.Count == 0) return;
            var set = new HashSet<MonoBehaviour>(scripts, ReferenceEqualityComparer.Instance as IEqualityComparer<MonoBehaviour>);
            pendingStarts.RemoveAll(set.Contains);
            invokes.RemoveAll(i => set.Contains(i.owner));
            foreach (Coroutine co in coroutines.Where(co => set.Contains(co.owner)).ToArray()) co.Stop();
        }

        // ---- finding and scenes ----

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (!go.activeInHierarchy || go.destroyed) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transformRef.parentT == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = name;
            Time.timeSinceLevelLoad = 0f;
            SceneBuilder?.Invoke(name);
        }
    }
}
