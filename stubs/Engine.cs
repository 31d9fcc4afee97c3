// Stand-in for Unity's player loop: the host registers one scene builder per build index, loads
// scenes and runs frames; the engine calls the scripts' life cycle methods as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real time of one frame, in seconds.</summary>
        public const float Step = 0.02f;
        /// <summary>The builders by build index.</summary>
        public static Action[] Scenes = new Action[0];
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingLoad;
        static bool building;

        internal class Repeat { public MonoBehaviour owner; public string method; public float next, rate; }

        /// <summary>A new start: every object goes, time and input are reset, saved values are
        /// read back, then scene 0 loads.</summary>
        public static void Start()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.acceleration = Vector3.zero;
            quit = false;
            PlayerPrefs.Load();
            Load(0);
        }

        /// <summary>Keeps an object out of every scene, as a prefab: Find does not see it and it
        /// gets no calls.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            StartScripts();
            foreach (MonoBehaviour mb in Running()) if (mb.onEnabled && mb.started) Call(mb, Find(mb, "Update"));
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner.Alive || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.Ready) c.Step();
            }
            foreach (Repeat r in invokes.ToArray())
            {
                if (!r.owner.Alive) invokes.Remove(r);
                else if (Time.time >= r.next && invokes.Contains(r)) { r.next += r.rate; Call(r.owner, Find(r.owner, r.method)); }
            }
            if (pendingLevel >= 0) Load(pendingLevel);
        }

        static void StartScripts()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.onEnabled) continue;
                mb.started = true;
                if (Call(mb, Find(mb, "Start")) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.onEnabled) list.Add(mb);
            return list;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, runs the builder of the
        /// scene, then starts the life cycle of what it built, Start included: input comes after.</summary>
        static void Load(int index)
        {
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Destroy(go);
            Application.loadedLevel = index;
            Console.WriteLine("scene " + index);
            building = true;
            Scenes[index]();
            building = false;
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
            if (pendingLoad != null) pendingLoad.isDone = true;
            pendingLoad = null;
            StartScripts();
        }

        /// <summary>Awake once an object is first active in the hierarchy, then OnEnable or
        /// OnDisable as the object and the script turn on or off; the same for the children.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed || !objects.Contains(go)) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, Find(mb, "Awake"));
                    if (go.destroyed) return;
                }
                bool on = active && mb.enabled;
                if (on != mb.onEnabled)
                {
                    mb.onEnabled = on;
                    Call(mb, Find(mb, on ? "OnEnable" : "OnDisable"));
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (Component c in go.components)
                if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Call(mb, Find(mb, "OnDisable")); }
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static MethodInfo Find(MonoBehaviour mb, string name)
        {
            return mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>Calls a script's method; an exception is printed and the game goes on, as in
        /// Unity.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo method, params object[] args)
        {
            if (method == null) return null;
            try { return method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + e.StackTrace.Split('\n')[0]);
        }
    }
}
