/*
 * Builds the scene once, then reads lines until input ends or the game quits; each line runs its
 * frames with the same held keys and then prints one snapshot of both screens and a count of the
 * other characters by type.
 */
using System;
using System.Linq;
using UnityEngine;

// runs the game at 60 frames a second: each line of standard input is a number of frames and the
// keys held during them; after each line it prints what the screens show
public static class Program
{
    public static void Main()
    {
        GameManager game = Scene.Build();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Key names must match KeyCode members exactly, as Enum.Parse throws otherwise; "60 W
            // LeftShift" runs 60 frames with W and LeftShift held.
            KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
            // Quitting stops the frames at once, yet the line's snapshot still prints before the
            // outer loop ends.
            for (int frame = int.Parse(words[0]); frame > 0 && !Application.hasQuit; frame--)
            {
                FrameLoop.Run(1f / 60f, keys);
            }
            Print(game);
        }
    }

    static void Print(GameManager game)
    {
        Console.WriteLine($"> {string.Join(" ", "countdown", Quote(game.ZombieCountDownText), Quote(game.DoctorCountDownText), "score", game.ZombieScoreText.text)}");
        Print("zombie", game.ZombiePlayer);
        Print("doctor", game.DoctorPlayer);
        Console.WriteLine("  medkits " + string.Join(" ", game.DoctorHealthPacks.Select(pack => pack.sprite?.name)));
        Console.WriteLine($"  game over {Quote(game.ZombieGameOverText)} {Quote(game.DoctorGameOverText)}");
        Console.WriteLine($"  instructions {Quote(game.zombiePlayInstructions)} {Quote(game.doctorPlayInstructions)}");
        // The two players are left out, and types are listed in CharacterType's declaration order.
        Console.WriteLine("  npcs " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Character>()
            .Where(npc => npc != game.ZombiePlayer && npc != game.DoctorPlayer)
            .GroupBy(npc => npc.CharacterType).OrderBy(type => type.Key).Select(type => $"{type.Key} {type.Count()}")));
    }

    static void Print(string player, Character character)
    {
        Console.WriteLine($"  {player} at {character.transform.position} health {character.Health:F1} says {Quote(character.Speech)}");
    }

    static string Quote(TMPro.TextMeshPro text)
    {
        // Newlines are escaped so each snapshot field stays on one output line.
        return "\"" + text.text.Replace("\n", "\\n") + "\"";
    }
}
