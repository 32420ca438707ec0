/*
 * Drives the game as a text console: Main loads the scene named by the first argument, prints its
 * screen, then plays each typed line until input ends or the game quits. Play turns a line's words
 * into held keys, a scroll amount, a pointer object and actions to run first, then runs
 * Engine.Frame once per step with that same input. Screen stores the objects it lists in shown,
 * which Find reads on the next line so that an object can be named by its printed number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It builds the named scene, plays a frame of typed input per
/// line and prints what the screen would show.
/// </summary>
public static partial class Program
{
    // The objects of the last printout, by number.
    public static List<GameObject> shown = new List<GameObject>();

    static void Main(string[] args)
    {
        // With no argument the game starts at Story1.
        var scene = args.Length > 0 ? args[0] : "Story1";
        // Engine.Load indexes Engine.scenes directly and would throw on an unknown name, so the
        // name is checked here first.
        if (!Engine.scenes.ContainsKey(scene))
        {
            System.Console.WriteLine("unknown scene: " + scene);
            return;
        }
        System.Console.Write(Load(scene));
        string line;
        // Stops once a frame has called Application.Quit, or when ReadLine gives null at the end
        // of input.
        while (!Engine.quit && (line = System.Console.ReadLine()) != null)
        {
            System.Console.Write(Play(line));
        }
    }

    public static string Load(string scene)
    {
        Engine.Load(scene);
        return Screen();
    }

    /// <summary>
    /// Plays one line of input (its words are in the README) and returns the screen, or one line
    /// naming a word or object it can't read, without playing.
    /// </summary>
    public static string Play(string line)
    {
        var keys = new List<KeyCode>();
        var before = new List<System.Action>();
        float seconds = 0, scroll = 0;
        GameObject pointer = null;
        foreach (var word in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            var p = word.Split(':');
            // A missing part such as "over" with no name, a bad number, an unknown object or an
            // unknown key all land in the catch, so a bad line plays no frame at all.
            try
            {
                switch (p[0])
                {
                    case "for": seconds = float.Parse(p[1]); break;
                    case "scroll": scroll = float.Parse(p[1]); break;
                    case "over": pointer = Find(p[1]); break;
                    case "click": pointer = Find(p[1]); keys.Add(KeyCode.Mouse0); break;
                    case "rclick": pointer = Find(p[1]); keys.Add(KeyCode.Mouse1); break;
                    case "hit":
                        var a = Find(p[1]);
                        var b = Find(p[2]);
                        // Hit and at are held back until every word has parsed, so a line with a
                        // bad word later on moves and collides nothing; they then run in the order
                        // typed, before the first frame.
                        before.Add(() => Engine.Collide(a, b));
                        break;
                    case "at":
                        var t = Find(p[1]).transform;
                        // Only x and y are typed; z is kept.
                        var position = new Vector3(float.Parse(p[2]), float.Parse(p[3]), t.position.z);
                        before.Add(() => t.position = position);
                        break;
                    // The key name must match the enum exactly: "Space" works and "space" is
                    // refused.
                    default: keys.Add(System.Enum.GetNames<KeyCode>().Contains(word) ? System.Enum.Parse<KeyCode>(word) : throw new System.FormatException()); break;
                }
            }
            catch (System.Exception)
            {
                return "unknown word or object: " + word + "\n";
            }
        }
        before.ForEach(act => act());
        // For example, for:1 gives 1 / 0.02 = 50 frames and for:0.01 rounds 0.5 to 0 and is raised
        // to 1. The count does not depend on Time.timeScale, which only shortens each frame's
        // deltaTime.
        var frames = System.Math.Max(1, (int)System.Math.Round(seconds / Engine.step));
        for (var i = 0; i < frames && !Engine.quit; i++)
        {
            // Every frame holds the same keys, so GetKeyDown is true only in the line's first
            // frame; pressing the same key again needs a line without it in between.
            Engine.Frame(keys, scroll, pointer);
        }
        return Screen();
    }

    // An object's number in the last printout, or the first object of that name.
    static GameObject Find(string name)
    {
        // A number outside the last printout falls through to a name lookup.
        var g = int.TryParse(name, out var i) && i >= 0 && i < shown.Count ? shown[i] : GameObject.Find(name);
        return g ?? throw new KeyNotFoundException(name);
    }

    public static string Screen()
    {
        // A copy, so the numbers printed here stay valid for Find even as objects come and go.
        shown = Engine.objects.ToList();
        var s = new StringBuilder($"{Application.loadedLevelName} time {Engine.time:0.00}: money {DataRepo.money} scrap {DataRepo.scrap} fuel {DataRepo.fuel} vodka {DataRepo.vodka}\n");
        for (var i = 0; i < shown.Count; i++)
        {
            var g = shown[i];
            var t = g.transform;
            s.Append($"{i} {g.name} ({t.position.x:0.##}, {t.position.y:0.##}) {t.eulerAngles.z:0.#}deg");
            var text = g.GetComponent<TextMesh>();
            if (text)
            {
                s.Append($" text \"{text.text.Replace("\n", "\\n")}\" scale {t.localScale.x:0.##}");
            }
            var renderer = g.GetComponent<Renderer>();
            if (renderer)
            {
                s.Append(renderer.enabled ? " shown" : " hidden");
            }
            var trail = g.GetComponent<TrailRenderer>();
            if (trail)
            {
                s.Append($" trail {trail.time}");
            }
            var audio = g.GetComponent<AudioSource>();
            if (audio)
            {
                s.Append($" volume {audio.volume}");
            }
            var camera = g.GetComponent<Camera>();
            if (camera)
            {
                s.Append($" camera {(camera.enabled ? "on" : "off")} size {camera.orthographicSize:0.##}");
            }
            var body = g.GetComponent<Rigidbody2D>();
            if (body)
            {
                s.Append($" {body.bodyType} force ({body.force.x:0.#}, {body.force.y:0.#})");
            }
            var joints = g.components.OfType<FixedJoint2D>().ToList();
            if (joints.Count > 0)
            {
                s.Append($" joints {joints.Count(j => j.enabled)} of {joints.Count} enabled");
            }
            s.AppendLine();
        }
        return s.ToString();
    }
}
