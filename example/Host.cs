// The console start: it plays the host's part of the Unity engine for the game's scripts. It builds
// the two scenes, takes the player's taps and keys and the physics engine's contacts as typed
// commands, runs the frames and prints what the screen holds.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Each frame advances the game by one thirtieth of a second of unscaled time, and the wait
    /// command divides its seconds by this.
    /// </summary>
    const float FrameTime = 1 / 30f;

    public static void Main(string[] args)
    {
        // The platform is picked only when "--platform Name" are the first two arguments, and an
        // unknown name throws before any scene is built; otherwise the game runs as on Android.
        Start(args.Length > 1 && args[0] == "--platform" ? Enum.Parse<RuntimePlatform>(args[1]) : RuntimePlatform.Android);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) Do(line);
        // Quit writes the player prefs to disk, so progress is kept even when input simply runs
        // out.
        if (!Application.hasQuit) Application.Quit();
    }

    /// <summary>
    /// Registers the menu as scene 0 and the driving level as scene 1, then loads the menu.
    /// </summary>
    public static void Start(RuntimePlatform platform)
    {
        Application.platform = platform;
        // Both builders must be registered before any load, because LoadLevel looks the index up
        // and calls its builder.
        Application.RegisterScene(0, BuildMenu);
        Application.RegisterScene(1, BuildLevel);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Carries out one command; every command but wait and show is followed by one frame.
    /// </summary>
    public static void Do(string line)
    {
        // Runs of spaces are dropped, so a blank line does nothing and runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "click":
                    // A Unity UI button has its listeners invoked; any other object gets an
                    // OnClick message, which each of its scripts receives.
                    GameObject button = Find(words[1]);
                    if (button.GetComponent<UnityEngine.UI.Button>() != null) button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                    else button.SendMessage("OnClick");
                    break;
                case "press":
                case "release":
                    // The scripts' OnPress gets true for press and false for release.
                    Find(words[1]).SendMessage("OnPress", words[0] == "press");
                    break;
                case "axis":
                    // The axis keeps this value on every later frame until another axis command
                    // changes it.
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    // Example: "wait 1" runs 30 frames, "wait 0.05" gives 1.5, which Math.Round
                    // takes to 2, and "wait 0.01" gives 0.3, so no frame runs.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--) Application.RunFrame(FrameTime);
                    return;
                case "enter":
                case "exit":
                    // The first object receives the message and the second supplies its collider,
                    // so "enter MenuCar Road02/Trigger" tells the menu car it reached the second
                    // road's trigger; an object without a collider passes null.
                    Find(words[1]).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[2]).GetComponent<Collider>());
                    break;
                case "hit":
                    // The first object receives the collision, which names the second object as
                    // the one it hit.
                    Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])));
                    break;
                case "open":
                    // A resource path such as "Menu/MainMenu" is copied into the scene; if the
                    // load gives null, Instantiate throws and the message is printed.
                    Object.Instantiate(Resources.Load(words[1]));
                    break;
                case "show":
                    Show();
                    return;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return;
        }
        // One frame after the action lets Start, Update and any due Invoke calls react to it
        // before the next command is read.
        Application.RunFrame(FrameTime);
    }

    /// <summary>
    /// An active object by name, path or tag.
    /// </summary>
    static GameObject Find(string name)
    {
        // Only active objects are found: the text is tried first as a name or path end, then as a
        // tag, and failing both throws so that Do prints the message.
        return GameObject.Find(name) ?? GameObject.FindGameObjectWithTag(name) ?? throw new ArgumentException("No object " + name);
    }

    static void BuildMenu()
    {
        Object.Instantiate(Resources.Load("Menu/MainMenu"));
        BuildAdsManager();
        // The menu prefab and the ads manager are built first; the car is turned round to face
        // along negative z.
        var car = new GameObject("MenuCar");
        car.transform.eulerAngles = new Vector3(0, 180, 0);
        car.AddComponent<MenuCarMove>();
        MenuManager manager = car.AddComponent<MenuManager>();
        var roads = new Transform[5];
        // Five roads are laid end to end 3024 units apart toward negative z, Road01 at 0 through
        // Road05 at -12096, each with a Trigger child whose Collider the enter command passes.
        for (int i = 0; i < roads.Length; i++)
        {
            roads[i] = Child(null, "Road0" + (i + 1));
            roads[i].position = new Vector3(0, 0, -3024 * i);
            Child(roads[i], "Trigger").gameObject.AddComponent<Collider>();
        }
        manager.road01 = roads[0];
        manager.road02 = roads[1];
        manager.road03 = roads[2];
        manager.road04 = roads[3];
        manager.road05 = roads[4];
        Transform patches = Child(null, "TrafficPatches");
        // While their parent is inactive, neither Find nor show sees any patch, until the game
        // activates the parent.
        patches.gameObject.SetActive(false);
        // The array holds TrafficPatch1 to TrafficPatch14 in that order.
        manager.trafficPatch = Enumerable.Range(1, 14).Select(i => Child(patches, "TrafficPatch" + i).gameObject).ToArray();
    }

    static void BuildLevel()
    {
        Transform hud = Child(null, "Hud");
        hud.gameObject.tag = "HudMenu";
        Transform label = Child(hud, "CheckPointLabel");
        label.gameObject.tag = "CheckPointLabel";
        label.gameObject.AddComponent<UILabel>();
        foreach (string control in new[] { "Accel", "Brake", "GearButton" }) Child(hud, control).gameObject.AddComponent<InputControls>();
        GameObject.Find("GearButton").AddComponent<UIImageButton>();
        GameObject.Find("GearButton").AddComponent<UISprite>();
        var gameManager = new GameObject("GameManager") { tag = "GameManager" };
        // GameManager's Awake runs here, before this scene's ads manager exists; its Start waits
        // for the first frame.
        gameManager.AddComponent<GameManager>();
        BuildAdsManager();
    }

    /// <summary>
    /// Two promoted games with blank placeholder sprites; the fields are set before the manager wakes.
    /// </summary>
    static void BuildAdsManager()
    {
        var ads = new GameObject("AdsManager") { tag = "AdsManager" };
        // The object is kept inactive so that adding the manager does not wake it; activating it
        // once promotedGames is set runs Awake with the array in place.
        ads.SetActive(false);
        ads.AddComponent<AdsManager>().promotedGames = new[] { "first", "second" }.Select(game => new AdsManager.PromotedGame
        {
            url = "market://details?id=com.example." + game,
            menuAdsSprite = new Sprite { name = game + "MenuAds" },
            submenuSprite = new Sprite { name = game + "Submenu" },
            quitAdsSprite = new Sprite { name = game + "QuitAds" },
        }).ToArray();
        ads.SetActive(true);
    }

    static Transform Child(Transform parent, string name)
    {
        Transform child = new GameObject(name).transform;
        // A null parent leaves the object at the scene root.
        child.SetParent(parent, false);
        return child;
    }

    /// <summary>
    /// The scene's objects with their tags, positions and components' public values, then the time
    /// scale, the volume, the values in Constants and the saved player prefs.
    /// </summary>
    static void Show()
    {
        // Only active roots are listed, so an inactive root such as TrafficPatches is left out,
        // while inactive children still print, marked "(inactive)".
        foreach (GameObject root in Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null)) Print(root.transform, "");
        Console.WriteLine("timeScale=" + Value(Time.timeScale) + " volume=" + Value(AudioListener.volume));
        // The fields of Constants are static, so they are read with no instance.
        Console.WriteLine(string.Join(" ", typeof(Constants).GetFields().Select(f => f.Name + "=" + Value(f.GetValue(null)))));
        // A key that has not been saved prints as empty.
        Console.WriteLine(string.Join(" ", new[] { "CurrentLevel", "UnlockedLevels", "CurrentCar", "MusicStatus", "InstructionStatus", "starsPerLevel" }
            .Select(key => key + "=" + PlayerPrefs.GetString(key))));
    }

    static void Print(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        // The first component is the Transform, already shown as the position, so it is skipped.
        Console.WriteLine(indent + go.name + (go.tag == "Untagged" ? "" : " #" + go.tag) + (go.activeSelf ? "" : " (inactive)") + " @" + t.position
            + string.Concat(go.GetComponents<Component>().Skip(1).Select(c => " " + c.GetType().Name
                + "(" + string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Value(f.GetValue(c)))) + ")")));
        // Each level of depth adds two spaces of indent.
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Example: a float 0.333 prints as "0.33" and 1 as "1"; array elements are formatted one by
    /// one and joined with commas, and engine objects print by name.
    /// </summary>
    static string Value(object value) => value switch
    {
        null => "null",
        Object o => o.name,
        Array a => string.Join(",", a.Cast<object>().Select(Value)),
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
