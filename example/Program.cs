// The engine's part: builds the game's four scenes from its scripts as Unity's scenes had them (art blank),
// runs frames and takes typed commands: wait S, click NAME, drag X Y, release, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scene names indexed by build level: Build prints the entry for the level it builds and Show
    /// the entry for Application.loadedLevel, so levels run from 0 to 3.
    /// </summary>
    private static readonly string[] s_Scenes = { "menu", "loading", "game", "how to play" };

    /// <summary>
    /// Maps each typed "click" name to the action it runs. Build clears and refills it for every
    /// scene, so only the current scene's buttons answer and any other name prints "unknown
    /// button".
    /// </summary>
    private static readonly Dictionary<string, Action> s_Buttons = new Dictionary<string, Action>();

    /// <summary>
    /// Panels made through Panel for the current scene. Show prints "shown" for each one that is
    /// active, and Build empties the list on every scene change.
    /// </summary>
    private static readonly List<GameObject> s_Panels = new List<GameObject>();

    /// <summary>
    /// The game scene's UIManager, which receives the drag and release commands. It stays null in
    /// every other scene, where those commands print "no joystick in this scene".
    /// </summary>
    private static UIManager s_Joystick;

    public static void Main()
    {
        Start();
        // End of input gives null, which is read as "quit", so PlayerPrefs are still saved when
        // the input stream closes.
        while (Command(Console.ReadLine() ?? "quit"))
        {
        }
    }

    public static void Start()
    {
        // Build must be registered before the engine boots. Tests call Start directly to begin a
        // new run without reading the console.
        Engine.sceneBuilder = Build;
        Engine.Boot();
    }

    // Carries out one typed command; false once the player quits.
    public static bool Command(string line)
    {
        // RemoveEmptyEntries stops repeated spaces from making empty words. A blank line gives no
        // words, which becomes "" and falls through to the help text.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length > 0 ? word[0] : "")
        {
            case "wait":
                float seconds;
                if (!Number(word, 1, out seconds))
                    goto default;
                // Seconds become whole 60 Hz frames, rounded. For example, "wait 0.1" runs 6
                // frames of 1/60 s and "wait 0.05" runs 3; zero or negative seconds run none.
                for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                    Engine.Frame(1f / 60f);
                break;
            case "click":
                if (word.Length < 2)
                    goto default;
                if (s_Buttons.ContainsKey(word[1]))
                    s_Buttons[word[1]]();
                else
                    Console.WriteLine("unknown button: " + word[1]);
                break;
            case "drag":
            case "release":
                float x = 0f, y = 0f;
                // A drag needs both coordinates to parse. A release takes none and ignores any
                // extra words, leaving x and y at 0.
                if (word[0] == "drag" && !(Number(word, 1, out x) && Number(word, 2, out y)))
                    goto default;
                if (s_Joystick == null)
                    Console.WriteLine("no joystick in this scene");
                else if (word[0] == "release")
                    s_Joystick.Joystick_OnPointerUp(new BaseEventData());
                else
                {
                    // BaseEventData has no fields, so the typed position is passed by setting
                    // Input.mousePosition before the pointer-down call.
                    Input.mousePosition = new Vector3(x, y, 0f);
                    s_Joystick.Joystick_OnPointerDown(new BaseEventData());
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                // Saving here is what carries settings such as the muted volume into the next
                // Start.
                PlayerPrefs.Save();
                return false;
            default:
                Console.WriteLine("commands: wait S, click NAME, drag X Y, release, show, quit");
                break;
        }
        return true;
    }

    // Reads the typed word at the index as a number; false when it is missing or malformed.
    private static bool Number(string[] word, int index, out float value)
    {
        // Assigned first because the short-circuit may skip TryParse, and an out value must be set
        // on every path. With the invariant culture, "0.5" parses in any locale while "x" fails
        // and leads to the help text.
        value = 0f;
        return word.Length > index && float.TryParse(word[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " (" + s_Scenes[Application.loadedLevel] + ")");
        // Only active objects are listed, so hidden panels and labels print nothing. Each object
        // can print several lines, one for each of the checks below.
        foreach (GameObject go in Engine.objects.FindAll(go => go.activeSelf))
        {
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text != null)
                Console.WriteLine("text " + go.name + ": " + text.text + (text.color.a < 1f ? " (alpha " + text.color.a.ToString("f2", CultureInfo.InvariantCulture) + ")" : ""));
            if (image != null)
                Console.WriteLine("image " + go.name + ": " + (image.sprite ? image.sprite.name : "fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture)));
            if (s_Panels.Contains(go))
                Console.WriteLine("shown " + go.name);
            if (go.tag == "zombie")
                Console.WriteLine("zombie at " + go.transform.position);
        }
        Console.WriteLine("volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        Console.WriteLine("camera angles " + Camera.main.transform.eulerAngles);
        if (s_Joystick != null)
            Console.WriteLine("joystick knob " + ((RectTransform)GameObject.Find("joystick knob").transform).anchoredPosition);
    }

    // Builds scene n as Unity's build list had it.
    private static void Build(int level)
    {
        // Every scene starts by resetting the per-scene tables and making a Main Camera. The game
        // scene later attaches FPSController to that camera, so the joystick turns the main view.
        Console.WriteLine("scene " + level + " (" + s_Scenes[level] + ")");
        s_Buttons.Clear();
        s_Panels.Clear();
        s_Joystick = null;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        switch (level)
        {
            case 0:
                Menu menu = new GameObject("Menu").AddComponent<Menu>();
                GameObject sound = new GameObject("volume");
                sound.AddComponent<Image>();
                // Add assigns the sprite pair to Volume's field named "volume", with "volume off"
                // first and "volume on" second.
                Volume volume = Add<Volume>(sound, "volume", new[] { new Sprite { name = "volume off" }, new Sprite { name = "volume on" } });
                new GameObject("GameData").AddComponent<GameData>();
                UIManager ui = Add<UIManager>(new GameObject("UIManager"), "bgSound", new AudioClip { name = "menu music" });
                s_Buttons["play"] = menu.PlayGame;
                s_Buttons["more"] = menu.MoreGame;
                s_Buttons["rate"] = menu.Rate;
                s_Buttons["website"] = menu.Website;
                s_Buttons["go"] = ui.GO;
                s_Buttons["howto"] = ui.HowToPlay;
                s_Buttons["volume"] = volume.ChangeKeyVoulume;
                break;
            case 1:
                // The tag lets the object be found with FindGameObjectWithTag. Website is the only
                // button the loading scene offers.
                s_Buttons["website"] = new GameObject("loading") { tag = "loading" }.AddComponent<Loading>().Website;
                break;
            case 2:
                BuildGame(camera);
                break;
            case 3:
                // All three tutorial panels start inactive and the instruction label starts empty,
                // so the HowToPlay script decides which of them appears.
                HowToPlay howToPlay = Add<HowToPlay>(new GameObject("HowToPlay"),
                    "shoot", Panel("shoot panel", false), "zoom", Panel("zoom panel", false), "look", Panel("look panel", false),
                    "instruction", Label("instruction", ""));
                s_Buttons["back"] = howToPlay.ExitHowToPlay;
                break;
        }
    }

    private static void BuildGame(GameObject camera)
    {
        // Sharing the camera object ties the turning done by FPSController to Camera.main, which
        // Show prints.
        FPSController fps = camera.AddComponent<FPSController>();

        // One zombie template goes through Engine.Asset and is handed to all four spawners as
        // m_Zombie.
        GameObject zombie = Engine.Asset(new GameObject("zombie"));
        zombie.AddComponent<Animator>();
        zombie.AddComponent<Zombie>();
        Add<NPCCollision>(zombie, "m_AudioCollision", new AudioClip { name = "zombie hit" });
        zombie.AddComponent<Collider>();

        string[] sides = { "front", "back", "left", "right" };
        // sides and places are parallel arrays: spawner i gets tag sides[i] and stands ten units
        // out on z or x at places[i]. For example, the "front" spawner sits at (0, 0, 10).
        Vector3[] places = { new Vector3(0f, 0f, 10f), new Vector3(0f, 0f, -10f), new Vector3(-10f, 0f, 0f), new Vector3(10f, 0f, 0f) };
        EnemySpawner[] spawners = new EnemySpawner[sides.Length];
        for (int i = 0; i < sides.Length; i++)
        {
            GameObject spawner = new GameObject("spawner " + sides[i]) { tag = sides[i] };
            spawner.transform.position = places[i];
            spawners[i] = Add<EnemySpawner>(spawner, "m_Zombie", zombie);
        }
        // The spawner array keeps the order front, back, left, right.
        GameController game = Add<GameController>(new GameObject("GameController"), "spawner", spawners);

        GameObject hand = new GameObject("hand");
        hand.AddComponent<Animation>();
        // Three bullets, each with a collider of radius 0.1 and the hand's transform as m_Gun. The
        // HandController on the hand receives the whole array.
        Bullet[] bullets = new Bullet[3];
        for (int i = 0; i < bullets.Length; i++)
        {
            GameObject bullet = new GameObject("bullet");
            bullet.AddComponent<Collider>().radius = 0.1f;
            bullets[i] = Add<Bullet>(bullet, "m_Gun", hand.transform);
        }
        HandController gun = Add<HandController>(hand, "m_Bullets", bullets,
            "m_Shoot", new AudioClip { name = "shot" }, "m_Reload", new AudioClip { name = "reload" });

        RectTransform pad = new GameObject("joystick pad").AddComponent<RectTransform>();
        // The pad is centred at (150, 150) and is 200 wide, with the 100-wide knob centred on it.
        // A drag to (400, 150) is 250 to the right, and the knob ends at (100, 0), half the pad's
        // width.
        pad.position = new Vector3(150f, 150f, 0f);
        pad.sizeDelta = new Vector2(200f, 200f);
        RectTransform knob = new GameObject("joystick knob").AddComponent<RectTransform>();
        knob.parent = pad;
        knob.position = pad.position;
        knob.sizeDelta = new Vector2(100f, 100f);
        Text notice = Label("wave notice", "", false);
        // The wave notice starts active but fully transparent. Show reports its alpha while that
        // stays below 1.
        notice.color = new Color(1f, 1f, 1f, 0f);
        notice.gameObject.AddComponent<WaveNotice>();

        // The same UIManager both drives the HUD and becomes s_Joystick. Every field is set by
        // name through Add.
        UIManager ui = s_Joystick = Add<UIManager>(new GameObject("UIManager"),
            "g_Control", Panel("control", true), "g_CompletedDialog", Panel("completed dialog", false),
            "g_FailedDialog", Panel("failed dialog", false), "g_PauseDialog", Panel("pause dialog", false),
            "tex_Score", Label("score", "0"), "tex_Reload", Label("bullets", ""), "tex_Killed", Label("killed", ""),
            "tex_Wave", Label("wave", ""), "tex_Heart", Label("hearts", ""), "tex_Time", Label("time", ""),
            "tex_wave_notice", notice, "sys_GameController", game, "m_FPSController", fps,
            "imgBullet", new GameObject("bullet bar").AddComponent<Image>(), "admob", new GameObject("Admob").AddComponent<Admob>(),
            "m_rtfJoystickBackground", pad, "m_rtfJoystickButton", knob);

        s_Buttons["start"] = ui.GameStart;
        s_Buttons["ready"] = game.Ready;
        s_Buttons["pause"] = ui.GamePause;
        s_Buttons["resume"] = game.Resume;
        s_Buttons["restart"] = ui.GameRestart;
        s_Buttons["exit"] = game.Exit;
        s_Buttons["over"] = game.Over;
        s_Buttons["shoot"] = gun.Shoot;
    }

    // Adds a script and wires its fields by name, as the scene did.
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T script = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        return script;
    }

    private static GameObject Panel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        // The panel's initial active state is set here, and registering it lets Show report the
        // panel while it is active.
        panel.SetActive(active);
        s_Panels.Add(panel);
        return panel;
    }

    private static Text Label(string name, string words, bool active = true)
    {
        GameObject label = new GameObject(name);
        // Labels are active by default. The wave notice passes false for its active state but is
        // also made transparent separately.
        label.SetActive(active);
        Text text = label.AddComponent<Text>();
        text.text = words;
        return text;
    }
}
