// The engine's part: builds the scenes, feeds typed input to the player loop and runs its frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// quit ends the read loop in Main; loaded is set by the scene builder once a scene has been
    /// built, and Execute clears it and then runs that scene's first frame.
    /// </summary>
    static bool quit, loaded;

    /// <summary>
    /// Runs each input line until the game quits or input ends; the prefs are saved after the loop
    /// in both cases.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Execute(line);
        PlayerPrefs.Save();
    }

    /// <summary>Starts the game in scene main_menu.</summary>
    public static void Start()
    {
        quit = false;
        // SceneManager.LoadScene clears the player loop and then calls this builder, so every load
        // marks loaded, whether a command or a game script asked for it.
        SceneManager.sceneBuilder = scene =>
        {
            Scenes.Build(scene);
            loaded = true;
        };
        // Removed before it is added, so calling Start again does not subscribe Quit twice and
        // print quit twice.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        // The builder has just set loaded, so going through Execute also runs the menu's first
        // frame.
        Execute("load main_menu");
    }

    static void Quit()
    {
        Console.WriteLine("quit");
        quit = true;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static string Format(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>Runs one command line; blank lines and text from # on are skipped, and a line whose
    /// numbers are missing or do not parse is reported and skipped. As in the engine, no input reaches a
    /// scene before its Start calls: a scene that the line loads, by `load` or by a script, runs its
    /// first frame before the next line.</summary>
    public static void Execute(string line)
    {
        // Only text before the first # counts, split on spaces with empty pieces dropped: "click 3
        // 4 # x" gives click, 3 and 4.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Number throws FormatException on bad text, and words[1] or words[2] throws
        // IndexOutOfRangeException when a line has too few words; only these two are reported, and
        // any other exception propagates out of Execute.
        try
        {
            Execute(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("numbers missing or wrong: " + string.Join(" ", words));
        }
        // Checked even after a failed command, so a scene loaded before the failure still gets its
        // first frame.
        if (loaded)
        {
            loaded = false;
            PlayerLoop.RunFrame();
        }
    }

    static void Execute(string[] words)
    {
        // For "slider SoundVolume 0.5", rest is "SoundVolume 0.5" and allButLast is "SoundVolume";
        // with a single word, Take gets -1 and allButLast is empty.
        string rest = string.Join(" ", words.Skip(1));
        string allButLast = string.Join(" ", words.Skip(1).Take(words.Length - 2));
        switch (words[0])
        {
            case "load":
                if (Scenes.InBuild(rest)) SceneManager.LoadScene(rest);
                else Console.WriteLine("no scene " + rest);
                break;
            case "wait":
                // The whole rest must be one number, so "wait 2 s" fails to parse.
                PlayerLoop.Run(Number(rest));
                break;
            case "click":
                // The typed point is in world units, and the camera position is subtracted because
                // Camera.ScreenToWorldPoint adds it back. With the camera at 0,5, "click 3 4" sets
                // mousePosition to 3,-1, which maps back to 3,4.
                Vector3 camera = Camera.main.transform.position;
                Input.mousePosition = new Vector3(Number(words[1]) - camera.x, Number(words[2]) - camera.y, 0f);
                // Down and up each hold for exactly one frame, so GetMouseButtonDown is seen in
                // one frame and GetMouseButtonUp in the next.
                Input.mouseDown = true;
                PlayerLoop.RunFrame();
                Input.mouseDown = false;
                Input.mouseUp = true;
                PlayerLoop.RunFrame();
                Input.mouseUp = false;
                break;
            case "drag":
                // Runs one frame with a single moved touch whose x delta is the typed number, then
                // empties touches.
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(rest), 0f) } };
                PlayerLoop.RunFrame();
                Input.touches = new Touch[0];
                break;
            case "toggle":
                // The toggle is flipped first, and turning it on turns the other toggles of its
                // group off; then PlayClick is called, as the UI would.
                if (GameObject.Find(rest)?.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = !toggle.isOn;
                Send(rest, "PlayClick");
                break;
            case "slider":
                // The last word is the value and the words before it are the object name, which
                // may contain spaces.
                float value = Number(words[words.Length - 1]);
                if (GameObject.Find(allButLast)?.GetComponent<Slider>() is Slider slider) slider.value = value;
                // Both volume methods are offered; Send calls only those that a script on the
                // object declares.
                Send(allButLast, "ChangeSoundVolume", "ChangeMusicVolume");
                break;
            case "call":
                Send(allButLast, words[words.Length - 1]);
                break;
            case "show":
                Show();
                break;
            case "find":
                // Matches names exactly, then prints the count and the position of the first match
                // with two decimals.
                GameObject[] found = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name == rest).ToArray();
                Vector3 at = found.Length > 0 ? found[0].transform.position : new Vector3();
                Console.WriteLine(rest + ": " + found.Length + (found.Length > 0 ? " at " + at.x.ToString("F2", CultureInfo.InvariantCulture) + "," + at.y.ToString("F2", CultureInfo.InvariantCulture) : ""));
                break;
            case "prefs":
                // Ordinal key order keeps the listing the same from run to run.
                foreach (var pref in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal))
                    Console.WriteLine(pref.Key + " = " + (pref.Value is float f ? Format(f) : pref.Value));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Calls public methods of the scripts on an active object, as a UI event does.</summary>
    static void Send(string name, params string[] methods)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("not found: " + name);
            return;
        }
        // For each method name in order, every MonoBehaviour on the object that has a public
        // method of that name receives it through the player loop; scripts without it are skipped
        // without a message.
        foreach (string method in methods)
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                if (behaviour.GetType().GetMethod(method) != null) PlayerLoop.Send(behaviour, method);
    }

    /// <summary>
    /// Walks up the parents, so a Title under GameOver prints as GameOver/Title.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    static void Show()
    {
        Console.WriteLine("timeScale: " + Format(Time.timeScale));
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string path = Path(go.transform);
            if (go.GetComponent<Text>() is Text text) Console.WriteLine(path + ": " + text.text);
            if (go.GetComponent<Toggle>() is Toggle toggle) Console.WriteLine(path + ": " + (toggle.isOn ? "on" : "off"));
            // The Image colour comes first; a SpriteRenderer colour counts only on objects tagged
            // Buttons.
            Color? color = go.GetComponent<Image>()?.color ?? (go.tag == "Buttons" ? go.GetComponent<SpriteRenderer>()?.color : null);
            if (go.GetComponent<AudioSource>() is AudioSource audio) Console.WriteLine(path + ": volume " + Format(audio.volume));
            // Only colours that are not white are printed, and alpha is ignored.
            if (color is Color c && (c.r != 1f || c.g != 1f || c.b != 1f))
                Console.WriteLine(path + ": color " + Format(c.r) + "," + Format(c.g) + "," + Format(c.b));
        }
    }
}
