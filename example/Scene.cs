/*
 * Creates the GameManager and fills its fields before any frame runs, so they are already set when
 * the first FrameLoop.Run calls Start. The NPC, Room and Cupboard prefabs are flagged isPrefab, so
 * the frame loop neither starts nor finds them; the two players are live copies of the NPC prefab.
 * Each camera's child objects carry that side's texts, bars and icons, all made through the Art,
 * Text and Child helpers.
 */
using TMPro;
using UnityEngine;

// builds in code what the scene and its three prefabs hold, wired as the scripts' fields need
public static class Scene
{
    public static GameManager Build()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();

        // the NPC prefab, which the players are copies of too
        GameObject npc = new GameObject("NPC") { isPrefab = true };
        Character character = npc.AddComponent<Character>();
        character.AudioSource = npc.AddComponent<AudioSource>();
        // VirtualAudioSource has no field for the AudioSource and finds the one added above
        // through GetComponent when it plays.
        npc.AddComponent<VirtualAudioSource>();
        character.Sprite = Art(npc.transform, "Sprite");
        character.Speech = Text(npc.transform, "Speech", "");
        game.NPCPrefab = npc;

        // the room prefab
        GameObject room = new GameObject("Room") { isPrefab = true };
        Room roomScript = room.AddComponent<Room>();
        roomScript.FloorSprite = Art(room.transform, "Floor");
        // Sprites made with new belong to no game object; only these fields refer to them.
        roomScript.FloorStartSprite = new Sprite { name = "FloorStart" };
        roomScript.FloorSprites = new Sprite[] { new Sprite { name = "Floor1" }, new Sprite { name = "Floor2" } };
        game.RoomPrefab = room;

        // the cupboard prefab
        GameObject cupboard = new GameObject("Cupboard") { isPrefab = true };
        Cupboard cupboardScript = cupboard.AddComponent<Cupboard>();
        cupboardScript.Sprite = Art(cupboard.transform, "Cupboard");
        cupboardScript.SearchBar = Art(cupboard.transform, "SearchBar");
        cupboardScript.OpenSprite = new Sprite { name = "CupboardOpen" };
        game.CupboardPrefab = cupboard;

        // the players
        game.ZombiePlayer = Object.Instantiate(npc, Vector3.zero, Quaternion.identity).GetComponent<Character>();
        // The copy keeps the prefab's name NPC until renamed here.
        game.ZombiePlayer.gameObject.name = "Zombie";
        game.DoctorPlayer = Object.Instantiate(npc, Vector3.zero, Quaternion.identity).GetComponent<Character>();
        game.DoctorPlayer.gameObject.name = "Doctor";
        // The burst is a child of the doctor, so it moves with the doctor's position.
        game.DoctorCleanseBurst = Art(game.DoctorPlayer.transform, "CleanseBurst");

        // the zombie's screen on the left half, the doctor's on the right
        game.ZombieCamera = Camera("ZombieCamera", new Rect(0f, 0f, 0.5f, 1f));
        game.DoctorCamera = Camera("DoctorCamera", new Rect(0.5f, 0f, 0.5f, 1f));
        Transform zombieScreen = game.ZombieCamera.transform;
        Transform doctorScreen = game.DoctorCamera.transform;
        // The HUD hangs under each camera's transform and so follows that camera's position.
        game.ZombieCountDownText = Text(zombieScreen, "CountDown", "");
        game.ZombieScoreText = Text(zombieScreen, "Score", "0");
        game.ZombieHealthBar = Art(zombieScreen, "HealthBar");
        game.ZombieLeapBar = Art(zombieScreen, "LeapBar");
        game.zombieHealthIcon = Art(zombieScreen, "HealthIcon");
        game.zombieLeapIcon = Art(zombieScreen, "LeapIcon");
        game.ZombieGameOverText = Text(zombieScreen, "GameOver", "");
        game.ZombieGameOverPlane = Art(zombieScreen, "GameOverPlane").gameObject;
        game.zombiePlayInstructions = Text(zombieScreen, "Instructions", "WASD TO MOVE\nL SHIFT TO LEAP");
        game.DoctorCountDownText = Text(doctorScreen, "CountDown", "");
        game.DoctorHealthBar = Art(doctorScreen, "HealthBar");
        game.DoctorHealthPacks = new SpriteRenderer[] { Art(doctorScreen, "MedKit1"), Art(doctorScreen, "MedKit2"), Art(doctorScreen, "MedKit3") };
        game.doctorHealthIcon = Art(doctorScreen, "HealthIcon");
        game.DoctorGameOverText = Text(doctorScreen, "GameOver", "");
        game.DoctorGameOverPlane = Art(doctorScreen, "GameOverPlane").gameObject;
        game.doctorPlayInstructions = Text(doctorScreen, "Instructions", "ARROWS TO MOVE\nRETURN TO HEAL\nR SHIFT TO CLEANSE");
        return game;
    }

    static Camera Camera(string name, Rect rect)
    {
        Camera camera = new GameObject(name).AddComponent<Camera>();
        camera.rect = rect;
        // Both cameras start at the origin in x and y, 10 units back on z; only rect tells them
        // apart, its x of 0 or 0.5 picking the screen half.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        return camera;
    }

    // a child with a renderer of blank art
    static SpriteRenderer Art(Transform parent, string name)
    {
        SpriteRenderer renderer = Child<SpriteRenderer>(parent, name);
        // The sprite takes the child's name, so Art(doctorScreen, "MedKit1") holds a sprite called
        // MedKit1 until the game assigns another.
        renderer.sprite = new Sprite { name = name };
        return renderer;
    }

    static TextMeshPro Text(Transform parent, string name, string text)
    {
        TextMeshPro textMesh = Child<TextMeshPro>(parent, name);
        textMesh.text = text;
        return textMesh;
    }

    static T Child<T>(Transform parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        // With this project's Transform the child's local position stays zero, so it sits at its
        // parent's place.
        child.transform.parent = parent;
        return child.AddComponent<T>();
    }
}
