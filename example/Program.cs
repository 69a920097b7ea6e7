// The start: it does the Unity editor's part, building the prefabs and the two scenes in code, then runs
// the lines of standard input (README.md) and prints after each what the screen would show.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Prefabs made once by Start. The scene builders copy them with Object.Instantiate, which
    /// clones components field by field, so a field set on a prefab reaches each copy.
    /// </summary>
    static GameObject bot, menu, coin, way;
    static List<GameObject> panels = new List<GameObject>();

    public static void Main()
    {
        Start();
        System.Console.WriteLine(Screen());
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            Do(line);
            System.Console.WriteLine(Screen());
        }
    }

    // The prefabs are made before the first scene loads, so they stay outside the scenes, as assets do.
    public static void Start()
    {
        // Time.timeScale is static, and Engine.Frame skips FixedUpdate and physics while it is 0,
        // so a repeated Start must not inherit a stopped clock.
        Time.timeScale = 1;
        bot = Box("Bot", -8, 0, 0.3f, 2);
        bot.AddComponent<Rigidbody2D>();
        bot.AddComponent<BotCntrl>();
        menu = new GameObject("Menu");
        // The menu's Bot is the bot prefab's own BotCntrl, not the copy a match makes.
        menu.AddComponent<MenuCntrl>().Bot = bot.GetComponent<BotCntrl>();
        coin = Box("Coin", 0, 0, 0.5f, 0.5f);
        way = new GameObject("Way");
        way.AddComponent<SpriteRenderer>();
        way.AddComponent<WayCntrl>();
        Engine.scenes = new (string, System.Action)[] { ("Menu", Menu), ("1vsBot", Match) };
        // Load clears Engine.objects, which each GameObject constructor joined, so the prefabs
        // above get no messages and never reach the screen.
        Engine.Load(0);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        int frames = 0;
        // A line is a frame count, optionally after one held key, or else a button. "50" runs 50
        // frames, "w 40" holds w for 40, an empty line runs none, and "OnevsBot" or a lone "w"
        // goes to Press.
        if (words.Length == 0 || int.TryParse(words[0], out frames) || words.Length == 2 && int.TryParse(words[1], out frames))
        {
            // Every word but the last is held, and only for this line's frames.
            Input.keys.UnionWith(words.Take(words.Length - 1));
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            Input.keys.Clear();
        }
        else
        {
            Press(words[0]);
        }
    }

    // The scene, each active text, the active panels, and where the paddles and the ball stand.
    public static string Screen()
    {
        // Objects come in creation order, and only those with a Rigidbody2D print a position, e.g.
        // " | Player 8.00 0.00" as the match builds it.
        string screen = Application.loadedLevelName;
        foreach (GameObject o in Engine.objects.Where(o => o.activeSelf))
        {
            if (o.GetComponent<Text>() != null)
            {
                screen += " | " + o.GetComponent<Text>().text;
            }
            else if (panels.Contains(o))
            {
                screen += " | " + o.name;
            }
            else if (o.GetComponent<Rigidbody2D>() != null)
            {
                screen += $" | {o.name} {o.transform.position.x:0.00} {o.transform.position.y:0.00}";
            }
        }
        return screen;
    }

    // As a UI button's On Click: the public method of that name on a behaviour of the scene, then a frame.
    static void Press(string name)
    {
        // Inactive objects are searched too. In object order, the first public method declared
        // with that name is called without arguments.
        foreach (MonoBehaviour b in Engine.objects.SelectMany(o => o.components.OfType<MonoBehaviour>()))
        {
            MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                method.Invoke(b, null);
                // The engine loads a requested level only at the end of a frame, so this frame
                // lets a button's LoadLevel take effect before the screen is printed.
                Engine.Frame();
                return;
            }
        }
        System.Console.WriteLine("No button " + name + " here");
    }

    static void Menu()
    {
        // Engine.Load sends Awake, and with it Start, only after this builder returns, so every
        // field set below is in place by then.
        MenuCntrl m = Object.Instantiate(menu, Vector3.zero, Quaternion.identity).GetComponent<MenuCntrl>();
        m.Allcoinstxt = Text("0");
        m.camera = new GameObject("Camera").AddComponent<Camera>();
        foreach (string n in "Player1Pnl Player2Pnl SkinsPnl MainMenu Select1 Select2 Select3 Select4 Select5 Selected1 Selected2 Selected3 Selected4 Selected5".Split())
        {
            typeof(MenuCntrl).GetField(n).SetValue(m, Panel(n, n == "MainMenu" || n == "Select1"));
        }
    }

    static void Match()
    {
        // The walls are 0.5 high at y ±4.75, so their inner edges lie at ±4.5. With no Rigidbody2D
        // they never move or show on the screen.
        Box("TopWall", 0, 4.75f, 20, 0.5f);
        Box("ButtomWall", 0, -4.75f, 20, 0.5f);
        GameObject player = Box("Player", 8, 0, 0.3f, 2);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerCntrl>();
        GameObject ball = Box("Ball", 0, 0, 0.3f, 0.3f);
        ball.AddComponent<Rigidbody2D>();
        BallCntrl c = ball.AddComponent<BallCntrl>();
        c.Pong = ball.AddComponent<AudioSource>();
        c.Player = player;
        // The bot copy stands at the prefab's x -8, across from the player at 8, and only this
        // copy's Ball is set.
        c.Bot = Object.Instantiate(bot, bot.transform.position, Quaternion.identity);
        c.BotC = c.Bot.GetComponent<BotCntrl>();
        c.BotC.Ball = ball;
        c.Menu = menu.GetComponent<MenuCntrl>();
        Object.Instantiate(coin, new Vector3(-4, 3, -1), Quaternion.identity);
        c.CoinPref = coin;
        c.WayPref = way;
        c.BPtxt = Text("0");
        c.PPtxt = Text("0");
        c.BP = c.BPtxt.gameObject;
        c.PP = c.PPtxt.gameObject;
        c.Coinstxt = Text("Money :0");
        c.Instructiontxt = Text("w and s move your paddle");
        foreach (string n in "LosePanel WonPanel EndPanel PauseMenu".Split())
        {
            typeof(BallCntrl).GetField(n).SetValue(c, Panel(n, false));
        }
        c.EndPanel.AddComponent<Image>();
    }

    static GameObject Box(string tag, float x, float y, float width, float height)
    {
        // Name and tag are the same string, and the collider is centred on the position. The
        // engine's overlap test is strict, so boxes meeting only at an edge do not collide.
        GameObject o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return o;
    }

    static Text Text(string text)
    {
        Text t = new GameObject(text).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject Panel(string name, bool active)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        panels.Add(o);
        return o;
    }
}
