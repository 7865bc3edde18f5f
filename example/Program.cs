// The example: does the engine's part for the scripts in src/. It builds scene 0 (the menu) and
// scene 1 (the castle) in code, runs one frame for each line read from standard input, feeds the
// keys, axes, triggers and clicks that the line names, and prints what is on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code and plays a frame by sending Start, trigger and Update messages by
/// name to the shown objects, then prints the shown UI.
/// </summary>
public class Host
{
    readonly string talk;
    /// <summary>
    /// objects holds every object of the current scene and gets the frame messages. screen holds
    /// only UI objects, in creation order, which is the order Screen prints them in.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>(), screen = new List<GameObject>();
    /// <summary>
    /// HashSet.Add returns false for an object already here, so Start goes to each object once per
    /// scene, on the first frame it is shown.
    /// </summary>
    readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// A button can be clicked only while its object is active in the hierarchy. That is why the
    /// win and lose panels can both register "replay" and "return".
    /// </summary>
    readonly List<(string name, GameObject shown, Action click)> buttons = new List<(string, GameObject, Action)>();
    GameObject hero;
    /// <summary>
    /// Persists across frames until "away" or another target replaces it. While set, the hero gets
    /// OnTriggerStay2D with it every frame.
    /// </summary>
    Collider2D boss, touching;
    Collider2D[] jokes;

    // talk: the boss talk that the player carries in the castle, chating, Chat or Talking.
    public Host(string talk = "chating")
    {
        this.talk = talk;
        // Scene 0 is the menu; the castle, which reads talk, is built only when a script asks for
        // scene 1.
        Load(0);
    }

    static int Main(string[] args)
    {
        var host = new Host(args.Length > 0 ? args[0] : "chating");
        if (!new[] { "chating", "Chat", "Talking" }.Contains(host.talk))
        {
            Console.Error.WriteLine("usage: dotnet run --project example [chating|Chat|Talking]");
            return 1;
        }
        Console.Write(host.Screen());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.Write(host.Frame(line));
        return 0;
    }

    // Runs one frame for one command line and returns what was written during it and the screen.
    public string Frame(string line)
    {
        var log = new StringWriter();
        var console = Console.Out;
        // Debug.Log and SendMessage's error lines write to Console, so redirecting it puts a
        // frame's messages ahead of its screen.
        Console.SetOut(log);
        try
        {
            Step(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine($"not understood: {line}");
        }
        finally
        {
            Console.SetOut(console);
        }
        // A requested scene is loaded only after the whole frame has run in the old one, so the
        // returned screen already shows the new scene.
        if (SceneManager.requested >= 0)
            Load(SceneManager.requested);
        return log + Screen();
    }

    void Step(string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        var keys = command == "e" ? new[] { KeyCode.E } : command == "space" ? new[] { KeyCode.Space } : new KeyCode[0];
        bool walk = command == "walk", touch = command == "boss" || command == "joke" || command == "away";
        // Axes are whole numbers, e.g. "walk 1 -1". Every other command sets both to 0, so a walk
        // lasts one frame.
        Input.SetFrame(keys, walk ? int.Parse(words[1]) : 0, walk ? int.Parse(words[2]) : 0);
        // The target is resolved before any message is sent, so a bad joke number stops the frame
        // before Start or Update. "away" gives null.
        var next = command == "boss" ? boss : command == "joke" ? jokes[int.Parse(words[1]) - 1] : null;
        foreach (var o in Shown())
            if (started.Add(o))
                o.SendMessage("Start");
        // Only the old target gets OnTriggerExit2D; no enter message is sent, and the new target
        // reaches the hero through OnTriggerStay2D. Touching the same target again sends nothing.
        if (touch)
        {
            if (touching != null && touching != next)
                hero.SendMessage("OnTriggerExit2D", touching);
            touching = next;
        }
        else if (command != "" && !walk && keys.Length == 0)
        {
            // Any other line is a button name. Rejoining with single spaces lets "option  1" match
            // "option 1".
            string name = string.Join(" ", words);
            var button = buttons.FirstOrDefault(b => b.name == name && b.shown.activeInHierarchy);
            if (button.click != null)
                button.click();
            else
                Console.WriteLine($"nothing to click: {name}");
        }
        if (touching != null)
            hero.SendMessage("OnTriggerStay2D", touching);
        // Shown is read again, so an object hidden by the click gets no Update. An object shown by
        // the click gets Update now and its Start only next frame.
        foreach (var o in Shown())
            o.SendMessage("Update");
    }

    /// <summary>
    /// A snapshot, so scripts that show or hide objects during a loop don't change which objects
    /// that loop reaches.
    /// </summary>
    GameObject[] Shown() => objects.Where(o => o.activeInHierarchy).ToArray();

    public string Screen()
    {
        var s = new StringBuilder(hero == null ? "-- menu\n" : "-- castle\n");
        foreach (var o in screen.Where(o => o.activeInHierarchy))
        {
            var text = o.GetComponent<TextMeshProUGUI>();
            var image = o.GetComponent<Image>();
            // Text takes precedence over an image. An image with any sprite prints "blank sprite";
            // otherwise its colour prints, e.g. a bar coloured (1, 0.8, 0) shows rgb(1, 0.8, 0).
            // An object with neither prints its name in brackets.
            if (text != null)
                s.AppendLine($"  {o.name}: {text.text}");
            else if (image != null && image.sprite != null)
                s.AppendLine($"  {o.name}: blank sprite");
            else if (image != null)
                s.AppendLine($"  {o.name}: rgb({image.color.r}, {image.color.g}, {image.color.b})");
            else
                s.AppendLine($"  [{o.name}]");
        }
        if (hero != null)
        {
            var v = hero.GetComponent<Rigidbody2D>().velocity;
            string run = hero.GetComponent<Animator>().GetBool("Run") ? "on" : "off";
            s.AppendLine($"  player velocity ({v.x:0.00}, {v.y:0.00}), Run {run}");
        }
        return s.ToString();
    }

    void Load(int scene)
    {
        SceneManager.requested = -1;
        // The old scene's objects are only dropped from these lists and get no further messages.
        objects.Clear();
        screen.Clear();
        started.Clear();
        buttons.Clear();
        hero = null;
        boss = touching = null;
        jokes = new Collider2D[0];
        if (scene == 0)
        {
            var play = Ui("play");
            On("play", play, play.AddComponent<playo>().playy);
        }
        else
            Castle();
    }

    void Castle()
    {
        hero = Make("player");
        hero.AddComponent<Rigidbody2D>();
        var walker = hero.AddComponent<player>();
        walker.MoveSpeed = 5;
        walker.animator = hero.AddComponent<Animator>();
        // SendMessage reaches every component of the hero, so the movement, description and talk
        // scripts all get each trigger message.
        var discrip = hero.AddComponent<DiscripSystem>();

        boss = Make("boss", "Boss").AddComponent<Collider2D>();
        // The texts stay as they are, double space included, because the tests match them exactly.
        string[] topics = { "Say a joke about  jar of Flies", "Say a joke about the GreatSword", "Say a joke about The Dog Bed" };
        string[] looks = { "A jar full of buzzing flies.", "A great sword on the wall.", "An old dog bed by the fire." };
        jokes = new Collider2D[3];
        for (int i = 0; i < 3; i++)
        {
            // Each joke is its own object with a collider and a Discript, so the collider passed
            // in trigger messages leads to that Discript.
            jokes[i] = Make($"joke {i + 1}", "Dis").AddComponent<Collider2D>();
            var joke = jokes[i].gameObject.AddComponent<Discript>();
            joke.MyJock = topics[i];
            joke.MyJockDis = looks[i];
            joke.MyPhoto = new Sprite();
        }

        // Only Talking starts with the chat window shown. Hiding the window hides the boss line,
        // player line, hint and options through activeInHierarchy.
        var prompt = Ui("E prompt", null, false);
        var jokePrompt = Ui("joke prompt", null, false);
        var window = Ui("chat window", null, talk == "Talking");
        var bossLine = Ui("boss line", window);
        var playerLine = Ui("player line", window, false);
        var hint = Ui("space hint", window);
        var options = Ui("options", window, false);
        var labels = new TextMeshProUGUI[4];
        for (int i = 0; i < 4; i++)
            labels[i] = Ui($"option {i + 1}", options).AddComponent<TextMeshProUGUI>();

        var card = Ui("description", null, false);
        discrip.sayEnter = jokePrompt;
        discrip.discriptObj = card;
        discrip.photo = Ui("photo", card).AddComponent<Image>();
        discrip.jock = Ui("description text", card).AddComponent<TextMeshProUGUI>();
        var save = Ui("save", card, false);
        On("save", save, discrip.OnSave);
        Set(discrip, "SaveObj", save);
        discrip.Jokes = new List<string>();

        var bars = Make("bars").AddComponent<BarSystem>();
        // Both bars start white; the tests expect a scored bar to print as PointColor, rgb(1, 0.8,
        // 0).
        var barImages = new[] { Ui("bar 1").AddComponent<Image>(), Ui("bar 2").AddComponent<Image>() };
        foreach (var bar in barImages)
            bar.color = new Color(1, 1, 1, 1);
        Set(bars, "Bars", barImages);
        Set(bars, "PointColor", new Color(1, 0.8f, 0, 1));
        bars.WinPanel = Panel("win panel");
        bars.Player = walker;
        var lose = Panel("lose panel");
        var bossText = bossLine.AddComponent<TextMeshProUGUI>();
        var playerText = playerLine.AddComponent<TextMeshProUGUI>();

        if (talk == "Chat")
        {
            var chat = hero.AddComponent<Chat>();
            chat.Texts = new[] { "So you came to make me laugh.", "Now chose", "Another one.", "Then chose a topic." };
            chat.Choses = new[] { "???", "???", "???" };
            chat.ChoeseAfter = new[] { true, true, true, false };
            chat.endAfter = new[] { false, true, true, true };
            chat.ChosesTexts = labels;
            chat.text = bossText;
            chat.Options = options;
            chat.bossObj = window;
            chat.DisSystem = discrip;
            for (int i = 0; i < 4; i++)
            {
                var button = labels[i].gameObject.AddComponent<Buttons>();
                button.text = new[] { labels[i] };
                button.joks = topics;
                button.barSystem = bars;
                // The button's OnClick list: click2, then hide the options.
                On($"option {i + 1}", button.gameObject, () => { button.click2(); options.SetActive(false); });
            }
        }
        else if (talk == "Talking")
        {
            var talking = hero.AddComponent<Talking>();
            Set(talking, "Talk", new[] { "Who dares to enter my hall?", "Make me laugh, then.", "Begone!" });
            Set(talking, "BossTyping", bossText);
            Set(talking, "Options", options);
            for (int i = 0; i < 4; i++)
                On($"option {i + 1}", labels[i].gameObject, talking.LoserLevel1);
        }
        else
        {
            var chat = hero.AddComponent<chating>();
            chat.Bar_System = bars;
            chat.LosePanle = lose;
            chat.Chat = window;
            chat.BossChat = bossLine;
            chat.PlayerChat = playerLine;
            chat.text = bossText;
            chat.PlayerText = playerText;
            chat.UI = prompt;
            chat.space = hint;
            chat.Options = options;
            chat.ChosesTexts1 = labels[0];
            chat.ChosesTexts2 = labels[1];
            chat.ChosesTexts3 = labels[2];
            chat.ChosesTexts4 = labels[3];
            for (int i = 0; i < 4; i++)
            {
                // n is a fresh copy on each pass, so option 3 calls Button(3). Capturing i instead
                // would make every button pass its final value, 4.
                int n = i + 1;
                On($"option {n}", labels[i].gameObject, () => chat.Button(n));
            }
        }
    }

    // A hidden panel with Replay's two buttons.
    GameObject Panel(string name)
    {
        var panel = Ui(name, null, false);
        var replay = panel.AddComponent<Replay>();
        On("replay", Ui("replay", panel), replay.replay);
        On("return", Ui("return", panel), replay.Return);
        return panel;
    }

    GameObject Make(string name, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        objects.Add(o);
        return o;
    }

    GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var o = Make(name);
        o.parent = parent;
        o.SetActive(active);
        screen.Add(o);
        return o;
    }

    void On(string name, GameObject button, Action click) => buttons.Add((name, button, click));

    // What a scene gives a private serialized field.
    static void Set(object o, string name, object value) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
}
