// Stand-in for the part of the Unity engine's API that the game's scripts call (objects,
// components, transforms, time, scenes, saved preferences). It draws and plays nothing; Engine.cs
// runs the frames, the life cycle and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool Alive { get { return true; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || !a.Alive, bNull = (object)b == null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, where Unity's ToString also adds the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned, as the cast throws for a component; Unity also
            // clones from a component and returns the copy's matching component.
            GameObject copy = ((GameObject)original).Clone(null);
            Engine.Refresh(copy);
            return copy;
        }

        /// <summary>
        /// A component throws at the cast here, while Unity's Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy((GameObject)obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.kept = true;
        }

        internal object Copy() { return MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal override bool Alive { get { return !destroyed; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T) return (T)c;
            return null;
        }

        /// <summary>Calls METHOD on every MonoBehaviour that has it; a string value is converted to
        /// the parameter's type.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                var method = mb == null ? null : Engine.Find(mb, methodName);
                // An object without the method is passed over silently, where Unity by default
                // logs an error when no component receives the message.
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                if (parameters.Length == 1)
                {
                    Type type = parameters[0].ParameterType;
                    // Unity's SendMessage passes the value unchanged; converting a string to the
                    // parameter's type happens only in this stub.
                    args[0] = value is string && type != typeof(string)
                        ? Convert.ChangeType(value, type, CultureInfo.InvariantCulture) : value;
                }
                Engine.Call(mb, method, args);
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also follows a path split by slashes.
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag is accepted and an unmatched one gives null, unlike Unity, which throws for
            // a tag that is not defined.
            return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag, active = active };
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component cc = (Component)c.Copy();
                cc.gameObject = copy;
                if (cc is Transform t) { copy.transform = t; t.children = new List<Transform>(); t.parent = null; }
                if (cc is MonoBehaviour mb) mb.ResetLifeCycle();
                copy.components.Add(cc);
            }
            if (parent != null) copy.transform.SetParent(parent);
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool Alive { get { return gameObject != null && !gameObject.destroyed; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { on = value; if (this is MonoBehaviour) Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal void ResetLifeCycle() { awoken = onEnabled = started = false; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            c.Step();
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(r => r.owner == this); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        object wait;
        float until;
        int frame;

        internal bool Ready
        {
            get
            {
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is AsyncOperation op) return op.isDone;
                // A yielded Coroutine also just waits one frame here, whereas Unity waits until
                // the yielded coroutine has finished.
                return Time.frameCount > frame;
            }
        }

        /// <summary>Runs to the next yield; a finished coroutine leaves the engine's list.</summary>
        internal void Step()
        {
            Engine.coroutines.Remove(this);
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); return; }
            if (!more) return;
            wait = routine.Current;
            if (wait is WaitForSeconds w) until = Time.time + w.seconds;
            frame = Time.frameCount;
            Engine.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { public bool isDone; }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent;
        /// <summary>
        /// These fields are set independently and never kept in step through the parent, unlike
        /// Unity, where position follows from localPosition and the parent chain.
        /// </summary>
        public Vector3 position, localPosition, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity, localRotation = Quaternion.identity;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Looks at direct children by exact name only; Unity's lookup also follows a
        /// slash-separated path.
        /// </summary>
        public Transform FindChild(string name) { return children.Find(c => c.name == name); }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 a = axis * (float)(Math.Sin(half) / axis.magnitude);
            return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
        }

        /// <summary>Unity's order: about z, then x, then y.</summary>
        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            double yaw = Math.Atan2(forward.x, forward.z), pitch = -Math.Asin(forward.y / forward.magnitude);
            return Euler(new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;
    }

    public static class Input
    {
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return Engine.pendingLoad = new AsyncOperation();
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    /// <summary>Kept in memory, and in the file that PLAYERPREFS names when it is set, one
    /// "key=type:value" a line.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        /// <summary>
        /// Every set rewrites the file here; Unity writes preferences to disk only on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

        static void Save()
        {
            if (string.IsNullOrEmpty(FilePath)) return;
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add(pair.Key + "=" + (pair.Value is int ? "i:" : "f:") + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Reads the saved values back, as a new start of the game does.</summary>
        internal static void Load()
        {
            values.Clear();
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int eq = line.IndexOf('=');
                string key = line.Substring(0, eq), value = line.Substring(eq + 3);
                values[key] = line[eq + 1] == 'i' ? int.Parse(value, CultureInfo.InvariantCulture) : (object)float.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Vector2 mainTextureOffset; }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        /// <summary>The clip last played, kept so that the host can show it.</summary>
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public class Renderer : Component { public Material material = new Material(); }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }
    }
}
