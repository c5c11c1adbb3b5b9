// Shared by the tests: starts the game as the example does, runs player commands, captures the log.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityHost;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so every test gets a fresh log, a Host.Reset and a
/// boot to the splash scene. The assembly attribute turns off parallel runs, because Console.SetOut
/// and the game's statics are shared by the whole process.
/// </summary>
public abstract class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    protected string Log => log.ToString();

    /// <summary>
    /// The console is redirected before Boot so that output written during the splash start already
    /// lands in Log.
    /// </summary>
    protected Game() { Console.SetOut(log); Host.Reset(); Boot(); }
    /// <summary>
    /// Clearing UNITY_WWW_BASE keeps a promo address set by Server from leaking into the next test.
    /// </summary>
    public void Dispose() { Console.SetOut(console); Environment.SetEnvironmentVariable("UNITY_WWW_BASE", null); }

    // The start, with the statics a new run would have.
    protected static void Boot()
    {
        // These statics outlive a test, so each one is set back to the value a fresh process would
        // start with.
        IngameUiManager.startGame = IngameUiManager.Back = false;
        ReadXML.rateme_text = ReadXML.rateme_id = ReadXML.crossPromoLink = ReadXML.downloadNow_gotolink = null;
        ReadXML.imgdownloadnow = null;
        LevelSelectionScript.levelIndexNo = GameEnums.currentLevel = 0;
        JoystickMobile.delta = Vector2.zero;
        Host.BuildScene = Scenes.Build;
        Load("Splash");
    }

    // Points the game's promo address at stubs/promo-server.
    protected static void Server()
    {
        // The search climbs parent folders from the test binaries until one holds
        // stubs/promo-server.
        var d = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(d, "stubs", "promo-server"))) d = Path.GetDirectoryName(d);
        Environment.SetEnvironmentVariable("UNITY_WWW_BASE", "file://" + Path.Combine(d, "stubs", "promo-server"));
    }

    protected static void Load(string scene) { SceneManager.LoadScene(scene); Host.Frame(); }
    /// <summary>
    /// Each line goes to Commands.Run in order, so a sequence such as "wait 1" then "click
    /// SplashScript StartGame false" acts like a player waiting and then clicking.
    /// </summary>
    protected static void R(params string[] lines) { foreach (var l in lines) Commands.Run(l); }
    protected static void ToUpgrade() { R("wait 1", "click SplashScript StartGame false", "wait 1", "click MenuUi buttoClick TapToContinue", "wait 1.5"); }
    /// <summary>
    /// ToLevels goes splash, menu, upgrade and then presses play, leaving the level selection scene
    /// open after 1.5 seconds.
    /// </summary>
    protected static void ToLevels() { ToUpgrade(); R("click UpgradeScript onButtonClick playBtn", "wait 1.5"); }
    // 'P': level N played from the start through the clicks, intro done.
    protected static void Play(int level = 1)
    {
        ToLevels();
        R("click LevelSelectionScript ProcessLevel " + level, "click LevelSelectionScript buttoClick nextBtn", "wait 5",
          "click IngameUiManager introluna", "click IngameUiManager story", "click IngameUiManager enableIngameUI");
    }

    // An object of the scene by name or path (a/b), active or not; null when there is none.
    protected static GameObject O(string path)
    {
        // The first part may match at any depth in any root, inactive ones included; each later
        // part must be a direct child. For "Pause/resumeBtn", the first object named Pause is
        // found, then its child resumeBtn. A missing part makes the whole result null.
        var p = path.Split('/');
        var t = SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).FirstOrDefault(x => x.name == p[0]);
        foreach (var n in p.Skip(1)) t = t?.Find(n);
        return t?.gameObject;
    }
    /// <summary>
    /// O gives null for a missing path, so C and the helpers built on it throw instead of returning
    /// a default.
    /// </summary>
    protected static T C<T>(string path) { return O(path).GetComponent<T>(); }
    protected static string Txt(string path) { return C<Text>(path).text; }
    /// <summary>
    /// activeSelf is read, so an object under an inactive parent can still count as on.
    /// </summary>
    protected static bool On(string path) { return O(path).activeSelf; }
    // "1" or "0" for each named object being active.
    protected static string Ons(string paths) { return string.Concat(paths.Split(' ').Select(p => On(p) ? "1" : "0")); }
    protected static string Sprites(string paths) { return string.Join(" ", paths.Split(' ').Select(p => C<Image>(p).sprite.name)); }
    protected static int P(string key) { return PlayerPrefs.GetInt(key); }
    /// <summary>
    /// For "once1 level1" with both keys unset this gives "once1=0 level1=0".
    /// </summary>
    protected static string Keys(string keys) { return string.Join(" ", keys.Split(' ').Select(k => k + "=" + P(k))); }
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static float Fill => IngameUiManager.instance.healthFillBar.fillAmount;
    protected static Animator Diver => C<Animator>("Diver");
    protected static Vector3 Pos(string path) { return O(path).transform.position; }
    /// <summary>
    /// The distance must be strictly below within.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) { Xunit.Assert.True(Vector3.Distance(expected, actual) < within, expected + " vs " + actual); }
}
