using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the stand-in's scene is global, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from an empty scene built as the example builds it, with sounds written to a buffer
public abstract class Play : IDisposable
{
    protected readonly GameManager game;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        FrameLoop.Clear();
        Console.SetOut(output);
        game = Scene.Build();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected Character Zombie { get { return game.ZombiePlayer; } }
    protected Character Doctor { get { return game.DoctorPlayer; } }

    // runs the frames of so many seconds at 60 a second with the keys held
    protected void Seconds(float seconds, params KeyCode[] keys)
    {
        for (int frame = (int)MathF.Round(seconds * 60f); frame > 0; frame--)
        {
            FrameLoop.Run(1f / 60f, keys);
        }
    }

    protected void Frame(params KeyCode[] keys)
    {
        FrameLoop.Run(1f / 60f, keys);
    }

    protected string[] Sounds()
    {
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    protected static Room[] Rooms()
    {
        return UnityEngine.Object.FindObjectsOfType<Room>().OrderBy(room => room.RoomIndex).ToArray();
    }

    // gives the NPCs of a room the types and places a case needs; the others become inert splats
    protected static Character[] Cast(int roomIndex, params (CharacterType type, float x, float y)[] cast)
    {
        Character[] npcs = Rooms()[roomIndex].NPCs.ToArray();
        for (int i = 0; i < npcs.Length; i++)
        {
            npcs[i].CharacterType = i < cast.Length ? cast[i].type : CharacterType.BloodSplat;
            npcs[i].SetCharacterData();
            if (i < cast.Length) Place(npcs[i], cast[i].x, cast[i].y);
        }
        return npcs.Take(cast.Length).ToArray();
    }

    protected static void Place(Character character, float x, float y)
    {
        character.transform.position = new Vector3(x, y, 0f);
    }

    // a cupboard on floor 0, joined to it as Room.Initialise joins one
    protected Cupboard AddCupboard(bool hasMedPack, float x, float y)
    {
        Room room = Rooms()[0];
        Cupboard cupboard = UnityEngine.Object.Instantiate(game.CupboardPrefab, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<Cupboard>();
        cupboard.HasMedPack = hasMedPack;
        cupboard.Room = room;
        room.Furniture.Add(cupboard);
        return cupboard;
    }
}
