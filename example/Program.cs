// The start: plays the host's part (Unity's player). It registers the game's scenes in build order,
// loads scene 0 and feeds the typed commands of shared/DESIGN.md to the running game.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Main runs the game until standard input ends or the game sets Engine.quit, passing each
    /// typed line to Game.Command in order.
    /// </summary>
    public static void Main()
    {
        Game.Start(Console.Out);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Game.Command(line);
    }
}

public static class Game
{
    /// <summary>
    /// Scenes.Register must run before LoadLevel(0), because it fills Engine.scenes in build order
    /// and index 0 is "mainMenu". LoadLevel is followed by Engine.FlushLoad here, as in the load
    /// command. The ad stubs are reset first, so every run starts with no SDK initialised.
    /// </summary>
    public static void Start(TextWriter output)
    {
        Engine.Out = output;
        Engine.Reset();
        AdNetworks.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.FlushLoad();
    }

    public static void Command(string line)
    {
        // Only the first space splits, so "move Bus 1 to Pick Point" gives the command "move" and
        // the argument "Bus 1 to Pick Point". A blank line gives the command "" and does nothing.
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // One second is 30 steps, so "wait 1.5" runs 45 steps. Invariant culture makes
                // "1.5" parse on any locale, and a quit stops the loop early. Text that is not a
                // number throws from float.Parse.
                for (int n = (int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 30); n > 0 && !Engine.quit; n--) Engine.Step();
                break;
            case "click": Click(arg); break;
            case "key":
                // Key names are matched ignoring case; an unknown name throws from Enum.Parse. The
                // key is held for one step, then moved to the released set for the next step.
                var key = Enum.Parse<KeyCode>(arg, true);
                Engine.held.Add(key);
                Engine.Step();
                Engine.held.Remove(key);
                Engine.released.Add(key);
                Engine.Step();
                break;
            case "drive":
                // PlayerCar comes first, so in Free Roam the bus itself is found rather than its
                // "Player Body" child, which is tagged Player. In the levels the buses carry the
                // Player tag.
                var bus = GameObject.FindGameObjectWithTag("PlayerCar") ?? GameObject.FindGameObjectWithTag("Player");
                // Any of the three position-freeze bits (FreezePosition is 14) counts as held.
                var held = bus?.GetComponent<Rigidbody>() is Rigidbody body && (body.constraints & RigidbodyConstraints.FreezePosition) != 0;
                if (bus == null) Engine.Out.WriteLine("No bus is driving here");
                else if (held) Engine.Out.WriteLine("The bus is held and does not move");
                else MoveOnto(bus, arg);
                break;
            case "move":
                // "move Alexis to Drop Target" splits at " to " into the object "Alexis" and the
                // target "Drop Target". Without " to " the object alone is reported as missing.
                var names = arg.Split(" to ", 2);
                var obj = GameObject.Find(names[0]);
                if (obj == null || names.Length < 2) Engine.Out.WriteLine("No " + names[0] + " here");
                else MoveOnto(obj, names[1]);
                break;
            case "load":
                Application.LoadLevel(arg);
                Engine.FlushLoad();
                break;
            case "show":
                // Only active root objects are listed; Show then walks down their active children.
                foreach (var go in Engine.objects.Where(g => g.transform.parent == null && g.activeSelf)) Show(go, 0);
                break;
            case "prefs":
                // An ordinal sort of the keys keeps the listing in the same order on every run.
                foreach (var e in PlayerPrefs.Data.OrderBy(e => e.Key, StringComparer.Ordinal))
                    Engine.Out.WriteLine(e.Key + " = " + Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "": break;
            default: Engine.Out.WriteLine("Unknown command: " + words[0]); break;
        }
    }

    // A button press: the first active behaviour in the scene with that public method, but none
    // when the method's button objects are all hidden.
    static void Click(string method)
    {
        // Scenes.buttons is static and grows with every scene built, so entries whose object now
        // compares to null are pruned before the visibility check.
        Scenes.buttons.RemoveAll(t => t.button == null);
        var tied = Scenes.buttons.Where(t => t.method == method).ToArray();
        // The hidden check applies only to methods that have registered buttons. A method with no
        // registered button goes straight to the search below.
        if (tied.Length > 0 && !tied.Any(t => t.button.activeInHierarchy)) { Engine.Out.WriteLine("The " + method + " button is not shown"); return; }
        // The first enabled behaviour on an active object, in Engine.objects order, that has a
        // public instance method with this name wins. No further behaviour is called.
        foreach (var b in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray())
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            // Every parameter gets its declared default value. An exception inside the method is
            // logged, and the step after it still runs.
            try { m.Invoke(b, m.GetParameters().Select(p => p.DefaultValue).ToArray()); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            Engine.Step();
            return;
        }
        Engine.Out.WriteLine("No button " + method + " here");
    }

    /// <summary>
    /// The object is set to the target's world position, then one step runs so the game can react
    /// to where it now is.
    /// </summary>
    static void MoveOnto(GameObject obj, string targetName)
    {
        var target = GameObject.Find(targetName);
        if (target == null) { Engine.Out.WriteLine("No " + targetName + " here"); return; }
        obj.transform.position = target.transform.position;
        Engine.Step();
    }

    /// <summary>
    /// Each level of depth indents two spaces. A child with activeSelf false is left out together
    /// with its whole subtree.
    /// </summary>
    static void Show(GameObject go, int depth)
    {
        var state = string.Concat(go.components.Select(Describe));
        Engine.Out.WriteLine(new string(' ', depth * 2) + go.name + state);
        foreach (var child in go.transform.children.Where(c => c.gameObject.activeSelf)) Show(child.gameObject, depth + 1);
    }

    /// <summary>
    /// The first matching case per component gives its text. For example, an Image with fill 0.5
    /// and the sprite "Level 02 Locked" shows "  fill 0.50  sprite Level 02 Locked". An Animator
    /// shows only its latest trigger.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        UnityEngine.UI.Text t => "  text \"" + t.text + "\"",
        UnityEngine.UI.Image i => "  fill " + i.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + (i.sprite ? "  sprite " + i.sprite.name : ""),
        Light l => "  light " + (l.enabled ? "on" : "off"),
        Camera cam => "  camera " + (cam.enabled ? "on" : "off"),
        Animator a => a.triggers.Count > 0 ? "  trigger " + a.triggers.Last() : "",
        Rigidbody r => "  constraints " + r.constraints,
        Renderer r => r.material.mainTexture ? "  texture " + r.material.mainTexture.name : "",
        _ => "",
    };
}
