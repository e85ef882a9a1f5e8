// The host: plays the engine's part for the game's scripts. It loads the scene Logo, then reads
// one command a line from standard input until its end (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    public static void Main() {
        // Interpolated numbers in Show format with the current culture, so fixing it to invariant
        // keeps a point as the decimal separator, as in "(1.50, 0.25)", whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>A new world: the scenes are registered and Logo is loaded.</summary>
    public static void Start() {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Logo");
    }

    public static void Command(string line) {
        // Runs of spaces give no empty words, so a blank or all-space line yields an empty array,
        // FirstOrDefault gives null and the line is skipped without running a frame.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()) {
        case null:
            return;
        case "wait":
            Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        case "click":
            Click(words[1]);
            break;
        case "tap":
            var catcher = (NGUIFallThroughCatcher)UnityEngine.Object.FindObjectOfType(typeof(NGUIFallThroughCatcher));
            // Press, release, then click, in that order, each sent to every behaviour on the
            // catcher's object.
            catcher.gameObject.SendMessage("OnPress", true);
            catcher.gameObject.SendMessage("OnPress", false);
            catcher.gameObject.SendMessage("OnClick");
            break;
        case "background":
        case "foreground":
            Engine.Broadcast("OnApplicationPause", words[0] == "background");
            break;
        case "show":
            Show();
            return;
        default:
            Console.WriteLine("unknown command: " + line);
            return;
        }
        // Only the cases that break reach this line, so each of their actions is followed by
        // exactly one frame in which Start, Update, coroutines and physics can react; the other
        // cases return before it.
        Engine.Step();
    }

    /// <summary>Runs frames for the given seconds at the frame rate.</summary>
    static void Wait(float seconds) {
        // At the default 30 frames a second, wait 2.5 runs Math.Round(75) = 75 frames, and wait
        // 0.01 rounds 0.3 down to none; the count ignores Time.timeScale, which changes only how
        // far each frame advances.
        for (int frames = (int)Math.Round(seconds * Application.targetFrameRate); frames > 0; frames--) Engine.Step();
    }

    static void Click(string name) {
        // LastOrDefault takes the newest active object of that name that has a Button, so where
        // several match, such as the close buttons of different windows, the one made last wins.
        var button = Engine.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null)?.GetComponent<Button>();
        if (button == null) Console.WriteLine("no button " + name);
        else if (!button.enabled || !button.interactable) Console.WriteLine("button " + name + " cannot be pressed");
        else button.onClick.Invoke();
    }

    static void Show() {
        // One line per active object in creation order, for example "logo (0.00, 0.00) image -
        // alpha 0.00"; scale is printed only when x differs from 1, and an image without a sprite
        // shows a dash.
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy)) {
            var p = o.transform.position;
            var line = $"{o.name} ({p.x:0.00}, {p.y:0.00})";
            if (o.transform.localScale.x != 1) line += $" scale {o.transform.localScale.x:0.0}";
            var text = o.GetComponent<Text>();
            if (text != null) line += " text \"" + text.text + "\"";
            var image = o.GetComponent<Image>();
            if (image != null) line += $" image {(image.sprite != null ? image.sprite.name : "-")} alpha {image.color.a:0.00}";
            var sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
            Console.WriteLine(line);
        }
    }
}
