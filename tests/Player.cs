using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as a player does: a fresh start of the example's game, then its typed commands.
static class Player
{
    static StringWriter output;
    public const string Menu = "wait 0.1";
    public const string Showroom = "wait 0.1\nclick PlayButton\nwait 0.6";
    public const string Level1 = "wait 0.1\nload 01\nwait 3.5";
    public const string Pickup = "drive Pick Point\nwait 7";
    public const string Dropoff = "drive Drop Point\nwait 14";

    // Starts the game from cleared PlayerPrefs (or, restarting, from those saved) and types the commands.
    public static string Play(string commands, bool restart = false)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "busgame-tests", "playerprefs.txt");
        PlayerPrefs.loadedFrom = null;
        if (!restart) PlayerPrefs.DeleteAll();
        output = new StringWriter();
        Game.Start(output);
        return Type(commands);
    }

    // Types more commands into the running game; returns what they printed.
    public static string Type(string commands)
    {
        var start = output.GetStringBuilder().Length;
        foreach (var line in commands.Split('\n'))
            if (!Engine.quit) Game.Command(line);
        return output.ToString().Substring(start);
    }

    // Earns the price of the showroom bus at that index (1000 a step) and spare 500s, buys and selects it.
    public static string Choose(int index, int spareAds = 0) => Showroom + "\n" + Repeat("click ViewAd", 2 * index + spareAds) + "\n"
        + Repeat("click NextBus", index) + "\nclick Purchase\nclick Select\nwait 0.6";

    public static string Repeat(string command, int times) => string.Join("\n", Enumerable.Repeat(command, times));
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Trigger(string name) => Get<Animator>(name).triggers.LastOrDefault();
    public static string Scene => Application.loadedLevelName;
}
