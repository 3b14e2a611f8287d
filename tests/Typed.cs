using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;

// The player's input to the example host, line by line as the README shows it: typed commands, and example/play.txt,
// the README's path into level 1 and its shots.
public static class Typed
{
    /// <summary>
    /// Read once, on first use of Typed, from the test output directory, so play.txt must be copied
    /// there.
    /// </summary>
    public static readonly string[] PlayTxt = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "play.txt"));

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    // Plays play.txt from the first line that starts with from up to the first one that starts with to (or the end).
    public static void Play(string from, string to = null)
    {
        int start = Array.FindIndex(PlayTxt, l => l.StartsWith(from));
        // The search for to starts at the top of the file, so its first match must come after
        // from's, or nothing plays.
        int end = to == null ? PlayTxt.Length : Array.FindIndex(PlayTxt, l => l.StartsWith(to));
        Run(PlayTxt.Skip(start).Take(end - start).ToArray());
    }

    // What a text box on the screen shows.
    public static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<CCText>().Text;
    }
}
