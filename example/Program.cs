// The start: a console host that does the engine's part. It registers the game's two scenes, loads
// the main menu, runs the frames, and turns typed commands into taps, time, input and collisions.
// After each command it prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the console loop: each command line goes through Do, and the player-visible state is
/// snapshotted with State before and after, so Report can print only what changed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed at start and on the help command; any first word not listed here falls through to
    /// Tap.
    /// </summary>
    const string Help = @"commands:
  <object or script> <handler> [args]   tap a button: call a public handler, then run a frame
                                        (e.g. MainMenu btn_Play, LevelSelection SelectLevelPress 2)
  wait <seconds>                        let time pass, frame by frame
  trigger <a> <b> | hit <a> <b>         a's collider enters b's trigger | a hits b; then a frame
  press <button or key>                 press for one frame (Fly, Escape)
  hold <button> on|off                  hold a button (Sprint)
  axes <horizontal> <vertical>          hold the move stick (-1..1)
  net on|off                            the device's network
  reset                                 clear the saved values (Preferences.Reset)
  show | help | quit";

    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse in wait and axes and the ToString calls in State
        // always use a dot, so "wait 0.5" reads as half a second on any machine; the default
        // culture also covers threads started later.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first command-line argument wins over the SPLASH_URL environment variable; with
        // neither, the URL is null.
        GetSplashLink.mainServerUrl = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SPLASH_URL");
        Scenes.Register();
        Engine.LoadScene("MainMenu");
        // As with a later scene load, the menu gets one frame before the first Show, so whatever
        // its scripts set on their first frame is already in the listing.
        Engine.Step();
        Console.WriteLine(Help);
        Show();
        string line;
        // The loop also stops at end of input, so a file of commands can be piped in.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without echo, so a command file
            // can carry its own comments.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            var before = State();
            // Comparing the load count after the command catches any scene load it caused, whether
            // through a handler or a trigger.
            int loads = Engine.LoadCount;
            try
            {
                Do(words);
                if (Engine.LoadCount != loads)
                {
                    // A new scene runs its first frame before the player can tap it.
                    Engine.Step();
                }
            }
            catch (Exception e)
            {
                // Handlers called through reflection throw TargetInvocationException, so the inner
                // exception carries the game's own message; a missing argument, such as a bare
                // "wait", lands here as an index error and the loop goes on.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            // Report runs even after an error, so changes made before the throw still show.
            Engine.Settle();
            Report(before, State());
        }
    }

    static void Do(string[] w)
    {
        switch (w[0].ToLowerInvariant())
        {
            case "quit":
                Engine.QuitRequested = true;
                break;
            case "help":
                Console.WriteLine(Help);
                break;
            case "show":
                Show();
                break;
            case "reset":
                Preferences.Instance.Reset();
                break;
            case "wait":
                Engine.Run(float.Parse(w[1]));
                break;
            case "trigger":
            case "hit":
                var a = Find(w[1]);
                var b = Find(w[2]);
                if (!(w[0] == "hit" ? Engine.Hit(a, b) : Engine.Trigger(a, b)))
                {
                    Console.WriteLine("no contact: both need an active object with an enabled collider");
                }
                Engine.Step();
                break;
            case "press":
                // A name that parses as a KeyCode, ignoring case, is a key ("escape" gives
                // Escape); anything else, such as Fly, is a button name; a bare number also parses
                // as a KeyCode value.
                if (Enum.TryParse(w[1], true, out KeyCode key))
                {
                    CF2Input.PressKey(key);
                }
                else
                {
                    CF2Input.Press(w[1]);
                }
                Engine.Step();
                break;
            case "hold":
                // Any word but "on" releases the button; hold, axes and net run no frame, so their
                // effect shows on the next command that does.
                CF2Input.Hold(w[1], w[2] == "on");
                break;
            case "axes":
                CF2Input.SetAxis("Horizontal", float.Parse(w[1]));
                CF2Input.SetAxis("Vertical", float.Parse(w[2]));
                break;
            case "net":
                // Only "on" restores the network; any other word, not just "off", cuts it.
                Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            default:
                // Any other first word is a target for Tap; without a second word, w[1] throws and
                // Main reports the error.
                Tap(w[0], w[1], w.Skip(2).ToArray());
                Engine.Step();
                break;
        }
    }

    static GameObject Find(string name)
    {
        return Engine.Find(name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>Calls the handler on a script whose name starts so (MainMenu: MainMenuScript), or on the object named so.</summary>
    static void Tap(string target, string handler, string[] args)
    {
        // Objects active in the hierarchy come first, and OrderBy is stable, so scene order holds
        // within each group; a script matches by type-name prefix or by its object's exact name,
        // ignoring case.
        var scripts = Engine.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(m => m.GetType().Name.StartsWith(target, StringComparison.OrdinalIgnoreCase) || m.name.Equals(target, StringComparison.OrdinalIgnoreCase));
        foreach (var script in scripts)
        {
            // Takes the first public method, inherited ones included, whose name matches ignoring
            // case and whose parameter count equals the argument count; if a script has none, the
            // search moves on to the next script.
            var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name.Equals(handler, StringComparison.OrdinalIgnoreCase)
                && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                // Arg converts each text argument to its parameter's type, e.g. "LevelSelection
                // SelectLevelPress 2" passes the int 2.
                method.Invoke(script, method.GetParameters().Select((p, i) => Arg(args[i], p.ParameterType)).ToArray());
                return;
            }
        }
        // Reached when no matching script has a matching method, including when no script matches
        // at all.
        throw new ArgumentException("no handler " + target + " " + handler + " taking " + args.Length + " argument(s); try help");
    }

    static object Arg(string text, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Find(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A component parameter takes the name of the object that carries it.
            return Find(text).GetComponent(type);
        }
        // Underscores become spaces because commands are split on spaces, so Level_1 passes "Level
        // 1"; other types go through Convert.ChangeType under the invariant culture set in Main.
        return type == typeof(string) ? text.Replace('_', ' ') : Convert.ChangeType(text, type);
    }

    /// <summary>What a player could see: objects on and off, texts, bars, buttons, animators, places, saved values.</summary>
    static Dictionary<string, string> State()
    {
        // These fixed keys come first, so an object named like one of them gets a #n suffix below.
        var s = new Dictionary<string, string>
        {
            ["scene"] = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name,
            ["timeScale"] = Time.timeScale.ToString(),
            ["volume"] = AudioListener.volume.ToString(),
            ["coins"] = Preferences.Instance.Coins.ToString(),
            ["level"] = Preferences.Instance.Level.ToString(),
        };
        foreach (var p in PlayerPrefs.All)
        {
            // The PlayerPrefs. prefix lets Report list a deleted saved value as removed.
            s["PlayerPrefs." + p.Key] = p.Value.ToString();
        }
        foreach (var g in Engine.Objects)
        {
            var name = g.name;
            // Repeated names get #2, #3 in Engine.Objects order, e.g. two objects named Enemy give
            // Enemy and Enemy#2.
            for (int n = 2; s.ContainsKey(name); n++)
            {
                name = g.name + "#" + n;
            }
            s[name] = g.activeSelf ? "on" : "off";
            // Positions are kept only for root objects or objects with a script, never for names
            // ending in (Clone) and never at the origin, which keeps child parts and spawned
            // copies out of the diff.
            if ((g.transform.parent == null || g.GetComponent<MonoBehaviour>()) && !g.name.EndsWith("(Clone)") && g.transform.position != Vector3.zero)
            {
                s[name + ".position"] = g.transform.position.ToString();
            }
            // Skip(1) leaves out the first component, which in Unity is the Transform.
            s[name + ".has"] = string.Join(" ", g.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name));
            foreach (var c in g.GetComponents<Component>())
            {
                var key = name + "." + c.GetType().Name;
                // The first matching case wins: Text, Image and Button are themselves Behaviours,
                // so a disabled one is reported by its text, fill or interactable value, not as
                // "disabled".
                switch (c)
                {
                    case Text t:
                        s[name + ".text"] = t.text;
                        break;
                    case Image i:
                        s[name + ".fill"] = i.fillAmount.ToString("F2");
                        break;
                    case Button b:
                        s[name + ".interactable"] = b.interactable.ToString();
                        break;
                    case Animator a:
                        s[key] = (a.enabled ? "enabled " : "disabled ") + string.Join(" ", a.values.Select(v => v.Key + "=" + v.Value));
                        break;
                    // Other behaviours get a key only while disabled; Report reads the key
                    // vanishing as a switch back to enabled.
                    case Behaviour m when !m.enabled:
                        s[key] = "disabled";
                        break;
                }
            }
        }
        return s;
    }

    static void Report(Dictionary<string, string> before, Dictionary<string, string> after)
    {
        // On a scene change nearly every key differs, so the whole new state is shown instead of a
        // diff.
        if (before["scene"] != after["scene"])
        {
            Console.WriteLine("  scene: " + before["scene"] + " -> " + after["scene"]);
            Show();
            return;
        }
        foreach (var p in after)
        {
            if (!before.TryGetValue(p.Key, out var old))
            {
                Console.WriteLine("  + " + p.Key + " = " + p.Value);
            }
            else if (old != p.Value)
            {
                Console.WriteLine("  " + p.Key + ": " + old + " -> " + p.Value);
            }
        }
        foreach (var key in before.Keys.Where(k => !after.ContainsKey(k)))
        {
            // A vanished key without a dot is a removed object, and a vanished PlayerPrefs key is
            // a deleted value; both print with a minus.
            if (!key.Contains('.') || key.StartsWith("PlayerPrefs."))
            {
                Console.WriteLine("  - " + key);
            }
            else if (before[key] == "disabled" && after.ContainsKey(key.Split('.')[0]))
            {
                Console.WriteLine("  " + key + ": disabled -> enabled");
            }
        }
        PrintLog();
    }

    static void Show()
    {
        // Leaves out objects that are off and every key whose object part names an object not
        // active in the hierarchy, so children of hidden panels stay out too; when Find gives null
        // for the prefix, the key is shown.
        foreach (var p in State().Where(p => p.Value != "off" && !(Engine.Find(p.Key.Split('.')[0]) is GameObject g && !g.activeInHierarchy)))
        {
            Console.WriteLine("  " + p.Key + " = " + p.Value);
        }
        PrintLog();
    }

    static void PrintLog()
    {
        // Log lines are printed once and then cleared, so each report shows only what was logged
        // since the last one.
        foreach (var line in Engine.Log)
        {
            Console.WriteLine("  log: " + line);
        }
        Engine.Log.Clear();
        if (Engine.QuitRequested)
        {
            Console.WriteLine("quit");
        }
    }
}
