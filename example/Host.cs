// The start: a short host program that does Unity's part. It registers the two scenes, loads the
// logo scene, runs the engine stand-in's frame loop and passes on the player's typed input.
using System;
using System.Globalization;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>
    /// Reads one command per line from standard input and runs it, stopping as soon as the engine
    /// reports a quit or input runs out.
    /// </summary>
    public static void Main()
    {
        var host = new Host();
        string line;
        // QuitRequested is tested before ReadLine, so a command that quits ends the run without
        // waiting for one more line.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
        // Quits here only when input ended first, so Application.Quit is not called again after a
        // command already quit.
        if (!Engine.QuitRequested)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Registers both scene builders and then loads Logo; Game is not loaded from here, so any
    /// switch to it comes from the scripts.
    /// </summary>
    public Host()
    {
        Engine.RegisterScene("Logo", BuildLogo);
        Engine.RegisterScene("Game", BuildGame);
        Engine.LoadScene("Logo");
    }

    public void Execute(string line)
    {
        // A count of 2 keeps the command word apart from the whole rest of the line: "net off"
        // gives net and off, while "show" gives one word and an empty argument below.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without an echo, so a script can carry
        // its own comments.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        var arg = words.Length > 1 ? words[1].Trim() : "";
        // The trimmed command is echoed first, so its output follows it in the transcript.
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "click":
                Click(arg);
                break;
            case "key":
                // Enum.Parse wants the exact KeyCode name, such as Escape, and throws on an
                // unknown one; one engine step then lets the scripts see the press.
                Input.PressKey(Enum.Parse<KeyCode>(arg));
                Engine.Run(Engine.Step);
                break;
            case "drag":
                // The drag distance goes through the Mouse X axis, since the gesture itself
                // carries only the picked object.
                Input.SetAxis("Mouse X", Number(arg));
                Engine.Do(() => EasyTouch.RaiseDrag(new Gesture { pickedObject = Picked() }));
                Engine.Run(Engine.Step);
                break;
            case "pinch":
                // The sign picks the gesture and the size is its magnitude: pinch -1.5 raises a
                // pinch-in with deltaPinch 1.5, while pinch 0 counts as a pinch-out.
                var pinch = new Gesture { pickedObject = Picked(), deltaPinch = Math.Abs(Number(arg)) };
                Engine.Do(() => { if (Number(arg) < 0) EasyTouch.RaisePinchIn(pinch); else EasyTouch.RaisePinchOut(pinch); });
                Engine.Run(Engine.Step);
                break;
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "net":
                // Any argument other than off, including none, makes the network reachable.
                Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                Console.WriteLine(Show());
                break;
            case "buttons":
                // Lists only the names CanPress accepts, in the dictionary's order.
                Console.WriteLine(string.Join(" ", buttons.Keys.Where(CanPress)));
                break;
            default:
                Console.WriteLine("commands: click NAME, key Escape, drag DX, pinch D, wait SECONDS, net on|off, show, buttons");
                break;
        }
    }

    /// <summary>Presses a button as Unity's event system would; a held button is let go after half a second.</summary>
    public bool Click(string name)
    {
        // Names that are unknown, inactive or blocked by a canvas group are refused, and nothing
        // runs.
        if (!CanPress(name))
        {
            Console.WriteLine("no button '" + name + "' can be pressed now");
            return false;
        }
        // The selection is set before the handler runs, so a handler reading the current selection
        // sees this button; the 100 collection slots share one handler and differ only in this.
        EventSystem.current.currentSelectedGameObject = buttons[name].button;
        Engine.Do(buttons[name].handler);
        // Only move_up and move_down have releases: half a second of frames runs while they are
        // held, then the release handler.
        if (releases.TryGetValue(name, out var release))
        {
            Engine.Run(0.5f);
            Engine.Do(release);
        }
        Engine.Run(Engine.Step);
        return true;
    }

    /// <summary>Only an active button that no canvas group makes non-interactable can be pressed.</summary>
    public bool CanPress(string name)
    {
        // Unknown names and buttons that are inactive themselves or through a parent can't be
        // pressed.
        if (!buttons.TryGetValue(name, out var entry) || !entry.button.activeInHierarchy)
        {
            return false;
        }
        // Walks from the button up to the root; any CanvasGroup on the way with interactable off
        // blocks it, as the group on each collection slot does at first.
        for (var t = entry.button.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>EasyTouch picks through colliders: the active object under the finger with an enabled BoxCollider.</summary>
    private static GameObject Picked()
    {
        // FindObjectsOfTypeAll also returns inactive and disabled colliders, hence the filter, and
        // the first match wins. In the game scene built here only Weapon has a BoxCollider and it
        // starts disabled, so gestures carry a null pickedObject until it is enabled.
        var colliders = (BoxCollider[])Resources.FindObjectsOfTypeAll(typeof(BoxCollider));
        return colliders.FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy)?.gameObject;
    }

    private static float Number(string text)
    {
        // Invariant culture makes 0.5 parse the same on every machine; text that is not a number
        // throws.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>What the player sees: the open panels, every active label, and the scene's state.</summary>
    public string Show()
    {
        var lines = new System.Collections.Generic.List<string>();
        // logo is set only while the logo scene is up, so this branch shows just its fade.
        if (logo != null)
        {
            lines.Add(string.Format(CultureInfo.InvariantCulture, "logo alpha {0:0.00}", logo.canvasRenderer.GetAlpha()));
            return string.Join(Environment.NewLine, lines);
        }
        lines.Add("open: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        var slots = ui.collectButtonsParent.transform;
        // Labels under the collection slots are left out, else the 100 slot numbers would flood
        // the view; empty texts are skipped too.
        foreach (var text in ((Text[])Resources.FindObjectsOfTypeAll(typeof(Text))).Where(t => t.gameObject.activeInHierarchy && t.text != ""))
        {
            if (!IsUnder(text.transform, slots))
            {
                lines.Add("  " + text.gameObject.name + ": " + text.text);
            }
        }
        if (ui.collectionBoard.activeInHierarchy)
        {
            // Relies on the board's layout: child i-1 of CollectButtons is Slot i, its first child
            // is the collect button, and the Sword under that is active for a collected weapon.
            var collected = Enumerable.Range(1, 100).Where(i => slots.GetChild(i - 1).GetChild(0).Find("Sword").gameObject.activeSelf);
            lines.Add("collected: " + string.Join(" ", collected) + "; can inspect: " + string.Join(" ", Enumerable.Range(1, 100).Where(i => CanPress("collect" + i))));
        }
        if (ui.reinforceSlider.activeInHierarchy)
        {
            lines.Add(string.Format(CultureInfo.InvariantCulture, "bar {0:0.00}", ui.reinforceSlider.transform.Find("Slider").GetComponent<Image>().fillAmount));
        }
        // The weapon shown is the first active child of Weapon, or none; the shade is the red
        // channel of the sword material.
        var shown = weapon.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf);
        lines.Add(string.Format(CultureInfo.InvariantCulture, "weapon {0}, shade {1:0.0}, at {2} turned {3} scale {4:0.00}; camera y {5:0.00}",
            shown?.gameObject.name, reinforce.swordMat.color.r, weapon.transform.position, weapon.transform.rotation, weapon.transform.localScale.x, camera.transform.position.y));
        lines.Add("badges: " + string.Join(" ", ui.badges.Where(b => b.activeSelf).Select(b => b.name)));
        // The last sound is named only while the effects source is still playing.
        lines.Add("music " + (sound.bgmAudioSource.isPlaying ? "playing" : "stopped") + ", effects " + (sound.sfxMuteMode ? "off" : "on")
            + (sound.sfxAudioSource.isPlaying ? ", last sound " + sound.sfxAudioSource.clip.name : ""));
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Also true when t is the ancestor itself.
    /// </summary>
    private static bool IsUnder(Transform t, Transform ancestor)
    {
        for (; t != null; t = t.parent)
        {
            if (t == ancestor)
            {
                return true;
            }
        }
        return false;
    }
}
