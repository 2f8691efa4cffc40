/*
 * Owns one vertical band of the level, with its NPCs and cupboards, and destroys them when the
 * room itself is destroyed. Initialise fills the room, with more people in deeper rooms.
 * ProcessInhabitants runs at most once per process count: it picks each NPC's target by type,
 * moves the NPC through Character.Process, and lets the doctor search nearby cupboards. NearestNPC
 * looks only at this room's NPCs, plus the zombie player when asked.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    public static int RoomInhabitantMax = 14;
    public static float RoomWidth = 2;
    public static float RoomHeight = 5;

    public int RoomIndex;
    public Sprite FloorStartSprite;
    public Sprite[] FloorSprites;
    public SpriteRenderer FloorSprite;
    public GameManager gameManager;

    public List<Character> NPCs = new List<Character>();
    public List<Cupboard> Furniture = new List<Cupboard>();
    private int processCount = -1;

    private void OnDestroy()
    {
        foreach(Character NPC in NPCs)
        {
            Destroy(NPC.gameObject);
        }

        foreach(Cupboard furniture in Furniture)
        {
            Destroy(furniture.gameObject);
        }
    }

    public void Initialise(int index, GameManager gameManager)
    {
        RoomIndex = index;
        this.gameManager = gameManager;
        if (RoomIndex == 0)
        {
            FloorSprite.sprite = FloorStartSprite;
        }
        else
        {
            FloorSprite.sprite = FloorSprites[Random.Range(0, FloorSprites.Length)];
        }

        // Two NPCs per room index, capped at RoomInhabitantMax: room 0 is empty, room 3 has 6, and
        // room 7 onward has 14.
        int npcCount = RoomIndex * 2;
        if (npcCount > RoomInhabitantMax) npcCount = RoomInhabitantMax;
        for (int i = 0; i < npcCount; i++)
        {
            Character npc = Instantiate(gameManager.NPCPrefab, new Vector3(Random.Range(-Room.RoomWidth * 0.9f, Room.RoomWidth * 0.9f), Random.Range(RoomIndex * Room.RoomHeight, (RoomIndex + 1) * Room.RoomHeight), 0), Quaternion.identity).GetComponent<Character>();
            // The chance of a soldier grows with depth: room 4 uses threshold 0.88, a 12% chance,
            // and room 10 gives 15%.
            if (Random.Range(0.0f, 1.0f) > 0.9f - RoomIndex * 0.005f)
            {
                npc.CharacterType = CharacterType.Soldier;
                npc.SetCharacterData();
            }
            else
            {
                npc.CharacterType = CharacterType.Human;
                npc.SetCharacterData();
            }
            // Room is set after the type, so its setter can pick a destination inside this room's
            // band.
            npc.Room = this;

            NPCs.Add(npc);
        }

        if (RoomIndex > 2)
        {
            // Integer Random.Range excludes the top value, so rooms past index 2 get zero or one
            // cupboard, each with a 50% chance of a med kit.
            int furnitureCount = Random.Range(0, 2);

            // Cupboards sit on whole-unit positions: with width 2 in room 3, x runs from -2 to 1
            // and y from 15 to 19.
            int width = (int)Mathf.Floor(Room.RoomWidth);
            int startHeight = (int)Mathf.Ceil(RoomIndex * Room.RoomHeight);
            int endHeight = (int)Mathf.Floor((RoomIndex + 1) * Room.RoomHeight);

            for (int i = 0; i < furnitureCount; i++)
            {
                Cupboard furniture = Instantiate(gameManager.CupboardPrefab, new Vector3(Random.Range(-width, width), Random.Range(startHeight, endHeight), 0), Quaternion.identity).GetComponent<Cupboard>();
                furniture.HasMedPack = Random.Range(0.0f, 1.0f) > 0.5f;
                furniture.Room = this;

                Furniture.Add(furniture);
            }
        }

    }

    /// <summary>
    /// Straight-line distance between the two transforms, z included.
    /// </summary>
    public static float Distance(Character a, Character b)
    {
        return (a.transform.position - b.transform.position).magnitude;
    }

    public static float Distance(Character a, Cupboard b)
    {
        return (a.transform.position - b.transform.position).magnitude;
    }

    public void ProcessInhabitants(int processCount)
    {
        // Repeated calls with the same count are ignored, so the room is processed once per count.
        // The field starts at -1, so a first call with a count of 0 or more runs.
        if (this.processCount == processCount)
        {
            return;
        }
        this.processCount = processCount;

        foreach (Character NPC in NPCs)
        {
            switch (NPC.CharacterType)
            {
                case CharacterType.Human:
                    if (Distance(NPC, gameManager.ZombiePlayer) < Character.ZombieInfectRange)
                    {
                        // A human next to the zombie player loses 3 purity per second and keeps
                        // its previous target meanwhile.
                        NPC.ChangePurity(Character.ZombieAttackInfection * Time.deltaTime);
                    }
                    else
                    {
                        // Losing a target forces a new wander point instead of heading back to the
                        // old one.
                        bool hadTarget = NPC.target != null;
                        NPC.target = NearestNPC(NPC, CharacterType.Infected, Character.InfectedSightRange);
                        if (NPC.target == null)
                        {
                            NPC.ChooseRandomDestination(hadTarget);
                        }
                    }
                    break;

                case CharacterType.Soldier:
                    bool soldierHadTarget = NPC.target != null;
                    // Soldiers also consider the zombie player and aim at whichever is nearest
                    // within sight range: the zombie player or an infected.
                    NPC.target = NearestNPC(NPC, CharacterType.Infected, Character.SoldierSightRange, true);
                    if (NPC.target == null)
                    {
                        NPC.ChooseRandomDestination(soldierHadTarget);
                    }
                    break;

                case CharacterType.Infected:
                    bool infectedHadTarget = NPC.target != null;
                    // A doctor within sight overrides everything else. Otherwise infected prefer
                    // soldiers over humans, even when a human is nearer.
                    if (Distance(NPC, gameManager.DoctorPlayer) < Character.InfectedSightRange)
                    {
                        NPC.target = gameManager.DoctorPlayer;
                    }
                    else
                    {
                        NPC.target = NearestNPC(NPC, CharacterType.Soldier, Character.InfectedSightRange);
                        if (NPC.target == null)
                        {
                            NPC.target = NearestNPC(NPC, CharacterType.Human, Character.InfectedSightRange);
                            if (NPC.target == null)
                            {
                                NPC.ChooseRandomDestination(infectedHadTarget);
                            }
                        }
                    }
                    break;
            }
            // Process runs for every NPC, including splats, which return at once.
            NPC.Process();
        }

        foreach (Cupboard furniture in Furniture)
        {
            // Each cupboard within DoctorSearchRange of the doctor advances its search by one
            // frame's time per pass.
            if (Distance(gameManager.DoctorPlayer, furniture) < Character.DoctorSearchRange)
            {
                furniture.Search();
            }
        }
    }

    private Character NearestNPC(Character source, CharacterType desiredType, float maxDistance, bool includeZombie = false)
    {
        // maxDistance is the starting bound and every comparison is strict, so a character exactly
        // at the limit is not found, and on a tie the first one checked wins.
        float searchDistance = maxDistance;
        Character target = null;

        if (includeZombie)
        {
            float delta = Distance(source, gameManager.ZombiePlayer);
            if (delta < searchDistance)
            {
                searchDistance = delta;
                target = gameManager.ZombiePlayer;
            }
        }

        foreach (Character NPC in NPCs)
        {
            // The source is skipped, and CharacterType.Any matches every type.
            if (NPC != source && (desiredType == CharacterType.Any || NPC.CharacterType == desiredType))
            {
                float delta = Distance(source, NPC);
                if (delta < searchDistance)
                {
                    searchDistance = delta;
                    target = NPC;
                }
            }
        }

        return target;
    }
}
