// The start's commands, one a line: they play the player's and the engine's part.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
    /// <summary>
    /// A wait advances the game in steps of this length, so wait 1 runs Round(1 / 0.02) = 50 ticks.
    /// </summary>
    const float frame_time = 0.02f;
    const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    public const string help = "scene NAME | wait SECONDS | key Escape | mouse N | touch FINGER began|moved|ended X Y"
        + " | click Component.Method [ARG] | focus true|false | invite PLAYER | set Class.field VALUE | spawn PREFAB X Y | show | quit";

    public static void Run(string line)
    {
        // Empty words are dropped, so extra spaces are harmless and a blank line does nothing; a
        // command short of arguments throws, and Program prints the exception.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "scene": SceneManager.LoadScene(w[1]); break;
            // Input waits for the next frame that a wait runs.
            case "wait":
                // At least one tick runs, so wait 0.001, which rounds to 0 steps, still advances
                // one frame.
                for (int i = Math.Max(1, (int)Math.Round(Number(w[1]) / frame_time)); i > 0; i--) Engine.Tick(frame_time);
                break;
            case "key": Input.Press(Enum.Parse<KeyCode>(w[1])); break;
            case "mouse": Input.Click(int.Parse(w[1])); break;
            case "touch":
                Input.Feed(new Touch { fingerId = int.Parse(w[1]), phase = Enum.Parse<TouchPhase>(w[2], true), position = new Vector2(Number(w[3]), Number(w[4])) });
                break;
            case "click":
                {
                    var (type, name) = Member(w[1]);
                    var method = type.GetMethod(name, members);
                    // Words after the member path fill the parameters in order, and a parameter
                    // with no word gets its declared default: click X.M 5 on M(int a, int b = 3)
                    // passes 5 and 3.
                    var args = method.GetParameters().Select((p, i) => i + 2 < w.Length ? Parse(w[i + 2], p.ParameterType) : p.DefaultValue).ToArray();
                    // Static methods need no target; instance methods run on the first matching
                    // component that Find returns.
                    method.Invoke(method.IsStatic ? null : Find(type), args);
                    break;
                }
            case "set":
                {
                    var (type, name) = Member(w[1]);
                    var field = type.GetField(name, members);
                    // The value word is converted to the field's type, so an array field takes a
                    // comma list.
                    field.SetValue(field.IsStatic ? null : Find(type), Parse(w[2], field.FieldType));
                    break;
                }
            case "focus": Engine.Broadcast("OnApplicationFocus", bool.Parse(w[1])); break;
            case "invite": Invitations.Deliver(w[1]); break;
            case "spawn": Object.Instantiate(Scenes.prefabs[w[1]], new Vector2(Number(w[2]), Number(w[3])), Quaternion.identity); break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine(help); break;
        }
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static object Parse(string s, Type type)
    {
        // Arrays split on commas and convert each item, so 1,2,3 for an int[] gives three ints;
        // since words split on spaces, no item can hold one.
        if (!type.IsArray) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        var items = s.Split(',');
        var array = Array.CreateInstance(type.GetElementType(), items.Length);
        for (int i = 0; i < items.Length; i++) array.SetValue(Parse(items[i], type.GetElementType()), i);
        return array;
    }

    static (Type, string) Member(string path)
    {
        // The last dot splits type from member, so a namespaced path such as
        // Assets.All_Scripts.Status_Scene.count_load_level1_scene works.
        int dot = path.LastIndexOf('.');
        var name = path[..dot];
        // Searches the game's and the engine's assemblies and takes the first type whose short or
        // full name matches.
        var type = new[] { typeof(ScoreController).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name || t.FullName == name);
        return (type, path[(dot + 1)..]);
    }

    /// <summary>
    /// Subclasses match too, so AimingVikings finds whichever player comes first in Engine.objects;
    /// the result is null when nothing matches.
    /// </summary>
    static object Find(Type type) => Engine.objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);

    // Each active object with its position and what it shows.
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // Only these component kinds add a fragment. Newlines in texts are escaped so each
            // object prints on one line, and a scale shows only when it is not 1, as for the
            // buttons shrunk to 0.
            var parts = o.GetComponents<Component>().Select(c => c switch
            {
                Text t => $"text=\"{t.text.Replace("\n", "\\n")}\"",
                Image i => $"sprite={i.sprite?.name} fill={i.fillAmount:0.##}",
                SpriteRenderer s when s.enabled => $"sprite={s.sprite?.name}",
                AudioSource a when a.isPlaying => "playing",
                Transform t when t.localScale.x != 1 => $"scale={t.localScale.x:0.##}",
                _ => null,
            }).Where(p => p != null);
            Console.WriteLine($"{o.name} {o.transform.position} {string.Join(" ", parts)}".TrimEnd());
        }
    }
}
