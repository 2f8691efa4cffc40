/*
 * Each test starts from the fresh scene Play builds, recasts room NPCs, runs frames and then
 * checks health, targets, speech and end-of-round text.
 */
using UnityEngine;
using Xunit;
using static CharacterType;

// the rules, branches and error paths the jobs rest on
public class RuleTests : Play
{
    [Fact]
    public void HealthStaysInRangeAndZeroMakesASplat()
    {
        Frame();
        // Healing past full stays capped at 1 without setting the damage timer; only a loss starts
        // it, and a loss past zero turns the human into a splat.
        Character human = Cast(1, (Human, 0f, 7f))[0];
        human.ChangeHealth(2f);
        Assert.Equal((1f, 0f), (human.Health, human.DamagedTimer));
        human.ChangeHealth(-0.4f);
        Assert.True(human.DamagedTimer > 0f);
        human.ChangeHealth(-5f);
        Assert.Equal((0f, BloodSplat), (human.Health, human.CharacterType));
    }

    [Fact]
    public void SoldiersSeeOnlyInRangeAndTheirChargePausesOutOfRange()
    {
        Seconds(3.1f);
        // Casts only one soldier, so the far soldier is the only one in room 2 with nothing in
        // range.
        Character[] far = Cast(2, (Soldier, 0f, 12f), (Infected, 0f, 14.6f));
        Character soldier = Cast(1, (Soldier, -1f, 2f))[0];
        Frame();
        Assert.Null(far[0].target);
        Seconds(0.6f);
        Assert.Equal(Zombie, soldier.target);
        // Steps the soldier out of range for 0.1 s and back, so the hit landing after 0.4 more
        // seconds shows the charge paused rather than reset.
        Place(soldier, -1f, 2.7f);
        Seconds(0.1f);
        Place(soldier, -1f, 2f);
        Seconds(0.4f);
        Assert.Equal(4.5f, Zombie.Health);
    }

    [Fact]
    public void InfectedGoForTheDoctorThenSoldiersBeforeHumans()
    {
        Seconds(3.1f);
        Character[] near = Cast(1, (Infected, 1f, 1f), (Soldier, 1f, 2f));
        Character[] far = Cast(2, (Infected, 0f, 12f), (Human, 0.5f, 12f), (Soldier, -1.5f, 12f));
        Seconds(0.55f);
        Assert.Equal((Doctor, far[2]), (near[0].target, far[0].target));
        // Checked to three decimal places.
        Assert.Equal(4.8f, Doctor.Health, 3);
    }

    [Fact]
    public void AFullBagLeavesTheCupboardsPackBehind()
    {
        Seconds(12.1f);
        Cupboard cupboard = AddCupboard(true, 1.3f, 0.5f);
        Seconds(1.1f);
        // With three packs carried, the doctor refuses the cupboard's pack and it stays put.
        Assert.Equal(("Empty!", 3), (Doctor.Speech.text, game.doctorHealthPackCount));
        Assert.True(cupboard.HasMedPack);
    }

    [Fact]
    public void HealAndCleanseDoNothingWithNoMedkitLeft()
    {
        Seconds(12.1f);
        for (int i = 0; i < 3; i++)
        {
            // The empty frame after each press means Return is no longer held, so each press
            // counts separately.
            Frame(KeyCode.Return);
            Frame();
        }
        Doctor.ChangeHealth(-1f);
        Character infected = Cast(1, (Infected, 1f, 1.5f))[0];
        Seconds(0.6f);
        Frame(KeyCode.Return);
        Frame(KeyCode.RightShift);
        Assert.Equal((4f, Infected, ""), (Doctor.Health, infected.CharacterType, Doctor.Speech.text));
        Assert.Equal(0f, game.DoctorCleanseBurst.color.a);
    }

    [Fact]
    public void DoctorsDeathEndsARoundButPatientZerosWinsATie()
    {
        Seconds(3.1f);
        Doctor.ChangeHealth(-5f);
        Frame();
        Assert.Contains("Doctor Died!", game.DoctorGameOverText.text);
        Seconds(5.1f);
        // Both die in the same frame, and the round is still reported as Patient Zero's death.
        Zombie.ChangeHealth(-5f);
        Doctor.ChangeHealth(-5f);
        Frame();
        Assert.Contains("Patient Zero Died!", game.DoctorGameOverText.text);
    }
}
