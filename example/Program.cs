// The start: it does the engine's part. It adds the two scenes to the build, loads MainMenu, then
// reads commands, one a line, runs frames of 1/60 s for each and prints the state after it, until
// the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string usage = "commands: click NAME, key Escape, wait SECONDS, and in Cargo_Truck fall, goal, crash";

    static void Main()
    {
        // The loop checks quitting before each ReadLine, so once a frame calls Application.Quit no
        // further line is read, and the state printed after that frame is the last output.
        Start();
        string line;
        while (!PlayerLoop.quitting && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start()
    {
        // Clearing first lets Start run again in the same process without duplicate entries; the
        // add order makes MainMenu build index 0, the scene Boot loads.
        SceneManager.buildSettings.Clear();
        SceneManager.buildSettings.Add(("MainMenu", Scenes.BuildMainMenu));
        SceneManager.buildSettings.Add(("Cargo_Truck", Scenes.BuildCargoTruck));
        PlayerLoop.Boot();
        PrintState();
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so "  wait   2" still parses; a blank line returns
        // at once with no frame and no state print.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        var argument = words.Length > 1 ? words[1] : "";
        // Play is asked only in Cargo_Truck, so fall, goal and crash typed in the menu fall
        // through to the usage line; click, key and wait return null there.
        var play = PlayerLoop.scene == "Cargo_Truck" ? Scenes.Play(words[0]) : null;
        // A wait runs the rounded count of 1/60 s frames, for example 0.5 gives 30 frames and
        // 0.001 rounds to 0, so no frame runs but the state is still printed. A key that does not
        // parse to a KeyCode, or an unparsable wait, also ends in the usage line.
        if (words[0] == "click")
            PlayerLoop.Frame(() => Click(argument));
        else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
            PlayerLoop.Frame(() => Input.keysUp.Add(key));
        else if (words[0] == "wait" && double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            for (var frames = (int)Math.Round(seconds * 60); frames > 0 && !PlayerLoop.quitting; frames--)
                PlayerLoop.Frame(null);
        else if (play != null)
            PlayerLoop.Frame(play);
        else
        {
            // Returning here skips PrintState, so an unknown command prints only the usage line.
            Console.WriteLine(usage);
            return;
        }
        PrintState();
    }

    /// <summary>
    /// A UI button: the public method of that name on the loaded scene's component that has it.
    /// </summary>
    static void Click(string method)
    {
        // Inactive objects are searched too, and the first match in object order wins.
        // DeclaredOnly keeps inherited members such as Invoke or print from counting as buttons.
        var target = PlayerLoop.objects.SelectMany(o => o.Components).OfType<MonoBehaviour>()
            .FirstOrDefault(b => b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (target == null)
            Console.WriteLine("no button " + method + " in " + PlayerLoop.scene);
        else
            PlayerLoop.Send(target, method);
    }

    static void PrintState()
    {
        var objects = PlayerLoop.objects;
        // The invariant culture keeps values like 0.001 in the same form on every locale, so the
        // tests can match these lines.
        Console.WriteLine("[" + PlayerLoop.scene + "] timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
            + ", audio paused " + AudioListener.pause + ", skybox " + (RenderSettings.skybox?.name ?? "none") + (PlayerLoop.quitting ? ", quitting" : ""));
        Console.WriteLine("  active: " + string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
        Console.WriteLine("  texts: " + string.Join(", ", objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + " \"" + t.text + "\"")));
        // The truck line appears only while an active object tagged Player exists, which means
        // Cargo_Truck.
        var truck = GameObject.FindGameObjectWithTag("Player");
        if (truck != null)
            Console.WriteLine("  truck: position " + truck.transform.position + ", rotation " + truck.transform.eulerAngles);
        // An inactive object drops off this list even though its AudioSource still reports
        // isPlaying.
        Console.WriteLine("  playing: " + string.Join(" ", objects.Where(o => o.activeInHierarchy && (o.GetComponent<AudioSource>()?.isPlaying ?? false)).Select(o => o.name)));
        // Sorting by key keeps the prefs line in a stable order whatever order the dictionary
        // holds its entries in.
        Console.WriteLine("  prefs: " + string.Join(" ", PlayerPrefs.values.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
    }
}
