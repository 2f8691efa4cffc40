/// <summary>
/// Character kinds; Program lists its NPC counts in this declaration order.
/// </summary>
public enum CharacterType
{
    Doctor,
    Zombie,
    Human,
    Infected,
    Soldier,
    BloodSplat,
    Any
}
