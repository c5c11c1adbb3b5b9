// Stand-in for the Unity engine (part of stubs/UnityEngine): the frame loop, scene loading, Instantiate,
// Time, SceneManager, Application, PlayerPrefs, Debug, Input, Resources and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One static Engine holds all objects, pending destroys, Invoke timers, coroutines and prefs,
    /// and the host drives it through Host.Frame. Each frame advances the clock, sends Start,
    /// Update, due Invokes, coroutine steps and LateUpdate, moves rigidbodies, then empties the
    /// destroy queue and swaps in a pending scene. Scene content comes from the host's BuildScene
    /// callback, after which the new active components get Awake and OnEnable. Clone copies a
    /// GameObject tree and repoints references inside it at the copies, and Reset returns all
    /// shared state to its start.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float waitUntil;
    }

    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
        internal static bool building, quit;
        internal static string pendingScene, sceneName = "";
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a script method; an exception is logged and the frame goes on, as in Unity.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); }
            catch (Exception e) { Log(e); }
            return null;
        }
        internal static void Log(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
        static object Message(Component c, string name) { return Call(c, FindMethod(c.GetType(), name), null); }

        internal static void Activate(Component c)
        {
            if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Message(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !b.live && c.gameObject.activeInHierarchy)
            {
                b.live = true;
                if (c is MonoBehaviour) Message(c, "OnEnable");
            }
            c.OnActivated();
        }
        internal static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                if (c is MonoBehaviour) Message(c, "OnDisable");
            }
        }
        internal static void Propagate(GameObject go, bool on, bool top = true)
        {
            if (!go.active && !top) return;
            if (!on) routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (var c in go.comps.ToList()) { if (on) Activate(c); else Deactivate(c); }
            foreach (Transform child in go.transform) Propagate(child.gameObject, on, false);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Step(co);
            return co;
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Log(e); more = false; }
            if (!more) routines.Remove(co);
            else if (co.routine.Current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
        }
        static bool Ready(Coroutine co)
        {
            object y = co.routine.Current;
            if (y is WaitForSeconds) return Time.time >= co.waitUntil - 1e-4f;
            if (y is WWW www) return www.isDone;
            // Any other yield, null or a Coroutine included, counts as ready here. A routine that
            // yields null, even one started earlier in the same frame, can resume in that frame,
            // and yielding a Coroutine does not wait for it. Unity resumes after null on the next
            // frame and waits for a yielded Coroutine to finish.
            return true;
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) Repoint(pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Propagate(copy, true);
            return map[original];
        }
        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = (GameObject)source.RawCopy();
            go.comps = new List<Component>();
            go.keep = false;
            map[source] = go;
            objects.Add(go);
            foreach (var c in source.comps)
            {
                var cc = (Component)c.RawCopy();
                cc.gameObject = go;
                cc.awoken = false;
                if (cc is Behaviour b) b.live = false;
                if (cc is MonoBehaviour mb) mb.started = false;
                go.comps.Add(cc);
                map[c] = cc;
            }
            go.transform = (Transform)map[source.transform];
            go.transform.parentT = null;
            go.transform.children = new List<Transform>();
            foreach (Transform child in source.transform)
            {
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentT = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }
        // Points references inside the copy (fields, arrays, lists) at the copy's objects.
        static void Repoint(Object target, Dictionary<Object, Object> map)
        {
            for (var t = target.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(target, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var m)) na.SetValue(m, i);
                        f.SetValue(target, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(target, nl);
                    }
                }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go.comps.ToList()) Deactivate(c);
                foreach (var c in go.comps.ToList()) { if (c is MonoBehaviour && c.awoken) Message(c, "OnDestroy"); c.destroyed = true; }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Deactivate(c);
                if (c is MonoBehaviour && c.awoken) Message(c, "OnDestroy");
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
        }

        internal static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            var scripts = objects.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => s.live && !s.started))
            {
                s.started = true;
                if (Message(s, "Start") is IEnumerator e) StartRoutine(s, e);
            }
            foreach (var s in scripts) if (s.live) Message(s, "Update");
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.time < inv.due - 1e-4f) continue;
                if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
                Call(inv.owner, FindMethod(inv.owner.GetType(), inv.method), null);
            }
            foreach (var co in routines.ToList())
                if (routines.Contains(co) && Ready(co)) Step(co);
            foreach (var s in scripts) if (s.live) Message(s, "LateUpdate");
            // Bodies move once per frame by the scaled deltaTime. Unity steps physics on a fixed
            // timestep and sends FixedUpdate, which no script receives here.
            foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Rigidbody>()).ToList())
                body.Advance(Time.deltaTime);
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                batch.ForEach(DestroyNow);
            }
            if (pendingScene != null) LoadNow();
            // Objects are destroyed only here, so Invoke and coroutines of destroyed scripts are dropped once a frame.
            invokes.RemoveAll(i => !i.owner);
            routines.RemoveAll(r => !r.owner);
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parentT == null && !g.keep).ToList()) DestroyNow(go);
            sceneName = name;
            Time.timeSinceLevelLoad = 0;
            int first = objects.Count;
            building = true;
            try { UnityHost.Host.BuildScene?.Invoke(name); }
            finally { building = false; }
            // As Unity after deserializing a scene: Awake then OnEnable for each active component.
            foreach (var go in objects.Skip(first).ToList())
                if (go.activeInHierarchy) foreach (var c in go.comps.ToList()) Activate(c);
        }

        internal static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; go.comps.ForEach(c => c.destroyed = true); }
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); prefs.Clear();
            pendingScene = null; sceneName = ""; quit = false; building = false;
            Time.timeScale = 1; Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Input.acceleration = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only prints the address, where Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Only sets the flag that Host.QuitRequested reads, where Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quit = true; Console.WriteLine("Application.Quit"); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        // Online only when the setting UNITY_WWW_BASE points the game's server addresses somewhere.
        public static NetworkReachability internetReachability
        {
            get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WWW_BASE")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are ints held in memory and cleared by Reset. Unity keeps them in storage that
        /// outlives the run and also stores floats and strings.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Engine.prefs.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
        public static bool HasKey(string key) { return Engine.prefs.ContainsKey(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Input
    {
        public static Vector3 acceleration { get; internal set; }
    }

    public static class Resources
    {
        // A file named NAME.* in the Resources folder copied beside the build.
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            byte[] bytes = File.ReadAllBytes(file);
            Object asset = file.EndsWith(".png") ? Texture2D.FromPng(bytes) : new TextAsset(Encoding.UTF8.GetString(bytes));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> request;
        string failure;
        public string url { get; }

        // With UNITY_WWW_BASE set, the address's scheme and host are replaced by it.
        public WWW(string url)
        {
            string root = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
            if (!string.IsNullOrEmpty(root)) url = root.TrimEnd('/') + new Uri(url).PathAndQuery;
            this.url = url;
            request = url.StartsWith("file:") ? Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath)) : client.GetByteArrayAsync(url);
        }
        // The request is finished within the frame that asks, so a run does not depend on the machine's speed.
        public bool isDone { get { try { request.Wait(); } catch (AggregateException) { } return true; } }
        public string error
        {
            get
            {
                if (!isDone) return null;
                if (request.IsFaulted && failure == null) failure = request.Exception.InnerException.Message;
                return failure;
            }
        }
        public byte[] bytes { get { return isDone && !request.IsFaulted ? request.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() { return Engine.objects.Where(g => g.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}

namespace UnityHost
{
    using UnityEngine;

    // The host's own part, which Unity does with no public call.
    public static class Host
    {
        public static Action<string> BuildScene;
        public static void Frame(float seconds = 1f / 30f) { Engine.Frame(seconds); }
        public static IReadOnlyDictionary<string, int> Prefs { get { return Engine.prefs; } }
        public static void SetTilt(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static bool QuitRequested { get { return Engine.quit; } }
        public static void Reset() { Engine.Reset(); }
    }
}
