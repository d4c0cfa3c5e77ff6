// Stand-in for the Unity engine: the player loop, scene loading, time, input and saved preferences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // The player's part, which the scripts never call: the host builds the scenes and runs the frames through it.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        public static Action<int> sceneBuilder;

        internal static int s_NextLevel = -1;

        private static bool s_bBuilding;

        private static double s_Time;

        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        private static readonly Dictionary<GameObject, double> s_Doomed = new Dictionary<GameObject, double>();

        private static readonly HashSet<(GameObject, GameObject)> s_Contacts = new HashSet<(GameObject, GameObject)>();

        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        private static readonly HashSet<string> s_Errors = new HashSet<string>();

        // A new run: nothing of the last one stays but the preferences file.
        public static void Boot()
        {
            foreach (GameObject go in objects.ToArray())
                Kill(go);
            s_Coroutines.Clear();
            s_Contacts.Clear();
            s_Time = 0;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            PlayerPrefs.s_Prefs = null;
            Load(0);
        }

        // Keeps a prefab out of the scene, as an asset.
        public static GameObject Asset(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            s_Time += Time.deltaTime;
            // Coroutines are stepped here before any Update, while Unity resumes them after Update
            // in the same frame.
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                bool running = false;
                if (co.m_Owner && s_Time < co.m_ResumeAt)
                    continue;
                if (!co.m_Owner || !Run(co.m_Owner, "coroutine", () => running = Step(co)) || !running)
                    s_Coroutines.Remove(co);
            }
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.FindAll(go => go.m_bActive))
            {
                foreach (Component component in go.m_Components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled && behaviour.m_bAwake)
                        live.Add(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in live.FindAll(b => !b.m_bStarted))
            {
                behaviour.m_bStarted = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.m_bActive)
                    Call(behaviour, "Update");
            }
            // Collisions are checked once per frame after Update, whereas Unity's physics steps at
            // a fixed rate before Update.
            Collide();
            foreach (KeyValuePair<GameObject, double> doomed in new List<KeyValuePair<GameObject, double>>(s_Doomed))
            {
                if (s_Time >= doomed.Value)
                    Kill(doomed.Key);
            }
            if (s_NextLevel >= 0)
                Load(s_NextLevel);
        }

        internal static void Wake(GameObject go)
        {
            if (s_bBuilding || !go.m_bActive)
                return;
            foreach (Component component in go.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_bAwake)
                {
                    behaviour.m_bAwake = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        internal static void Destroy(GameObject go, float t)
        {
            if (!s_Doomed.ContainsKey(go))
                s_Doomed[go] = s_Time + t;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            if (Step(co))
                s_Coroutines.Add(co);
            return co;
        }

        private static bool Step(Coroutine co)
        {
            if (!co.m_Routine.MoveNext())
                return false;
            WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
            co.m_ResumeAt = s_Time + (wait != null ? wait.m_Seconds : 0);
            return true;
        }

        private static void Kill(GameObject go)
        {
            go.m_bDestroyed = true;
            foreach (Component component in go.m_Components)
                component.m_bDestroyed = true;
            objects.Remove(go);
            s_Doomed.Remove(go);
        }

        private static void Load(int level)
        {
            foreach (GameObject go in objects.FindAll(go => !go.m_bKept))
                Kill(go);
            s_NextLevel = -1;
            Application.loadedLevel = level;
            s_bBuilding = true;
            sceneBuilder(level);
            s_bBuilding = false;
            foreach (GameObject go in objects.ToArray())
                Wake(go);
        }

        // Every collider is a sphere of its radius; touching objects both get OnCollisionEnter once.
        private static void Collide()
        {
            // Any two overlapping colliders report contact with no Rigidbody, unlike Unity, where
            // OnCollisionEnter needs a non-kinematic Rigidbody on one side.
            List<Collider> bodies = objects.FindAll(go => go.m_bActive).ConvertAll(go => go.GetComponent<Collider>());
            bodies.RemoveAll(body => body == null);
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    GameObject a = bodies[i].gameObject, b = bodies[j].gameObject;
                    if ((a.transform.position - b.transform.position).magnitude >= bodies[i].radius + bodies[j].radius)
                        s_Contacts.Remove((a, b));
                    else if (s_Contacts.Add((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
        }

        private static void Touch(GameObject go, GameObject other)
        {
            foreach (Component component in go.m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour)
                    Call(behaviour, "OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        private static void Call(MonoBehaviour behaviour, string callback, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), callback);
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
                s_Methods[key] = method = key.Item1.GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Run(behaviour, callback, () => method.Invoke(behaviour, args));
        }

        // As in Unity, an exception in a script is printed (each one once) and the frame goes on.
        private static bool Run(MonoBehaviour behaviour, string callback, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                    e = e.InnerException;
                string error = behaviour.GetType().Name + "." + callback + ": " + e.GetType().Name + ": " + e.Message;
                // A message identical to one already printed is dropped, where Unity logs every
                // occurrence.
                if (s_Errors.Add(error))
                    Console.Error.WriteLine(error);
                return false;
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// A plain field here that the stub never reads, unlike Unity, where it sets the frame rate
        /// the player aims for.
        /// </summary>
        public static int targetFrameRate;

        public static int loadedLevel { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.s_NextLevel = index;
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity opens it in the browser.
            Console.WriteLine("open " + url);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static int Range(int min, int max)
        {
            return s_Random.Next(min, max);
        }
    }

    public static class Input
    {
        /// <summary>
        /// A field the host sets, not read from a real mouse as in Unity.
        /// </summary>
        public static Vector3 mousePosition;
    }

    // Kept in memory; Save() writes them to a file in the working folder, read at first use.
    public static class PlayerPrefs
    {
        private const string c_File = "PlayerPrefs.txt";

        internal static Dictionary<string, object> s_Prefs;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (s_Prefs == null)
                {
                    s_Prefs = new Dictionary<string, object>();
                    foreach (string line in File.Exists(c_File) ? File.ReadAllLines(c_File) : new string[0])
                    {
                        string[] part = line.Split('\t');
                        s_Prefs[part[0]] = part[1] == "Int32" ? int.Parse(part[2]) : part[1] == "Single" ? float.Parse(part[2], CultureInfo.InvariantCulture) : (object)part[2];
                    }
                }
                return s_Prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static string GetString(string key)
        {
            return Get(key, "");
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        /// <summary>
        /// Nothing reaches the file unless Save is called, whereas Unity also writes preferences
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pref in Prefs)
                lines.Add(pref.Key + "\t" + pref.Value.GetType().Name + "\t" + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(c_File, lines);
        }

        private static T Get<T>(string key, T fallback)
        {
            object value;
            return Prefs.TryGetValue(key, out value) && value is T found ? found : fallback;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour m_Owner;

        internal IEnumerator m_Routine;

        internal double m_ResumeAt;
    }

    // Resumes after that many seconds of scaled time.
    public class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
