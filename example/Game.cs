// Does Unity's part for the game's scripts, and no more: builds scene 0 in code as the scene file
// would hold it, runs frames, and takes typed commands (see README).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each name serves twice: as the palette object's name, which tap finds with GameObject.Find,
    /// and as the sprite path Cell/NAME under Assets/Resources. A missing file leaves that swatch's
    /// sprite null.
    /// </summary>
    public static readonly string[] Colours = { "Black", "Gray", "LightGray", "White", "Turquoise", "Mint", "Brown", "Cream", "SkinCream", "Pink", "LightPink", "BabyPink", "DarkGreen", "Green", "LightGreen", "Blue", "LightBlue", "SkyBlue", "Red", "Pitch", "Orange", "Purple", "LightPurple", "Yellow" };
    public static readonly string[] Games = { "KidsPuzzle", "ZigZag", "HexagonBee", "SOS", "MemoryMatch", "Shisima", "BubbleStriker", "Mosaic" };

    /// <summary>
    /// Reads commands until input ends or Application.Quit sets Host.quitting. Start runs first so
    /// that scene 0 exists before the first command.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Host.quitting && (line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Registers scene 0 and loads it, as the player does at launch.</summary>
    public static void Start()
    {
        Application.identifier = "com.example.game";
        Host.quitting = false;
        Host.scenes[0] = BuildScene;
        // LoadScene only records index 0. The Frame below removes every object, calls BuildScene,
        // then runs Awake and Start on what it built.
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    static GameObject Make(string name, GameObject parent, float x, float y, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        // Assigning parent keeps the world position, so localPosition is set after it to make x
        // and y an offset from the parent.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Button UiButton(string name, GameObject parent, params Action[] onClick)
    {
        Button b = Make(name, parent, 0, 0, typeof(Button), typeof(Image)).GetComponent<Button>();
        foreach (Action call in onClick) b.onClick.AddListener(call);
        return b;
    }

    /// <summary>Sets a field as the scene file does, private serialized ones included.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField finds no private field of a base class and gives null for an unknown name, so
        // SetValue then throws NullReferenceException.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static void BuildScene()
    {
        Make("Main Camera", null, 0, 0, typeof(Camera)).tag = "MainCamera";
        GameObject gcObj = Make("GameController", null, 0, 0, typeof(GameController), typeof(AdManager), typeof(AudioManager));
        GameController gc = gcObj.GetComponent<GameController>();
        AudioManager audio = gcObj.GetComponent<AudioManager>();

        gc.startCanvas = Make("StartCanvas", null, 0, 0);
        // Each iteration captures its own set, so Level1 and Level2 each pass their own name.
        // gc.levelCanvas is read only when clicked, by which time it has been assigned below.
        foreach (string set in new[] { "Level1", "Level2" })
            UiButton(set, gc.startCanvas, () => gc.SelectMainLevel(set), () => gc.levelCanvas.transform.FindChild("Panel").GetComponent<ScrollRectSnap>().GenerateList(set));
        UiButton("RateUs", gc.startCanvas, gc.RateUs);
        UiButton("MoreGame", gc.startCanvas, gc.MoreGame);
        audio.soundBtn = UiButton("SoundBtn", gc.startCanvas, audio.TurnSoundOnOff);
        audio.soundON = new Sprite { name = "SoundOn" };
        audio.soundOFF = new Sprite { name = "SoundOff" };

        gc.levelCanvas = Make("LevelCanvas", null, 0, 0);
        // Named Panel because the level buttons' second listener looks it up by that name under
        // LevelCanvas.
        ScrollRectSnap list = Make("Panel", gc.levelCanvas, 0, 0, typeof(ScrollRectSnap)).GetComponent<ScrollRectSnap>();
        gc.playingCanvas = Make("PlayingCanvas", null, 0, 0);
        gc.moreGamePanel = Make("MoreGamePanel", null, 0, 0);
        foreach (string name in Games) UiButton(name, gc.moreGamePanel, () => gc.OpenGame(name));
        UiButton("Close", gc.moreGamePanel, gc.CloseMoreGamePanel);

        gc.playingScreen = Make("PlayingScreen", null, 0, 0);
        HexGrid board = Make("Board", gc.playingScreen, 0, 0, typeof(HexGrid)).GetComponent<HexGrid>();
        board.mapWidth = board.mapHeight = 7;
        board.hexRadius = 1;
        gc.referenceImg = Make("ReferenceImg", gc.playingScreen, -12, 0);
        Make("Picture", gc.referenceImg, 0, 0, typeof(SpriteRenderer));
        // The palette and the tool buttons sit above the board, clear of its cells.
        for (int i = 0; i < Colours.Length; i++)
            Make(Colours[i], gc.playingScreen, -18 + 1.5f * i, 10, typeof(SpriteRenderer), typeof(BoxCollider2D)).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cell/" + Colours[i]);
        string[] tools = { "Eraser", "RefreshBtn", "ListBtn", "Home" };
        // Tools sit at y 12 and the palette at y 10, stepping 1.5 along x from -18: Eraser at -18,
        // Home at -13.5, the last colour at -18 + 1.5 × 23 = 16.5. With 1 by 1 boxes no two
        // overlap, so a tap hits only its target.
        for (int i = 0; i < tools.Length; i++) Make(tools[i], gc.playingScreen, -18 + 1.5f * i, 12, typeof(BoxCollider2D));

        // Only copied: the hex tile, the particles, the painted-cell image and the level button.
        GameObject prefabs = Make("Prefabs", null, 0, 0);
        // An inactive root keeps these originals out of Find, tap and each frame's Awake, Start
        // and Update. Copies take Hex's own activeSelf, true, and a new parent or none, so the
        // copies do run.
        prefabs.SetActive(false);
        board.hexPrefab = Make("Hex", prefabs, 0, 0, typeof(SpriteRenderer), typeof(Cell));
        board.hexPrefab.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Cell/CellBg");
        board.ps = Make("Particles", prefabs, 0, 0);
        Set(board, "clrImg", Make("ClrImg", prefabs, 0, 0, typeof(SpriteRenderer)));
        list.levelBtnPrefab = Make("LevelBtn", prefabs, 0, 0, typeof(Button), typeof(Image));
        Make("Tick", list.levelBtnPrefab, 0, 0, typeof(Image));
    }

    static string Sprite(GameObject g)
    {
        SpriteRenderer r = g.GetComponent<SpriteRenderer>();
        Image i = g.GetComponent<Image>();
        // A SpriteRenderer wins over an Image. With neither, or with no sprite, nothing is added
        // to the line.
        Sprite s = r != null ? r.sprite : i != null ? i.sprite : null;
        return s == null ? "" : ", sprite " + s.name;
    }

    /// <summary>Runs one command, then a frame (wait runs as many as its seconds take).</summary>
    public static void Command(string line)
    {
        // The line is split into at most two parts, so a name with spaces stays whole: "click Main
        // Camera" gives "click" and "Main Camera".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1] : "";
        // GameObject.Find sees only active objects, which is why a miss is reported as not
        // showing.
        GameObject target = GameObject.Find(arg);
        switch (words[0])
        {
            case "click":
                if (target != null && target.GetComponent<Button>() != null) target.GetComponent<Button>().onClick.Invoke();
                else Console.WriteLine(arg + " is not showing");
                break;
            case "tap":
                if (target != null && target.GetComponent<Collider2D>() != null)
                {
                    // Screen and world are one to one, so the target's world position is the tap
                    // point. The touch lasts only until the end of the Frame this command runs.
                    Input.mousePosition = target.transform.position;
                    Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
                }
                else Console.WriteLine(arg + " is not showing");
                break;
            case "back":
                // GetKeyDown sees Escape during the next frame only; Frame clears it at its end.
                Input.keyDown = KeyCode.Escape;
                break;
            case "wait":
                // Invariant culture makes 0.5 parse the same on every locale. Text that is not a
                // number throws FormatException.
                float seconds = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
                // wait 0.25 runs frames at ms 0, 100 and 200, three in all; wait 0 runs none. The
                // return skips the frame that every other command ends with.
                for (int ms = 0; ms < seconds * 1000 && !Host.quitting; ms += Host.FrameMs) Host.Frame();
                return;
            case "show":
                // With no name, lists the shown root objects. With a name, lists each direct
                // child, hidden ones included.
                if (arg == "") foreach (GameObject g in Host.Roots.Where(g => g.activeSelf)) Console.WriteLine(g.name + ": shown" + Sprite(g));
                else if (target == null) Console.WriteLine(arg + " is not showing");
                else for (int i = 0; i < target.transform.childCount; i++)
                {
                    GameObject c = target.transform.GetChild(i).gameObject;
                    Console.WriteLine(c.name + ": " + (c.activeSelf ? "shown" : "hidden") + Sprite(c));
                }
                break;
            case "write":
            case "read":
                // The level designer's tools, run from the editor on the shown board.
                GameObject boardObj = GameObject.Find("Board");
                // "write Level1 3" gives folder Level1 and file 3. Without a number, setNo has one
                // part and setNo[1] throws IndexOutOfRangeException.
                string[] setNo = arg.Split(' ');
                if (boardObj == null) { Console.WriteLine("Board is not showing"); break; }
                HexGrid board = boardObj.GetComponent<HexGrid>();
                board.folderName = setNo[0];
                board.fileNo = int.Parse(setNo[1]);
                if (words[0] == "write") board.ArrayWrite(board.fileNo);
                else board.ArrayRead(board.fileNo);
                break;
            default:
                Console.WriteLine("commands: click NAME, tap NAME, back, wait SECONDS, show [NAME], write SET N, read SET N");
                break;
        }
        // One frame after each command lets a scene load asked for by a click, a tap or an Escape
        // take effect before the next command.
        Host.Frame();
    }
}
