/*
 * Drives the game from the console. Main can seed Random from its first argument, registers the
 * scenes built in Scenes and loads scene 0, then passes each line of standard input to Command
 * until input ends or the engine is quitting. Commands do one of three things: advance time (run,
 * tap); call a public method of a live script, as a UI button would (click); or print what the
 * active scene shows, which sounds are playing (show), or what each Route draws as gizmos
 * (gizmos).
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console: loads the start scene and runs one command a line from standard input. An optional
/// argument seeds Random, so that a layout can be played again.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Scene loads are carried out inside a frame, so this first frame builds the start scene
        // before any command is read.
        Engine.Frame();
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            // At most four words are kept, and the last one holds the rest of the line, so an
            // object name may contain spaces: "click A B Fade Panel" gives words[3] = "Fade
            // Panel".
            Command(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    static void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            // The invariant culture reads "run 0.5" as half a second, whatever the machine's
            // locale.
            case "run": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "tap": Engine.Tap(); break;
            case "click": Click(words[1], words[2], words.ElementAtOrDefault(3)); break;
            case "show": Show(); break;
            case "gizmos": DrawGizmos(); break;
            case null: break;
            default: Console.WriteLine("commands: run SECONDS, tap, click TYPE METHOD [OBJECT], show, gizmos"); break;
        }
    }

    // What a button does: the public method of the active component of that type.
    static void Click(string type, string method, string objectName)
    {
        // Only the first enabled script whose class name matches is used, so disabled copies are
        // skipped.
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == type && b.enabled);
        MethodInfo m = target?.GetType().GetMethod(method);
        if (m == null)
        {
            Console.WriteLine($"no {type}.{method} in this scene");
            return;
        }
        try
        {
            // A method with parameters gets GameObject.Find(OBJECT) as its one argument, and a
            // method without parameters is called with none.
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { GameObject.Find(objectName) });
        }
        catch (TargetInvocationException e)
        {
            // The exception thrown inside the script is printed rather than the reflection
            // wrapper, and the console keeps reading commands.
            Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in Engine.Objects)
        {
            TMP_Text text = g.GetComponent<TMP_Text>();
            Image image = g.GetComponent<Image>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            // An enabled text wins over an image, and an image over a sprite. Fill is listed only
            // below 1 and colour only when it is not white. Objects with none of the three print
            // nothing.
            string shown = text && text.enabled ? $"text \"{text.text}\""
                : image ? $"image {image.sprite.name}" + (image.fillAmount < 1 ? $", filled {image.fillAmount:0.00}" : "")
                : sprite ? $"sprite {sprite.sprite.name}" + (sprite.color.Equals(Color.white) ? "" : ", " + sprite.color)
                : null;
            if (shown != null)
            {
                Console.WriteLine($"  {g.name} {(Vector2)g.transform.position}: {shown}");
            }
        }
        var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.name).Distinct();
        Console.WriteLine($"sound: volume {AudioListener.volume}, playing: {string.Join(", ", playing)}");
    }

    // What Route draws in the editor.
    static void DrawGizmos()
    {
        foreach (Route route in UnityEngine.Object.FindObjectsOfType<Route>())
        {
            Gizmos.drawn.Clear();
            Engine.Send(route.gameObject, "OnDrawGizmos");
            Console.WriteLine(route.name + ": " + string.Join("; ", Gizmos.drawn));
        }
    }
}
