using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Each line of standard input is a number of frames and the keys
/// held through them (Left, Right, Up, Z), as in "30 Right"; after it the frames are run and what
/// the player would see is printed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (!int.TryParse(words[0], out int frames) || words.Skip(1).Any(w => !Keys.Contains(w)))
            {
                Console.WriteLine("expected: <frames> [Left] [Right] [Up] [Z]");
                continue;
            }
            Engine.Run(frames, words.Skip(1).Select(w => Enum.Parse<KeyCode>(w == "Z" ? w : w + "Arrow")).ToArray());
            Console.Write(Scene.Report());
        }
    }

    static readonly string[] Keys = { "Left", "Right", "Up", "Z" };
}
