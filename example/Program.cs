// The start: runs the splash into "Menu", opens Game 2 and plays one command a line from standard input:
// drag PIECE TARGET, wait SECONDS, back, escape, music on|off, sound on|off. Prints the state after each.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Splash and Game2 each build their scene and run at least one frame, so the first Print
    /// already shows a dealt level; after that each non-blank input line is echoed, run, then
    /// followed by a full Print.
    /// </summary>
    static void Main()
    {
        Scenes.Splash();
        // Shows the level the splash frame left loaded, before Game2 replaces it.
        Console.WriteLine("level " + Application.loadedLevelName);
        Scenes.Game2();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces act as one, and an all-space line yields no
            // words, so it is skipped without echo or print.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            Run(words);
            Print();
        }
    }

    /// <summary>
    /// Picks a command by its first word and argument count; anything else prints unknown command.
    /// wait steps frames of 0.02 s until their total reaches the seconds, so wait 0.05 runs three
    /// frames (t = 0, 0.02, 0.04), and with the invariant culture "0,5" fails to parse. The music
    /// and sound commands use GameObject.Find, which sees only active objects, so they depend on
    /// the kept Music and Sound objects from the splash.
    /// </summary>
    static void Run(string[] words)
    {
        // A lone command word gets an empty argument, so music or sound alone matches neither on
        // nor off, and wait alone fails to parse.
        string arg = words.Length > 1 ? words[1] : "";
        if (words[0] == "drag" && words.Length == 3)
        {
            // Both names are looked up so each missing one is reported, and the drag runs only
            // when both exist.
            GameObject piece = Find(words[1]), target = Find(words[2]);
            if (piece != null && target != null) Scenes.Drag(piece, target);
        }
        else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Scenes.Wait(seconds);
        else if (words[0] == "back")
        {
            // After back or escape has loaded Menu this object is destroyed, so a second back only
            // reports an unknown name.
            GameObject game = Find("Game_2_Controller");
            if (game != null) game.GetComponent<Game_2_Controller>().PrivScen();
        }
        else if (words[0] == "escape")
            Scenes.Escape();
        else if (words[0] == "music" && arg == "on")
            GameObject.Find("Music").GetComponent<MusicController>().mPlay();
        else if (words[0] == "music" && arg == "off")
            GameObject.Find("Music").GetComponent<MusicController>().mPause();
        else if (words[0] == "sound" && (arg == "on" || arg == "off"))
            GameObject.Find("Sound").GetComponent<SoundController>().Volume = arg == "on" ? 1 : 0;
        else
            Console.WriteLine("unknown command: " + string.Join(" ", words));
    }

    /// <summary>
    /// Scans Engine.objects directly, so inactive objects such as a filled outline still match,
    /// unlike GameObject.Find; the first of equal names wins, and a miss returns null after the
    /// message.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject g = Engine.objects.FirstOrDefault(o => o.name == name);
        if (g == null) Console.WriteLine("unknown name: " + name);
        return g;
    }

    static void Print()
    {
        Console.WriteLine("level " + Application.loadedLevelName);
        // Outside Game 2 this finds nothing, so only the level, sound and ad lines print.
        GameObject game = GameObject.Find("Game_2_Controller");
        if (game != null)
        {
            Game_2_Controller controller = game.GetComponent<Game_2_Controller>();
            Console.WriteLine("CountItem " + controller.CountItem + ", background " + Name(controller.fon.sprite));
            // The prefixes pick the four pieces and their outlines; those left disabled for a
            // smaller level, or deactivated once a piece fills them, are not listed.
            foreach (GameObject g in Engine.objects.Where(g => g.name.StartsWith("insert") || g.name.StartsWith("place")))
            {
                Image image = g.GetComponent<Image>();
                PuzzleElementController piece = g.GetComponent<PuzzleElementController>();
                if (image.enabled && g.activeSelf)
                    Console.WriteLine("  " + g.name + " " + Name(image.sprite) + " at " + g.transform.position
                        + (piece != null && piece.m_SetInTrue ? " placed" : ""));
            }
        }
        // Lists every object carrying an AudioSource, kept or in the level, with its running count
        // of plays.
        Console.WriteLine("sounds played: " + string.Join(", ", Engine.objects.Select(g => g.GetComponent<AudioSource>())
            .Where(a => a != null).Select(a => a.name + " " + a.timesPlayed + (a.isPlaying ? " (playing)" : ""))));
        GameObject particles = GameObject.Find("ParticleSystem");
        if (particles != null) Console.WriteLine("particles played: " + particles.GetComponent<ParticleSystem>().timesPlayed);
        // These static counts run across the whole session; level loads do not reset them.
        Console.WriteLine("ads loaded: " + InterstitialAd.Loaded + ", shown: " + InterstitialAd.Shown);
    }

    static string Name(Sprite sprite)
    {
        return sprite == null ? "(none)" : sprite.name;
    }
}
