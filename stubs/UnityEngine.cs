// Stand-in for the Unity engine (UnityEngine and its UI, Events, EventSystems and SceneManagement
// namespaces): a plain tree of GameObjects with Unity's life cycle, run one frame at a time by the
// host in example/ through Engine.Frame. No rendering, physics, input system or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Copies the GameObject tree field by field; fields that point inside the tree point at the
        /// copy's parts, and each copied event keeps its own listeners.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null, bool worldPositionStays = true) where T : Object
        {
            // Only a GameObject can be cloned here. Unity also takes a component and returns the
            // matching component on the cloned object.
            GameObject source = original as GameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            Copy(source.transform, copies);
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Listeners added with AddListener are copied here too, whereas in Unity
                        // only persistent listeners set in the editor survive Instantiate.
                        object value = field.GetValue(copy);
                        if (value is Object && copies.ContainsKey((Object)value))
                            field.SetValue(copy, copies[(Object)value]);
                        else if (value is UnityEventBase)
                            field.SetValue(copy, ((UnityEventBase)value).Copy());
                    }
                }
            }
            GameObject clone = (GameObject)copies[source];
            clone.name += "(Clone)";
            // Every clone is made active here, while Unity keeps the original's active state, so a
            // clone of an inactive prefab stays inactive there.
            clone.active = true;
            clone.transform.parentTransform = null;
            Engine.roots.Add(clone);
            if (parent != null)
                clone.transform.SetParent(parent, worldPositionStays);
            Engine.Wake(clone);
            return clone as T;
        }

        static void Copy(Transform t, Dictionary<Object, Object> copies)
        {
            GameObject go = (GameObject)t.gameObject.MemberwiseClone();
            copies[t.gameObject] = go;
            go.components = new List<Component>();
            foreach (Component c in t.gameObject.components)
            {
                copies[c] = (Component)c.MemberwiseClone();
                go.components.Add((Component)copies[c]);
            }
            foreach (Transform child in t.children)
                Copy(child, copies);
            ((Transform)copies[t]).children = t.children.Select(c => (Transform)copies[c]).ToList();
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null)
                return;
            if (t > 0)
            {
                Engine.Later(null, t, delegate { Destroy(obj); });
                return;
            }
            // Only a GameObject can be destroyed here, while Unity can also destroy a single
            // component. Destruction takes effect at once, so the object compares equal to null
            // right away, whereas Unity waits until the end of the frame. OnDestroy, which Unity
            // calls, is never called here.
            GameObject go = (GameObject)obj;
            Engine.Sleep(go);
            if (go.transform.parentTransform == null)
                Engine.roots.Remove(go);
            else
                go.transform.parentTransform.children.Remove(go.transform);
            List<Component> all = new List<Component>();
            go.transform.Collect(all, true);
            foreach (Component c in all)
                c.destroyed = c.gameObject.destroyed = true;
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.Live(false))
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            if (!value)
                Engine.Sleep(this);
            active = value;
            if (value)
                Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                Engine.WakeOne(component as MonoBehaviour);
            return component;
        }

        /// <summary>Finds an active object whose path of names ends with the given "a/b/c".</summary>
        public static GameObject Find(string path)
        {
            foreach (Component c in Engine.Live(false))
                if (c is Transform && ("/" + ((Transform)c).Path()).EndsWith("/" + path))
                    return c.gameObject;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<Component> all = new List<Component>();
            if (includeInactive || gameObject.activeInHierarchy)
                transform.Collect(all, includeInactive);
            return all.OfType<T>().ToArray();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent { get { return parentTransform; } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Adds local offsets only; Unity's position also applies the parents' rotation and
            // scale, which this stub does not have.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform == null)
                Engine.roots.Remove(gameObject);
            else
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p == null)
                Engine.roots.Add(gameObject);
            else
                p.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child, active or not, by its "a/b/c" path.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        public void SetAsFirstSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        public int GetSiblingIndex()
        {
            return parentTransform.children.IndexOf(this);
        }

        internal string Path()
        {
            return parentTransform == null ? gameObject.name : parentTransform.Path() + "/" + gameObject.name;
        }

        internal void Collect(List<Component> all, bool includeInactive)
        {
            if (!includeInactive && !gameObject.active)
                return;
            all.AddRange(gameObject.components);
            foreach (Transform child in children.ToArray())
                child.Collect(all, includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls neither OnEnable nor OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>
        /// Any yielded value other than WaitForSeconds, including a WWW or a nested coroutine,
        /// resumes the routine at the next frame, while Unity waits for the download or the inner
        /// coroutine. Here only destruction stops the routine; Unity also stops it when the object
        /// is deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, time, delegate { Engine.Call(this, methodName); });
        }
    }

    /// <summary>
    /// Not in Unity: the host runs the game through Frame. It also keeps the objects, the loaded
    /// scene and what waits for a later frame.
    /// </summary>
    public static class Engine
    {
        class Timer
        {
            public float due;
            public int frame;
            public MonoBehaviour owner;
            public Action action;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static AsyncOperation pending;
        internal static int scene;
        static List<Timer> timers = new List<Timer>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;
        static bool loading;

        /// <summary>Runs one frame: a pending scene load, Start, Update, then what is due.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            if (pending != null && pending.allowSceneActivation)
                Load();
            foreach (MonoBehaviour b in Live(true))
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live(true))
                if (Running(b))
                    Call(b, "Update");
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.due <= Time.time && timer.frame < frame)
                {
                    timers.Remove(timer);
                    if ((object)timer.owner == null || !timer.owner.destroyed)
                        timer.action();
                }
            }
        }

        static void Load()
        {
            scene = pending.index;
            pending = null;
            foreach (GameObject root in roots.ToArray())
                if (!root.kept)
                    Object.Destroy(root);
            int first = roots.Count;
            loading = true;
            SceneManager.builders[scene]();
            loading = false;
            foreach (GameObject root in roots.GetRange(first, roots.Count - first))
                Wake(root);
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static List<Component> Live(bool behavioursOnly)
        {
            List<Component> all = new List<Component>();
            foreach (GameObject root in roots.ToArray())
                root.transform.Collect(all, false);
            return behavioursOnly ? all.OfType<MonoBehaviour>().Cast<Component>().ToList() : all;
        }

        internal static void Wake(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                WakeOne(c as MonoBehaviour);
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (loading || b == null)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.destroyed && b.enabled && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(GameObject go)
        {
            List<Component> all = new List<Component>();
            if (go.activeInHierarchy)
                go.transform.Collect(all, false);
            foreach (MonoBehaviour b in all.OfType<MonoBehaviour>())
            {
                if (b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Messages are called by name with no arguments and their return value is dropped, so a
        /// Start written as an IEnumerator never runs its body here, whereas Unity runs it as a
        /// coroutine.
        /// </summary>
        internal static void Call(MonoBehaviour b, string name)
        {
            string key = b.GetType().FullName + "." + name;
            if (!methods.ContainsKey(key))
                methods[key] = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (methods[key] != null)
                methods[key].Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            Later(owner, wait == null ? 0f : wait.seconds, delegate { Step(owner, routine); });
        }

        internal static void Later(MonoBehaviour owner, float seconds, Action action)
        {
            timers.Add(new Timer { due = Time.time + seconds, frame = frame, owner = owner, action = action });
        }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal int index;
    }

    /// <summary>Kept in memory, read at first use from PlayerPrefs.txt beside the program and written there by Save.</summary>
    public static class PlayerPrefs
    {
        static string file = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                            values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // A stored value that is not a number throws here; Unity returns defaultValue when the
            // key holds another type.
            return Values.ContainsKey(key) ? int.Parse(Values[key]) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>
        /// Nothing is written unless Save is called, whereas Unity also writes PlayerPrefs when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(v => v.Key + "\t" + v.Value));
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return Dot(a - b, a - b) < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        /// <summary>
        /// A critically damped spring toward target that stops there rather than overshoot, and
        /// arrives once within a thousandth of it.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unity's version also limits the speed by maxSpeed and raises smoothTime to a small
            // minimum, while here smoothTime is used as given, so zero gives an infinite omega.
            // Unity has no snap to target when close and stops at target only on overshoot.
            float omega = 2f / smoothTime, x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            Vector3 output = target + (change + temp) * decay;
            if (Dot(target - current, output - target) > 0 || Dot(output - target, output - target) < 1e-6f)
            {
                currentVelocity = new Vector3();
                return target;
            }
            return output;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static bool operator ==(Color c, Color d)
        {
            return new Vector3(c.r - d.r, c.g - d.g, c.b - d.b) == new Vector3() && Math.Abs(c.a - d.a) < 1e-5f;
        }

        public static bool operator !=(Color c, Color d)
        {
            return !(c == d);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect and pivot are dropped here, while a Unity sprite keeps them.
            return new Sprite { texture = texture };
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop is called, while in Unity it turns false once the
            // clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("[browser] " + url);
        }
    }

    public static class Resources
    {
        /// <summary>Reads a file of Resources/ beside the program, named as path with any extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
            // Always makes a TextAsset, so asking for any other type gives null here, while Unity
            // returns the asset of the requested type.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>Reads http, https and file addresses and paths beside the program, at once.</summary>
    public class WWW
    {
        static HttpClient client = new HttpClient();
        public string text, error;
        public Texture2D texture = new Texture2D { width = 8, height = 8 };

        public WWW(string url)
        {
            try
            {
                byte[] bytes = url.StartsWith("http") ? client.GetByteArrayAsync(url).Result
                    : File.ReadAllBytes(url.StartsWith("file:") ? new Uri(url).LocalPath : System.IO.Path.Combine(AppContext.BaseDirectory, url));
                text = Encoding.UTF8.GetString(bytes);
                if (bytes.Length > 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                    texture = new Texture2D { width = bytes[18] << 8 | bytes[19], height = bytes[22] << 8 | bytes[23] };
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    /// <summary>The sign-in and the leaderboard that PlayGamesPlatform.Activate puts here.</summary>
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.ContainsKey(board) || scores[board] < score)
                scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard] best scores:");
            foreach (KeyValuePair<string, long> score in scores)
                Console.WriteLine("[leaderboard] " + score.Key + ": " + score.Value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        bool on = true;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        internal UnityEventBase Copy()
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<Delegate>(calls);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public GameObject pointerDrag;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        public GameObject[] GetRootGameObjects()
        {
            // Returns every root, including objects kept across scene loads; in Unity those live
            // in a separate scene and are not roots of the active one.
            return Engine.roots.ToArray();
        }
    }

    /// <summary>The host sets one builder per build index; a scene loads at the next frame.</summary>
    public static class SceneManager
    {
        public static Action[] builders;

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // Unity's asynchronous load can take several frames and reports progress. Here it
            // completes at the next frame, or at the first frame after allowSceneActivation
            // becomes true.
            Engine.pending = new AsyncOperation { index = sceneBuildIndex };
            return Engine.pending;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.scene };
        }
    }
}
