/*
 * Runs the game from the console. Start registers both scene builders and loads the Interface
 * scene. A background thread then queues typed lines, while the main thread steps engine frames
 * whenever no line is waiting. Each line goes to Run, which turns it into mouse input, a button
 * press or a wait, and Screen then prints the active objects that show something.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scenes, turns typed lines into input while the frames run, and
/// prints what the screen shows.
/// </summary>
public static class Game
{
    public static void Main()
    {
        Start();
        Console.WriteLine("Comenzi: click X Y | move X Y | press NAME | wait S");
        Console.WriteLine(Screen());
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            // ReadLine gives null at end of input, and CompleteAdding then lets IsCompleted turn
            // true once the queue is empty, which ends Main.
            for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            // TryTake does not block, so frames keep running between typed lines.
            if (!lines.TryTake(out var line))
            {
                EngineLoop.Frame();
                continue;
            }
            Console.WriteLine("> " + line);
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Start()
    {
        Scenes.LoadData();
        EngineLoop.RegisterScene("Interface", Scenes.Interface);
        EngineLoop.RegisterScene("clasa2_tests", Scenes.Tests);
        SceneManager.LoadScene("Interface");
        EngineLoop.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        var args = words.Length > 1 ? words[1] : "";
        // Words that are not numbers parse as 0, so "click 3 x" gives the point (3, 0).
        var point = args.Split(' ').Select(a => float.TryParse(a, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0).ToArray();
        switch (words[0])
        {
            case "click":
            case "move":
                // A missing Y falls back to 0, and only click passes true for the button.
                EngineLoop.SetMouse(new Vector3(point[0], point.ElementAtOrDefault(1), 0), words[0] == "click");
                break;
            case "press":
                // Only buttons on active objects count, matched by exact object name and required
                // to be enabled and interactable; the first match is pressed.
                var button = UnityEngine.Object.FindObjectsOfType<Button>(false).FirstOrDefault(b => b.name == args && b.enabled && b.interactable);
                if (button == null) Console.WriteLine($"no active button {args}");
                else button.onClick.Invoke();
                break;
            case "wait":
                // Steps frames until game time has moved on by S seconds, then returns without the
                // extra frame below; "wait 0" or a non-number runs no frame at all.
                for (var end = Time.time + point[0]; Time.time < end;) EngineLoop.Frame();
                return;
            default:
                Console.WriteLine("Comenzi: click X Y | move X Y | press NAME | wait S");
                return;
        }
        // One frame after the input, so it is handled before Screen prints.
        EngineLoop.Frame();
    }

    // The active objects that show something, one line each.
    public static string Screen()
    {
        var screen = new StringBuilder($"[{SceneManager.GetActiveScene().name}]\n");
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>(false))
        {
            var parts = new StringBuilder();
            var sprite = t.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled) parts.Append(Picture(sprite.sprite, sprite.sharedMaterial, sprite.color));
            var image = t.GetComponent<Image>();
            if (image != null) parts.Append(Picture(image.sprite, image.material, image.color));
            var text = t.GetComponent<TMP_Text>();
            if (text != null && !string.IsNullOrEmpty(text.text)) parts.Append($" \"{Regex.Replace(text.text, "<[^>]*>", "")}\"");
            var button = t.GetComponent<Button>();
            if (button != null) parts.Append(button.interactable ? " [button]" : " [button, off]");
            // Objects with no sprite, image, text or button are left out.
            if (parts.Length == 0) continue;
            if (t.localScale.x != 1) parts.Append($" x{t.localScale.x:0.##}");
            screen.Append(t.name).Append(':').Append(parts).Append('\n');
        }
        return screen.ToString();
    }

    /// <summary>
    /// Gives nothing without a sprite; the material name and the colour are added only when there
    /// is a material and the colour is not white.
    /// </summary>
    static string Picture(Sprite sprite, Material material, Color color) =>
        sprite == null ? "" : $" picture \"{sprite.name}\"" + (material != null ? $" ({material.name})" : "") + (color != Color.white ? $" {color}" : "");
}
