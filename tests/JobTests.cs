/*
 * Each test drives the game through helpers inherited from Play and checks positions, texts,
 * sprites and counters on the GameManager held in game. Most tests first wait 3.1 s, past the
 * zombie's countdown, or 12.1 s, past both, as the countdown test establishes. The expected
 * numbers pin the game's timings, speeds and ranges.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static CharacterType;

// one test a job of shared/JOBS.md, run through GameManager as the example's scene joins it
public class JobTests : Play
{
    [Fact]
    public void StartBuildsFloorsAndPlacesThePlayers()
    {
        Frame();
        Room[] rooms = Rooms();
        // Expects eight rooms at start, room i holding 2·i humans or soldiers, and furniture, at
        // most one piece, only from room 3 on.
        Assert.Equal(Enumerable.Range(0, 8), rooms.Select(room => room.RoomIndex));
        Assert.Equal(-0.3f, rooms[0].transform.position.y);
        Assert.All(rooms, room => Assert.Equal(room.RoomIndex * 2, room.NPCs.Count(npc => npc.CharacterType == Human || npc.CharacterType == Soldier)));
        Assert.All(rooms, room => Assert.InRange(room.Furniture.Count, 0, room.RoomIndex > 2 ? 1 : 0));
        Assert.Equal(new Vector3(-1f, 0.5f, 0f), Zombie.transform.position);
        Assert.Equal(new Vector3(1f, 0.5f, 0f), Doctor.transform.position);
        Assert.Equal((CharacterType.Zombie, CharacterType.Doctor), (Zombie.CharacterType, Doctor.CharacterType));
        Assert.Equal(("2", "WAIT"), (game.ZombieCountDownText.text, game.DoctorCountDownText.text));
        Assert.All(game.DoctorHealthPacks, pack => Assert.Equal("MedKit", pack.sprite.name));
    }

    [Fact]
    public void CountdownHoldsEachPlayerUntilItsGo()
    {
        Seconds(1.5f, KeyCode.W);
        Assert.Equal(("1", "WAIT"), (game.ZombieCountDownText.text, game.DoctorCountDownText.text));
        // At 2.9 s the zombie is still at y 0.5, though W has been held throughout.
        Seconds(1.4f, KeyCode.W);
        Assert.Equal(0.5f, Zombie.transform.position.y);
        Seconds(0.2f, KeyCode.W);
        Assert.Equal("GO", game.ZombieCountDownText.text);
        Assert.True(Zombie.transform.position.y > 0.5f);
        // At 9.6 s (1.5 + 1.4 + 0.2 + 6.5) the doctor's countdown reads 2; at 11.9 s the doctor
        // has not moved, and at 12.1 s it has.
        Seconds(6.5f, KeyCode.UpArrow);
        Assert.Equal("2", game.DoctorCountDownText.text);
        Seconds(2.3f, KeyCode.UpArrow);
        Assert.Equal(0.5f, Doctor.transform.position.y);
        Seconds(0.2f, KeyCode.UpArrow);
        Assert.Equal("GO", game.DoctorCountDownText.text);
        Assert.True(Doctor.transform.position.y > 0.5f);
    }

    [Fact]
    public void ZombieWalksInsideTheFloorAndBuildsFloorsAhead()
    {
        Seconds(3.1f);
        // Holding D for 3.5 s stops the zombie at x 2, and S for 1 s stops it at y 0.
        Seconds(3.5f, KeyCode.D);
        Assert.Equal(new Vector3(2f, 0.5f, 0f), Zombie.transform.position);
        Assert.Equal(Quaternion.identity, Zombie.transform.rotation);
        Seconds(1f, KeyCode.S);
        Assert.Equal(0f, Zombie.transform.position.y);
        // A z of -0.7071, sin(-45°), is the quaternion of a -90° turn about z.
        Assert.Equal(-0.7071f, Zombie.transform.rotation.z, 3);
        Assert.Equal((2f, 0f), (game.ZombieCamera.transform.position.x, game.ZombieCamera.transform.position.y));

        Place(Zombie, 2f, 24.8f);
        Seconds(0.5f, KeyCode.W);
        Assert.Equal(25.3f, Zombie.transform.position.y, 2);
        Assert.Equal(9, Rooms().Length);
        // Reaching y 25.3 adds a ninth room, and the score is expected as 25 plus the infections.
        Assert.Equal((25 + game.zombieInfectionCount).ToString(), game.ZombieScoreText.text);
    }

    [Fact]
    public void ZombieInfectsAHumanByTouchOnce()
    {
        Seconds(3.1f);
        Character human = Cast(1, (Human, -0.95f, 0.5f))[0];
        Seconds(0.5f);
        Assert.Equal(Infected, human.CharacterType);
        Assert.Contains(Sounds(), sound => sound == "Eek" || sound == "Help");
        Seconds(1f);
        // A further second of contact still leaves one infection, so each human counts once.
        Assert.Equal(1, game.zombieInfectionCount);
        Assert.Equal("1", game.ZombieScoreText.text);
    }

    [Fact]
    public void FullLeapMoansHealsAndInfectsAround()
    {
        Seconds(12.1f);
        Assert.Contains("Strong", Sounds());
        Zombie.ChangeHealth(-2f);
        Character[] near = Cast(1, (Human, -0.2f, 0.5f), (Soldier, -1f, 2.5f));
        Seconds(0.3f, KeyCode.W, KeyCode.LeftShift);
        Assert.InRange(Zombie.transform.position.y, 3.4f, 3.8f);
        // Health back at 5 after losing 2 shows the full leap healed, and both NPCs, one 2 units
        // up, were infected.
        Assert.Equal(5f, Zombie.Health);
        Assert.Equal("Moooaaan", Zombie.Speech.text);
        Assert.All(near, npc => Assert.Equal(Infected, npc.CharacterType));
    }

    [Fact]
    public void NpcsFleeShootAndFall()
    {
        Seconds(3.1f);
        Character[] cast = Cast(2, (Soldier, 0f, 12f), (Infected, 1.5f, 12f), (Human, 1.5f, 13f));
        Seconds(0.5f);
        // After 0.5 s the infected targets the soldier and the human targets the infected, having
        // moved from 1 to over 1.2 away from it.
        Assert.Equal((cast[0], cast[1]), (cast[1].target, cast[2].target));
        Assert.True(Room.Distance(cast[1], cast[2]) > 1.2f);
        Seconds(1.7f);
        Assert.Equal(BloodSplat, cast[1].CharacterType);
        // By 2.2 s the soldier has fired twice and the infected has become a blood splat.
        Assert.Equal(2, Sounds().Count(sound => sound == "Bang" || sound == "Pow"));
        Assert.Equal("", cast[0].Speech.text);
    }

    [Fact]
    public void DoctorWalksButNotWhileHurt()
    {
        Seconds(12.1f);
        Seconds(1f, KeyCode.UpArrow);
        // One second of UpArrow takes the doctor from y 0.5 to 1.9, and its camera follows.
        Assert.Equal(1.9f, Doctor.transform.position.y, 3);
        Assert.Equal(1.9f, game.DoctorCamera.transform.position.y, 3);
        Doctor.ChangeHealth(-1f);
        Frame(KeyCode.RightArrow);
        // Hurt, the doctor stays at x 1 for a frame but moves within 0.2 s.
        Assert.Equal(1f, Doctor.transform.position.x);
        Seconds(0.2f, KeyCode.RightArrow);
        Assert.True(Doctor.transform.position.x > 1f);
    }

    [Fact]
    public void DoctorHealsWithAMedkit()
    {
        Seconds(12.1f);
        Doctor.ChangeHealth(-3f);
        Frame(KeyCode.Return);
        // Health goes from 2 to 5, and the last medkit on screen turns used.
        Assert.Equal((5f, "Phew", 2), (Doctor.Health, Doctor.Speech.text, game.doctorHealthPackCount));
        Assert.Equal(new[] { "MedKit", "MedKit", "MedKitUsed" }, game.DoctorHealthPacks.Select(pack => pack.sprite.name));
    }

    [Fact]
    public void DoctorCleansesInfectedAndPatientZero()
    {
        Seconds(12.1f);
        Place(Zombie, -2f, 0.5f);
        Character[] infected = Cast(1, (Infected, 1f, 2f), (Infected, 1f, 4f));
        Frame(KeyCode.RightShift);
        // The infected 1.5 units from the doctor is cleansed, the one 3.5 away is not, and the
        // zombie 3 away ends nothing.
        Assert.Equal((Human, Infected), (infected[0].CharacterType, infected[1].CharacterType));
        Assert.Equal(("Yay!", "Cleanse!"), (infected[0].Speech.text, Doctor.Speech.text));
        Assert.True(game.DoctorCleanseBurst.color.a > 0f);
        Assert.Equal("", game.ZombieGameOverText.text);

        Place(Zombie, 1f, 2f);
        Frame();
        Frame(KeyCode.RightShift);
        Assert.Contains("Doctor Cleansed Patient Zero!!", game.DoctorGameOverText.text);
        // Two cleanses leave 1 of the 3 medkits.
        Assert.Equal(1, game.doctorHealthPackCount);
    }

    [Fact]
    public void DoctorSearchesACupboardOnce()
    {
        Seconds(12.1f);
        Frame(KeyCode.Return);
        Cupboard cupboard = AddCupboard(true, 1.3f, 0.5f);
        Seconds(0.5f);
        // Standing 0.3 from the cupboard, the search bar is 0.2 to 0.3 wide after 0.5 s, and the
        // search completes by 1.1 s.
        Assert.InRange(cupboard.SearchBar.transform.localScale.x, 0.2f, 0.3f);
        Seconds(0.6f);
        Assert.Equal(("Hooray!", 3), (Doctor.Speech.text, game.doctorHealthPackCount));
        Assert.Equal(cupboard.OpenSprite, cupboard.Sprite.sprite);
        Assert.All(game.DoctorHealthPacks, pack => Assert.Equal("MedKit", pack.sprite.name));
        Frame(KeyCode.Return);
        Seconds(1.5f);
        // A second wait beside the opened cupboard does not refill the used medkit, and
        // MedKitFound sounds once.
        Assert.Equal(2, game.doctorHealthPackCount);
        Assert.Single(Sounds(), "MedKitFound");
    }

    [Fact]
    public void RoundEndsThenSidesSwapAndANewRoundStarts()
    {
        Seconds(3.1f);
        Zombie.ChangeHealth(-5f);
        Frame();
        Assert.Contains("Patient Zero Died!", game.ZombieGameOverText.text);
        Assert.Contains("\n0<color", game.ZombieGameOverText.text);
        Assert.True(game.ZombieGameOverPlane.activeSelf && game.DoctorGameOverPlane.activeSelf);
        Assert.Contains("GameOver", Sounds());
        Seconds(2.5f);
        Assert.Equal(0.25f, game.ZombieCamera.transform.position.y, 2);

        Seconds(2.6f);
        Assert.Equal(("", false), (game.ZombieGameOverText.text, game.ZombieGameOverPlane.activeSelf));
        // About 5 s after the death the round restarts with sides swapped: the zombie's screen
        // moves right, it starts at x 1 and the instructions swap controls.
        Assert.Equal((0.5f, 0f), (game.ZombieCamera.rect.x, game.DoctorCamera.rect.x));
        Assert.Equal(new Vector3(1f, 0.5f, 0f), Zombie.transform.position);
        Assert.Equal((CharacterType.Zombie, 5f), (Zombie.CharacterType, Zombie.Health));
        Assert.Equal("ARROWS TO MOVE\nR SHIFT TO LEAP", game.zombiePlayInstructions.text);
        Assert.Equal("WASD TO MOVE\nL SHIFT TO HEAL\nL CTRL TO CLEANSE", game.doctorPlayInstructions.text);
        Seconds(3.1f);
        Seconds(1f, KeyCode.UpArrow, KeyCode.A);
        // UpArrow now moves the zombie 1 unit in 1 s, while A, a doctor key, leaves its x at 1.
        Assert.Equal((1f, 1.5f), (Zombie.transform.position.x, MathF.Round(Zombie.transform.position.y, 3)));
    }

    [Fact]
    public void StatusShowsHealthAndLeap()
    {
        Seconds(3.1f);
        Zombie.ChangeHealth(-4f);
        Seconds(0.2f);
        // At 1 of 5 health the bar is 0.6 wide against the doctor's full 3; x 1.2 equals (3 − 0.6)
        // / 2, and green 0.2 is the same 1/5.
        Assert.Equal(0.6f, game.ZombieHealthBar.transform.localScale.x, 3);
        Assert.Equal(1.2f, game.ZombieHealthBar.transform.localPosition.x, 3);
        Assert.Equal((1f, 0.2f), (game.ZombieHealthBar.color.r, MathF.Round(game.ZombieHealthBar.color.g, 3)));
        Assert.True(game.zombieHealthIcon.transform.localScale.x > 2f);
        Assert.Equal(3f, game.DoctorHealthBar.transform.localScale.x);
        Assert.InRange(game.ZombieLeapBar.transform.localScale.x, 0.3f, 0.4f);
    }

    [Fact]
    public void SpeechPlaysItsClip()
    {
        Seconds(3.1f);
        Seconds(0.2f, KeyCode.LeftShift);
        // A leap pressed at 3.1 s plays only the Weak clip and leaves the zombie in place.
        Assert.Equal(new[] { "Weak" }, Sounds());
        Assert.Equal(new Vector3(-1f, 0.5f, 0f), Zombie.transform.position);
    }

    [Fact]
    public void EscapeLetGoQuitsTheStart()
    {
        // Main builds its own scene, so the frame loop is emptied first.
        FrameLoop.Clear();
        // Escape is held one frame and let go the next, which quits, so the third line is never
        // read and two snapshots print.
        Console.SetIn(new StringReader("1 Escape\n1\n60\n"));
        Program.Main();
        Assert.True(Application.hasQuit);
        Assert.Equal(2, Sounds().Count(line => line.StartsWith("> countdown")));
    }
}
