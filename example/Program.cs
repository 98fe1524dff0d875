// The program's start: it plays the engine player's part. It loads build index 0, then turns typed
// commands into the player's taps and the car's contacts, and runs the frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const string Usage = "commands: send OBJECT METHOD [ARG] | enter OBJECT | exit OBJECT | crash OBJECT | drive SPEED | move X Y Z | key KEY | wait SECONDS | show | quit";

    // Contacts, as the engine's physics sends them, need no receiver.
    const SendMessageOptions Quiet = SendMessageOptions.DontRequireReceiver;

    /// <summary>
    /// Scenes are builders registered by build index, so Register runs before index 0 is loaded.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // The first frame runs the scripts' Start before the player can tap.
        Engine.Frame(1 / 60f);
    }

    // The player car: the active object tagged "Player".
    public static GameObject Player()
    {
        return GameObject.FindWithTag("Player");
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Turns a send argument into the first type that parses: "3" gives int 3, "3.5" gives float
    /// 3.5, "true" gives bool true, and anything else stays text. Int is tried first, so whole
    /// numbers never arrive as floats.
    /// </summary>
    static object Argument(string text)
    {
        int i;
        float f;
        bool b;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(text, out b)) return b;
        return text;
    }

    // Runs one command; false once the player quits.
    public static bool Execute(string line)
    {
        // At most four words: the fourth keeps the rest of the line, so "send Car SetName big red"
        // passes "big red" as one argument.
        var words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string command = words[0];
        if (command == "quit") return false;
        if (command == "show") { Show(); return true; }
        // Every command past this point needs at least one argument.
        if (words.Length < 2) { Console.WriteLine(Usage); return true; }
        switch (command)
        {
            // Number throws on unreadable text; Main prints the error and reads the next line.
            case "wait": Engine.Run(Number(words[1])); return true;
            case "key":
                // The key name ignores case, so "space" gives KeyCode.Space; one 1/60-second frame
                // follows so the key is handled before the next command.
                Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Engine.Frame(1 / 60f);
                return true;
        }
        // Looked up once here: drive, move and the contact commands need the player car, and send
        // does not.
        var player = Player();
        if (command == "drive" || command == "move")
        {
            if (player == null) Console.WriteLine("No player car is active");
            else if (command == "drive") player.GetComponent<RCC_CarControllerV3>().speed = Number(words[1]);
            else if (words.Length < 4) Console.WriteLine(Usage);
            else player.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3].Split(' ')[0]));
            return true;
        }
        // GameObject.Find sees only active objects, so a deactivated target is reported as
        // missing.
        var target = GameObject.Find(words[1]);
        if (target == null) { Console.WriteLine("No active object named " + words[1]); return true; }
        if (command == "send")
        {
            if (words.Length < 3) Console.WriteLine(Usage);
            else if (words.Length == 3) target.SendMessage(words[2]);
            else target.SendMessage(words[2], Argument(words[3]));
            return true;
        }
        // Contacts carry the player's Collider, as the physics would hand it to the other object's
        // handler.
        if (player == null) { Console.WriteLine("No player car is active"); return true; }
        switch (command)
        {
            case "enter": target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>(), Quiet); break;
            case "exit": target.SendMessage("OnTriggerExit", player.GetComponent<Collider>(), Quiet); break;
            case "crash":
                // A crash reaches both objects, and each one is handed a Collision that names the
                // other's collider.
                target.SendMessage("OnCollisionEnter", new Collision(player.GetComponent<Collider>()), Quiet);
                player.SendMessage("OnCollisionEnter", new Collision(target.GetComponent<Collider>()), Quiet);
                break;
            default: Console.WriteLine(Usage); break;
        }
        return true;
    }

    // Prints the screen: each active Text and each Filled Image, then the game's state.
    static void Show()
    {
        // Text labels print their string, and Filled images print their fill with two decimals,
        // for example "fill 0.25". Other graphics are skipped.
        foreach (var graphic in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            var text = graphic as Text;
            var image = graphic as Image;
            if (text != null) Console.WriteLine("  " + text.name + ": " + text.text);
            else if (image != null && image.type == Image.Type.Filled)
                Console.WriteLine("  " + image.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // The state line is printed only once a GameManager exists.
        if (GameManager.instance != null)
            Console.WriteLine("  [" + GameManager.instance.CurrentState + "] distance " + PlayerPrefsManager.GetDistanceTravelled().ToString(CultureInfo.InvariantCulture)
                + ", cash " + PlayerPrefsManager.GetCash() + ", stars " + PlayerPrefsManager.GetStars());
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // The prefs file is loaded before Start, so the scripts' Awake and Start read the saved
        // values. It is saved on quit or at the end of input.
        string prefs = args.Length > 0 ? args[0] : "playerprefs.txt";
        Engine.LoadPrefs(prefs);
        Host.Start();
        Console.WriteLine(Host.Usage);
        string line;
        // ReadLine gives null at the end of input, which ends the session like quit.
        while ((line = Console.ReadLine()) != null)
        {
            // As the engine's console does, a script's exception is printed and the game goes on.
            try { if (!Host.Execute(line)) break; }
            catch (Exception e) { Console.WriteLine("ERROR: " + e.GetType().Name + ": " + e.Message); }
        }
        Engine.SavePrefs(prefs);
    }
}
