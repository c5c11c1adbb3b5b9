// The player's commands, one a line: time passing, button presses, physics contacts, touches, tilt, and looking at the scene.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// Click, contact and stick commands end with Host.Frame, so their effects run for one frame before
/// the next line is read; tilt, show and prefs advance no frame.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Printed for an unknown command and for missing or malformed arguments.
    /// </summary>
    const string Usage = "commands: wait SECONDS | click OBJECT METHOD [ARG] | enter|stay|exit OBJECT OTHER | drag X Y | release | tilt X Y Z | show [OBJECT] | prefs | quit";

    // Runs one command; false on quit or when the game asked to quit.
    public static bool Run(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return !Host.QuitRequested;
        // rest(i) rejoins the words from i onward with single spaces, or gives null when there are
        // none; for example, "click Btn Say hi there" passes "hi there".
        string rest(int i) => a.Length > i ? string.Join(" ", a.Skip(i)) : null;
        try
        {
            switch (a[0])
            {
                case "wait":
                    // Runs thirty frames per second of argument, rounded: "wait 0.5" runs 15
                    // frames and "wait 0" runs none. The loop stops early once the game asks to
                    // quit.
                    for (int i = (int)Math.Round(F(a[1]) * 30); i > 0 && !Host.QuitRequested; i--) Host.Frame();
                    break;
                case "click": Click(a[1], a[2], rest(3)); Host.Frame(); break;
                case "enter": case "stay": case "exit": Contact("OnTrigger" + char.ToUpper(a[0][0]) + a[0].Substring(1), a[1], a[2]); Host.Frame(); break;
                case "drag": case "release":
                    var stick = Object.FindObjectOfType<JoystickMobile>();
                    if (!stick) { Console.WriteLine("no joystick in this scene"); break; }
                    if (a[0] == "drag") stick.OnDrag(new PointerEventData { position = new Vector2(F(a[1]), F(a[2])) });
                    else stick.OnPointerUp(new PointerEventData());
                    Host.Frame();
                    break;
                case "tilt": Host.SetTilt(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
                case "show": Show(rest(1)); break;
                case "prefs":
                    foreach (var kv in Host.Prefs.OrderBy(k => k.Key, StringComparer.Ordinal)) Console.WriteLine(kv.Key + " = " + kv.Value);
                    break;
                case "quit": return false;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException) { Console.WriteLine(Usage); }
        return !Host.QuitRequested;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // A button press: METHOD (any access level) on each script of the active object, ARG converted to its parameter type.
    static void Click(string name, string method, string arg)
    {
        var g = GameObject.Find(name);
        if (!g) { Console.WriteLine("no active object " + name); return; }
        bool found = false;
        foreach (var mb in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = null;
            // Walks from the script's own type up to, but not into, MonoBehaviour, looking only at
            // declared members. A subclass's method therefore wins over its base's, and Unity's
            // own methods never match. Only methods with zero or one parameter qualify.
            for (var t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) continue;
            found = true;
            var ps = m.GetParameters();
            try
            {
                // A method that returns IEnumerator is started as a coroutine on that script, so
                // its waits run over later frames.
                if (m.Invoke(mb, ps.Length == 0 ? null : new[] { Arg(arg, ps[0].ParameterType) }) is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }
        // Every script that has the method gets called; found only tells whether at least one did.
        if (!found) Console.WriteLine(name + " has no method " + method);
    }

    static object Arg(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t == typeof(GameObject)) return GameObject.Find(s);
        if (typeof(Component).IsAssignableFrom(t)) return GameObject.Find(s)?.GetComponent(t);
        // Other types are converted from text with invariant culture. A missing ARG becomes "", so
        // an int parameter gets FormatException and Run prints usage, while "3" gives 3.
        return Convert.ChangeType(s ?? "", t, CultureInfo.InvariantCulture);
    }

    // A physics contact of OBJECT with OTHER's collider; OTHER is made bare where the scene has none.
    static void Contact(string message, string name, string other)
    {
        var g = GameObject.Find(name);
        if (!g) { Console.WriteLine("no active object " + name); return; }
        var o = GameObject.Find(other);
        // A missing OTHER is made bare at OBJECT's position and stays in the scene, so later
        // contacts with that name find it again.
        if (!o)
        {
            o = new GameObject(other);
            o.transform.position = g.transform.position;
        }
        // Uses OTHER's own collider, or adds a BoxCollider if it has none; DontRequireReceiver
        // lets an object with no trigger handler take the message without error.
        g.SendMessage(message, o.GetComponent<Collider>() ?? o.AddComponent<BoxCollider>(), SendMessageOptions.DontRequireReceiver);
    }

    static void Show(string name)
    {
        if (name == null)
        {
            foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Tree(t, 0, false);
            return;
        }
        // A named object is looked for among active objects first, then among all descendants of
        // the active scene's roots, inactive ones included; it then prints together with its
        // inactive children.
        var g = GameObject.Find(name) ?? SceneManager.GetActiveScene().GetRootGameObjects()
            .SelectMany(r => r.GetComponentsInChildren<Transform>(true)).FirstOrDefault(t => t.name == name)?.gameObject;
        if (g) Tree(g.transform, 0, true); else Console.WriteLine("no object " + name);
    }

    static void Tree(Transform t, int depth, bool all)
    {
        var g = t.gameObject;
        var sb = new StringBuilder(new string(' ', 2 * depth) + g.name);
        if (!g.activeSelf) sb.Append(" (inactive)");
        if (g.tag != "Untagged") sb.Append(" #" + g.tag);
        // The tests use local values, but position and rotation print in world space.
        if (t.localPosition != Vector3.zero) sb.Append(" pos" + t.position);
        if (t.localRotation != Quaternion.identity) sb.Append(" rot" + t.eulerAngles);
        if (t.localScale != Vector3.one) sb.Append(" scale" + t.localScale);
        foreach (var c in g.GetComponents<Component>()) sb.Append(Describe(c));
        Console.WriteLine(sb);
        foreach (Transform child in t) if (all || child.gameObject.activeSelf) Tree(child, depth + 1, all);
    }

    static string Describe(Component c)
    {
        // Case order matters here: Text and Image are MonoBehaviours, so if they came after the
        // MonoBehaviour case they would print as [Text] or [Image].
        switch (c)
        {
            case Text x: return " text \"" + x.text + "\"";
            // The sprite's name is left out when it equals the object's name, as with the objects
            // Scenes.Make names after their field; an unnamed sprite shows its texture size
            // instead, such as 64x64.
            case Image x: return " image(fill " + N(x.fillAmount) + ", colour " + N(x.color.r) + "/" + N(x.color.g) + "/" + N(x.color.b) + "/" + N(x.color.a)
                + (!x.sprite || x.sprite.name == c.name ? "" : x.sprite.name != "" ? ", sprite " + x.sprite.name
                    : x.sprite.texture ? ", sprite " + x.sprite.texture.width + "x" + x.sprite.texture.height : ", sprite without texture") + (x.enabled ? "" : ", disabled") + ")";
            case Animator x:
                var parts = new[] { x.enabled ? null : "disabled", x.LastTrigger == null ? null : "trigger " + x.LastTrigger, x.CurrentState == null ? null : "state " + x.CurrentState }
                    .Concat(x.Floats.Select(kv => kv.Key + " " + N(kv.Value))).Where(s => s != null);
                return " animator(" + string.Join(", ", parts) + ")";
            case AudioSource x: return " audio(" + (x.clip ? x.clip.name : "") + (x.mute ? ", muted" : "") + (x.isPlaying ? ", playing" : "")
                + (x.LastOneShot != null ? ", one-shots " + x.OneShots + ", last " + x.LastOneShot : "") + ")";
            case AudioListener x: return x.enabled ? " listener" : " listener(disabled)";
            case iTween _: return "";
            case MonoBehaviour x: return " [" + x.GetType().Name + (x.enabled ? "" : ", disabled") + "]";
            default: return "";
        }
    }

    /// <summary>
    /// Adding 0f turns -0 into 0, so "-0" never prints. "0.##" keeps at most two decimals and drops
    /// trailing zeros: 0.5 gives "0.5", 1 gives "1" and 0.123 gives "0.12".
    /// </summary>
    static string N(float f) { return (f + 0f).ToString("0.##", CultureInfo.InvariantCulture); }
}
