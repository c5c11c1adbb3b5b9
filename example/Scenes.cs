// Builds each scene in code, as Unity would load it: the scripts, blank placeholders for the fields a scene
// fills, and the tags, hierarchies and inspector numbers the scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using RALNEVAN.LowPolyCharacterPack;

/// <summary>
/// Program hands Build to Host as BuildScene. Order matters throughout: arrays are sized and
/// hand-made objects are assigned before Fill, which fills only what is empty, while Off, Zero and
/// tags come after it, because they touch objects that Fill creates.
/// </summary>
public static class Scenes
{
    // Stands in for a Button whose onClick sets a GameObject (in)active, wired in the inspector.
    public class SetActiveOnClick : MonoBehaviour
    {
        public GameObject target;
        public bool value;
        /// <summary>
        /// Commands.Click finds Click by reflection, so "click RewardsBtn Click" in the Upgrade
        /// scene shows the share popup.
        /// </summary>
        public void Click() { target.SetActive(value); }
    }

    /// <summary>
    /// One goal per level: entry i is shown as the second info line of level i + 1.
    /// </summary>
    static readonly string[] goals = { "Eat the food", "Find the treasure box", "Find the star fish", "Find the flash light",
        "Find half of the map", "Open the gear", "Find the gun", "Find the gold", "Find the big oxygen tank", "Feed the shark, take the key" };

    public static void Build(string name)
    {
        // Every scene gets this camera, tagged MainCamera so Camera.main finds it, along with a
        // GameManager and a SoundManager.
        var cam = Go("Main Camera", null, typeof(Camera), typeof(AudioListener));
        cam.tag = "MainCamera";
        Go("GameManager", null, typeof(GameManager));
        Fill(Add<SoundManager>("SoundManager"));
        switch (name)
        {
            case "Splash": Splash(); break;
            case "Menu": Menu(); break;
            case "Upgrade": Upgrade(); break;
            case "LevelSelection": LevelSelection(); break;
            case "Loading":
                Fill(Ui<LoadingScript>("LoadingScript"));
                Ui<LoadingRotate>("LoadingRotate");
                Ui<loadingWheel>("loadingWheel");
                break;
            default: if (name.StartsWith("level")) Level(cam); break;
        }
    }

    static void Splash()
    {
        Add<SplashScript>("SplashScript");
        var x = Fill(Ui<ReadXML>("ReadXML"));
        x.game_id = 1;
        // Fill made both objects under ReadXML; the cross image is moved into the popup, which
        // then starts hidden.
        x.crossImageSprite.transform.SetParent(x.CrossPopUp.transform, false);
        Off(x.CrossPopUp);
        // This script hands these ids to the ad classes, and their LoadAd gets no ad for an empty
        // id.
        var ads = Add<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript");
        ads.bannerAdUnitId = "ca-app-pub-0000000000000000/0000000001";
        ads.interstitialAdUnitId = "ca-app-pub-0000000000000000/0000000002";
        // No rewarded ad unit is set, so rewarded videos come from Unity Ads, which credits the +200.
    }

    static void Menu()
    {
        var m = Ui<MenuUi>("MenuUi");
        // Fill only fills entries of an array that already exists, so the size comes first: the
        // sixteen empty slots become the objects menuUI[0] to menuUI[15], which Off can then
        // reach.
        m.menuUI = new GameObject[16];
        Fill(m);
        Off(m.Exit, m.menuUI[6], m.menuUI[11], m.menuUI[12]);
        var s = Fill(Ui<MainStoryPage>("MainStoryPage"));
        Off(s.storybg, s.storybg2, s.luna);
    }

    static void Upgrade()
    {
        var u = Ui<UpgradeScript>("UpgradeScript");
        u.truckModel = new GameObject[5];
        u.truckPrice = new[] { 0, 1000, 2000, 3000, 5000 };
        // NEC is assigned before Fill, which keeps any field already holding an object, so it
        // stays this Text object.
        u.NEC = Go("NEC", u.transform, typeof(RectTransform), typeof(Text));
        u.NEC.transform.localPosition = new Vector3(0, 900, 0);
        Fill(u);
        Off(u.truckModel, u.truckInfo, u.fortuneWheel, u.upgradeUI[2], u.upgradeUI[3], u.upgradeUI[4]);
        var share = Fill(Ui<SharePopUpAnimation>("SharePopUpAnimation"));
        Button("RewardsBtn", u.transform, share.gameObject, true);
        Off(share.gameObject);
    }

    static void LevelSelection()
    {
        var l = Ui<LevelSelectionScript>("LevelSelectionScript");
        l.levelTab = new GameObject[10];
        l.activeLevel = new GameObject[10];
        // Level 3, for example, shows "Level 3", "Find the star fish" and "Watch your oxygen".
        l.levelNo = Enumerable.Range(0, 10).Select(i => new Levels { levelInfoText = new[] { "Level " + (i + 1), goals[i], "Watch your oxygen" } }).ToArray();
        l.levelInfoText = Enumerable.Range(0, 3).Select(i => Go("levelInfoText[" + i + "]", l.transform, typeof(RectTransform), typeof(Text))).ToArray();
        l.StorePopUp = Go("StorePopUp", l.transform, typeof(RectTransform));
        Fill(Ui<Purchaser>("Purchaser", l.StorePopUp.transform));
        Button("StoreCloseBtn", l.StorePopUp.transform, l.StorePopUp, false);
        Fill(l);
        // Scaled to zero, so the panel stays active but shows nothing.
        l.levelSelectionUI[1].transform.localScale = Vector3.zero;
        Off(l.StorePopUp, l.levelSelectionUI[2], l.levelSelectionUI[4], l.levelSelectionUI[5], l.levelInfoText);
    }

    static void Level(GameObject cam)
    {
        cam.AddComponent<SmoothFollow>();
        var p = Go("Player", null, typeof(CharacterController), typeof(PlayerControl), typeof(jetPlane));
        p.tag = "Player";
        var diver = Go("Diver", p.transform, typeof(Animator));
        Off(Go("DeadDiver", p.transform, typeof(Animator)));
        var pc = p.GetComponent<PlayerControl>();
        // These fields are set before Fill so that it keeps them; Fill supplies the remaining
        // object fields.
        pc.controller = p.GetComponent<CharacterController>();
        pc.thisTranfrom = p.transform;
        pc.bodyTranfrom = diver.transform;
        pc.playerAnim = diver;
        pc.MinYlimit = -100; pc.MaxYlimit = 100;
        pc.HorizontalSpeed = pc.VerticalSpeed = 1;
        pc.engineSmokeParticles = new ParticleSystem[2];
        Fill(pc);
        Off(pc.SpeedParticle);
        pc.OxygenCollectPartical.tag = "OxygenCollect"; pc.Current.tag = "Shock"; pc.Blood.tag = "Blood"; pc.FlashLight.tag = "light";
        pc.OxygenCollectPartical.AddComponent<ParticleSystem>();

        var m = Ui<IngameUiManager>("IngameUiManager");
        m.player = p;
        // Five characters, indexes 0 to 4, sit under Diver. Both fields share one array, and the
        // two timer arrays hold one value per character.
        m.players = m.playerss = Enumerable.Range(0, 5).Select(i => Go("Character" + i, diver.transform, typeof(Animator))).ToArray();
        m.playerOxygenTankTimmer = new[] { 5, 6, 7, 8, 10 };
        m.playerReloadTime = new[] { 5, 4, 4, 3, 2 };
        var pause = Popup<Pause>(m);
        var fail = Popup<LevelFailScript>(m);
        m.PauseMenu = pause.gameObject;
        m.levelFailPopUP = fail.gameObject;
        var done = Popup<levelCompleteScript>(m);
        m.FinishMenu = done.gameObject;
        Off(done.stars);
        // These are scaled to zero rather than deactivated, so they stay active but cannot be
        // seen.
        Zero(pause.PauseMenu, pause.homeBtn, pause.retryBtn, pause.resumeBtn, fail.levelfailedPopUp, fail.retryBtn, fail.homeBtn, done.levelUpPopUp, done.bugal, done.levelCompleteBtn);
        m.JoyStick = Go("JoystickMobile", m.transform, typeof(RectTransform), typeof(Image), typeof(JoystickMobile));
        m.JoyStick.transform.position = new Vector3(100, 100, 0);
        // Joy is the stick's first child, which JoystickMobile moves as its knob. With the stick
        // at (100, 100) and a radius of 100, "drag 150 100" gives an offset of (50, 0) and a delta
        // of (-0.5, 0).
        m.Joy = Go("Joy", m.JoyStick.transform, typeof(RectTransform), typeof(Image));
        m.Tray = Go("Tray", m.transform, typeof(RectTransform), typeof(Animator));
        m.bloodEffect = Go("bloodEffect", m.transform, typeof(RectTransform), typeof(Animator));
        m.Food = Go("Food");
        m.Food.transform.position = new Vector3(0, -5, 40);
        // Projectiles are built under Prefabs, which is deactivated afterwards, so GunBullets'
        // Start, which pushes the bullet and plays a sound, does not run on these templates.
        var prefabs = Go("Prefabs");
        m.StarFishForAttack = Projectile<StarFishAddForce>("StarFishForAttack", prefabs.transform);
        m.BulletAttack = Projectile<GunBullets>("BulletAttack", prefabs.transform);
        Fill(m);
        Off(prefabs, m.players, m.ingameUI, m.UpgreadPopUp, m.Food, m.Help, m.SpotLight, m.storybg, m.targetBg, m.gameScene);
        m.FoodActiveButton.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        m.HelpUi.tag = "HelpUi"; m.TiltPop.tag = "Tilt"; m.JoyStickPop.tag = "JoyStick"; m.OxyPopUp.tag = "OxyPopUp"; m.DirectionalLight.tag = "Directional";

        var shark = Go("Shark");
        shark.tag = "Shark";
        Fish(shark, new Vector3(20, -5, 40));
        Enemy("Fish", new Vector3(-15, 0, 25));
        Enemy("CurrentFish", new Vector3(15, 0, 50));
        Fish(Go("MerMan", null, typeof(BoxCollider), typeof(MerMan)), new Vector3(0, 0, 60));
        var spikes = Add<Spikes>("Spikes");
        spikes.movespeed = 1; spikes.time = 2;
        var stones = Add<FallingStones>("FallingStones");
        foreach (var n in new[] { "Stone1", "Stone2", "Stone3", "SuddenIronBall" })
        {
            var body = Go(n, stones.transform, typeof(Rigidbody)).GetComponent<Rigidbody>();
            // Each stone is held at (0, 30, 80) without gravity until FallingStones.drop finds it
            // by name and lets it fall.
            body.isKinematic = true; body.useGravity = false;
            body.transform.position = new Vector3(0, 30, 80);
        }
        var gc = Add<GameController>("GameController");
        for (int i = 1; i <= 3; i++)
        {
            var t = Go("Target" + i).transform;
            // The targets alternate sides 30 units apart: Target1 at (15, -5, 30), Target2 at
            // (-15, -5, 60) and Target3 at (15, -5, 90), added in that order.
            t.position = new Vector3(i % 2 == 0 ? -15 : 15, -5, 30 * i);
            gc._pos.Add(t);
        }
        Add<PointerScript>("PointerScript").transform.position = new Vector3(0, 2, 0);
        Go("NotificationHandler", null, typeof(BoxCollider), typeof(NotificationHandler)).GetComponent<NotificationHandler>()
            .notificationText = "Collect the oxygen tanks on the way!";
        foreach (var n in new[] { "Gear1", "Level5Gear" })
        {
            // The gear's objects from Fill go under a separate "<name>Objects" object; the first
            // starts hidden, and the second gets a disabled Animator.
            var gear = Fill(Add<LevelObjectsScript>(n), Go(n + "Objects").transform);
            Off(gear.levelObj[0]);
            gear.levelObj[1].AddComponent<Animator>().enabled = false;
        }
        Add<Rotator>("Rotator").rotationVector = new Vector3(0, 45, 0);
        Go("RealtimeReflection", null, typeof(ReflectionProbe), typeof(RealtimeReflection));
        Go("RealtimeReflection1", null, typeof(ReflectionProbe), typeof(RealtimeReflection1));
        Go("WFX_AutoDestructShuriken", null, typeof(ParticleSystem), typeof(WFX_AutoDestructShuriken)).GetComponent<ParticleSystem>().duration = 10;
    }

    static T Popup<T>(Component under) where T : Component
    {
        var c = Fill(Ui<T>(typeof(T).Name, under.transform));
        Off(c.gameObject);
        return c;
    }

    static GameObject Projectile<T>(string name, Transform under) where T : Component
    {
        var g = Go(name, under, typeof(Rigidbody), typeof(BoxCollider), typeof(T));
        g.GetComponent<Rigidbody>().useGravity = false;
        Fill(g.GetComponent<T>());
        // Each child that Fill made on the projectile, such as GunBullets' particle objects, gets
        // a ParticleSystem and starts inactive.
        foreach (Transform fx in g.transform) { fx.gameObject.AddComponent<ParticleSystem>(); Off(fx.gameObject); }
        return g;
    }

    // A fish with FishScript patrolling two waypoints.
    static void Fish(GameObject fish, Vector3 at)
    {
        fish.transform.position = at;
        var f = fish.AddComponent<FishScript>();
        // The path is a root object rather than a child of the fish, so its waypoints stay put
        // while the fish moves.
        f.wayPointMainObj = Go(fish.name + "Path");
        // Point0 sits 5 units to the left and Point1 5 units to the right; for example, the shark
        // at (20, -5, 40) gets (15, -5, 40) and (25, -5, 40).
        for (int i = 0; i < 2; i++) Go("Point" + i, f.wayPointMainObj.transform).transform.position = at + new Vector3(10 * i - 5, 0, 0);
    }

    // An enemy fish: its collider (tag Enemy) sits two levels under the fish.
    static void Enemy(string name, Vector3 at)
    {
        var fish = Go(name);
        Go(name + "Collider", Go(name + "Body", fish.transform).transform, typeof(BoxCollider)).tag = "Enemy";
        Fish(fish, at);
    }

    static void Button(string name, Transform under, GameObject target, bool value)
    {
        var b = Ui<SetActiveOnClick>(name, under);
        b.gameObject.AddComponent<Image>();
        b.target = target; b.value = value;
    }

    // Fills each empty public field of a placeholder type (arrays: each empty entry) with a placeholder
    // object named after the field, under the given parent (default: the script's object).
    static T Fill<T>(T c, Transform under = null) where T : Component
    {
        under = under ?? c.transform;
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Only GameObject, Sprite and non-MonoBehaviour component fields are filled, such as
            // Transform, AudioSource or Animator. Script fields and UI fields like Text or Image,
            // which are MonoBehaviours, are left alone.
            if (t != typeof(GameObject) && t != typeof(Sprite) && !(typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))) continue;
            // An array field that is null is skipped, and within an array only empty entries are
            // replaced; the "as Object" test also treats destroyed Unity objects as empty.
            if (f.GetValue(c) is Array a)
            {
                for (int i = 0; i < a.Length; i++) if (!(a.GetValue(i) as Object)) a.SetValue(Make(f.Name + "[" + i + "]", t, under), i);
            }
            else if (!f.FieldType.IsArray && !(f.GetValue(c) as Object)) f.SetValue(c, Make(f.Name, t, under));
        }
        return c;
    }

    static object Make(string name, Type t, Transform under)
    {
        if (t == typeof(Sprite)) return Sprite(name);
        if (t == typeof(AudioSource) && !name.EndsWith("Sound")) name += "Sound"; // keeps "Oxygen", "MerMan"... for the level's objects
        // Under a UI object, the new object gets a RectTransform, and a GameObject field also gets
        // an Image whose sprite shares the object's name.
        bool ui = under is RectTransform;
        var g = Go(name, under, ui ? typeof(RectTransform) : typeof(Transform));
        // A Transform field reuses the new object's own transform, because GetComponent finds it
        // before AddComponent is tried.
        var c = t == typeof(GameObject) ? (ui ? g.AddComponent<Image>() : null) : g.GetComponent(t) ?? g.AddComponent(t);
        if (c is Image i) i.sprite = Sprite(name);
        // A one-second mono clip: 44100 samples at 44100 Hz.
        if (c is AudioSource s) s.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return t == typeof(GameObject) ? g : c;
    }

    static Sprite Sprite(string name)
    {
        var s = UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// Items must be non-null GameObjects or GameObject arrays; any other type fails the cast.
    /// </summary>
    static IEnumerable<GameObject> All(object[] items) { return items.SelectMany(x => x is GameObject[] a ? a : new[] { (GameObject)x }); }
    static void Off(params object[] items) { foreach (var g in All(items)) g.SetActive(false); }
    static void Zero(params object[] items) { foreach (var g in All(items)) g.transform.localScale = Vector3.zero; }

    static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var g = new GameObject(name, types);
        // With worldPositionStays false, the object keeps its zero local position, so it starts at
        // its parent's origin.
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }
    static T Add<T>(string name, Transform parent = null) where T : Component { return Go(name, parent, typeof(T)).GetComponent<T>(); }
    /// <summary>
    /// The RectTransform makes the object a UI element, so the objects that Fill makes under it
    /// become UI elements too.
    /// </summary>
    static T Ui<T>(string name, Transform parent = null) where T : Component { return Go(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>(); }
}
