/*
 * Drives one on-screen person. Static tuning values and lazily loaded sprites and sounds are
 * shared by every instance, while each instance holds its own speed, health, purity and timers.
 * SetCharacterData switches a character's type and resets its stats, and runs again when health
 * reaches zero (blood splat) or purity reaches zero (infected). Each frame Update tints the sprite
 * and expires speech, while Process, called by the owning room after it has chosen a target, moves
 * the character and runs its attacks. Room must be assigned before ChangePurity or
 * ChooseRandomDestination is called, since both read the room.
 */
using TMPro;
using UnityEngine;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Speeds are in world units per second; Process multiplies them by Time.deltaTime.
    /// </summary>
    public static float ZombieSpeed = 1.0f;
    public static float DoctorSpeed = 1.4f;
    public static float HumanSpeed = 0.5f;
    public static float SoldierSpeed = 0.8f;
    public static float InfectedSpeed = 0.7f;

    public static float DoctorStartHealth = 5;
    public static float ZombieStartHealth = 5;
    public static float HumanStartHealth = 1;
    public static float SoldierStartHealth = 1;
    public static float InfectedStartHealth = 1;

    /// <summary>
    /// Purity is resistance to infection: ChangePurity converts a character once it falls to zero,
    /// so a soldier (2) takes twice the bites of a human (1). Types not listed here start at zero
    /// and so can never be infected.
    /// </summary>
    public static float DoctorPurity = 5;
    public static float HumanPurity = 1;
    public static float SoldierPurity = 2;

    public static float DoctorDisinfectDistance = 2;
    public static float DoctorSearchRange = 0.7f;
    public static float ZombieInfectRange = 0.4f;

    public static float ZombieAttackRange = 1;
    /// <summary>
    /// Applied per second by Room.ProcessInhabitants while a human is within ZombieInfectRange of
    /// the zombie player, so a human at purity 1 turns after about a third of a second.
    /// </summary>
    public static float ZombieAttackInfection = -3;
    public static float ZombieLeapChargeSpeed = 0.1f;
    public static float ZombieLeapChargeMinimum = 0.1f;
    public static float ZombieMoanDistance = 1.2f;

    public static float SoldierSightRange = 2.5f;
    public static float SoldierAttackRange = 2;
    /// <summary>
    /// Attacks fire once the per-character actionTimer exceeds these times in seconds. A soldier
    /// deals -0.5 per shot, so an infected with 1 health falls after two shots.
    /// </summary>
    public static float SoldierAttackTime = 1;
    public static float SoldierAttackDamage = -0.5f;

    public static float InfectedSightRange = 2;
    public static float InfectedAttackRange = 0.2f;
    /// <summary>
    /// Infected reach a doctor from further away than humans or soldiers, and damage its health
    /// rather than its purity. The doctor's 5 health lasts 25 such hits, about 12.5 seconds of
    /// contact.
    /// </summary>
    public static float InfectedAttackRangeDoctor = 0.6f;
    public static float InfectedAttackTime = 0.5f;
    public static float InfectedAttackInfection = -0.2f;
    public static float InfectedAttackDoctorDamage = -0.2f;

    public static float DamageFlashTime = 0.1f;
    /// <summary>
    /// Colour components are written as 0-255 values scaled to Unity's 0-1 range.
    /// </summary>
    public static Color DamageFlashColour = new Color(148.0f / 255, 40.0f / 255, 40.0f / 255);
    public static Color InfectionColour = new Color(65.0f / 255, 216.0f / 255, 79.0f / 255);
    public static Color SoldierSpeechColour = new Color(244.0f / 255, 187.0f / 255, 79.0f / 255);
    public static Color InfectedSpeechColour = new Color(0, 0, 0);
    public static Color PurityChangeSpeechColour = new Color(74.0f / 255, 191.0f / 255, 18.0f / 255);
    /// <summary>
    /// Texts and clips are parallel arrays filled by LoadStaticData: entry i of a text array goes
    /// with entry i of its clip array.
    /// </summary>
    public static string[] InfectedSpeech = null;
    public static AudioClip[] InfectedClips = null;
    public static string[] SoldierSpeech = null;
    public static AudioClip[] SoldierClips = null;
    public static string[] PurityChangeSpeech = null;
    public static AudioClip[] PurityChangeClips = null;

    public static Sprite manSprite = null;
    public static Sprite soldierSprite = null;
    public static Sprite zombieSprite = null;
    public static Sprite doctorSprite = null;
    public static Sprite bloodSplatSprite = null;

    public SpriteRenderer Sprite = null;
    public TextMeshPro Speech = null;
    public AudioSource AudioSource = null;
    public VirtualAudioSource VirtualAudioSource;

    public CharacterType CharacterType;

    /// <summary>
    /// Per-instance stats, overwritten by SetCharacterData for the current CharacterType.
    /// </summary>
    private float speed = 0.1f;
    private float health = 0;
    private float maxHealth = 0;
    private float purity = 0;
    /// <summary>
    /// damagedTimer counts down the hit flash, actionTimer builds up time spent in attack range
    /// between attacks, and speechTimer counts down until the speech text is cleared.
    /// </summary>
    private float damagedTimer = 0;
    private float actionTimer = 0;
    private float speechTimer = 0;

    private Room room = null;
    /// <summary>
    /// Wander point, used only when there is no target.
    /// </summary>
    public Vector3 destination;

    /// <summary>
    /// Set on each pass by Room.ProcessInhabitants; Process steers toward it or away from it.
    /// </summary>
    public Character target = null;
    public float Speed { get { return speed; } }

    public float Health { get { return health; } }
    public float DamagedTimer { get { return damagedTimer; } }

    /// <summary>
    /// Assigning a room immediately forces a fresh destination inside it, so the character never
    /// keeps a wander point from before.
    /// </summary>
    public Room Room { 
        get { return room; }
        set {
            room = value;
            ChooseRandomDestination(true);
        }
    }

    private void Start()
    {
        LoadStaticData();
        VirtualAudioSource = GetComponent<VirtualAudioSource>();
    }

    private void LoadStaticData()
    {
        // The clip array doubles as the loaded flag, so the resources load only once for all
        // characters, by whichever instance gets here first.
        if (InfectedClips == null)
        {
            InfectedSpeech = new string[] { "Grr", "Arg", "Brains" };
            InfectedClips = new AudioClip[] { Resources.Load<AudioClip>("Sounds/Grr"), Resources.Load<AudioClip>("Sounds/Arg"), Resources.Load<AudioClip>("Sounds/Brains") };
            SoldierSpeech = new string[] { "Bang", "Pow" };
            SoldierClips = new AudioClip[] { Resources.Load<AudioClip>("Sounds/Bang"), Resources.Load<AudioClip>("Sounds/Pow") };
            PurityChangeSpeech = new string[] { "Eek!", "Help!" };
            PurityChangeClips = new AudioClip[] { Resources.Load<AudioClip>("Sounds/Eek"), Resources.Load<AudioClip>("Sounds/Help") };


            manSprite = Resources.Load<Sprite>("Sprites/Man");
            soldierSprite = Resources.Load<Sprite>("Sprites/Soldier");
            zombieSprite = Resources.Load<Sprite>("Sprites/Zombie");
            doctorSprite = Resources.Load<Sprite>("Sprites/Doctor");
            bloodSplatSprite = Resources.Load<Sprite>("Sprites/BloodSplat");
        }
    }

    private void Update()
    {
        Color c = Color.white;
        // The tint blends from white toward InfectionColour as purity falls: a human bitten once
        // goes from 1 to 0.8, giving 80% white and 20% green. At zero or below the sprite stays
        // plain white.
        if (purity > 0.0f)
        {
            c = Color.white * purity + InfectionColour * (1 - purity);
        }
        if (damagedTimer > 0)
        {
            damagedTimer -= Time.deltaTime;

            // t falls from 1 to 0 over DamageFlashTime, so right after a hit the sprite is fully
            // DamageFlashColour and then fades back to the purity tint.
            float t = damagedTimer / DamageFlashTime;
            c = c * (1 - t) + DamageFlashColour * t;
        }
        Sprite.color = c;

        if (speechTimer > 0)
        {
            speechTimer -= Time.deltaTime;

            // The text is cleared only on the frame the timer crosses zero.
            if (speechTimer <= 0)
            {
                Speech.text = "";
            }
        }
    }

    public void Process()
    {
        // Blood splats neither move nor get clamped.
        if (CharacterType == CharacterType.BloodSplat)
        {
            return;
        }
        else if (CharacterType != CharacterType.Zombie && CharacterType != CharacterType.Doctor)
        {
            // Only humans, soldiers and infected steer here; zombies and doctors are not moved by
            // this method, only clamped below.
            Vector3 delta = Vector3.zero;
            if (target != null)
            {
                delta = target.transform.position - transform.position;
                float distance = delta.magnitude;
                // delta is now a unit direction toward the target. Each case below keeps it
                // (approach), flips it (flee) or zeroes it (stand and attack).
                delta = delta / distance;
                float angle;

                switch (CharacterType)
                {
                    case CharacterType.Human:
                        // Humans flee infected and walk toward any other target.
                        if (target.CharacterType == CharacterType.Infected)
                        {
                            delta = delta * -1;
                        }
                        break;

                    case CharacterType.Soldier:
                        if (target.CharacterType == CharacterType.Zombie || target.CharacterType == CharacterType.Infected)
                        {
                            // Out of range the soldier keeps walking toward the target. In range
                            // it stops, faces the target and fires every SoldierAttackTime
                            // seconds. actionTimer is not cleared when the target leaves range, so
                            // partial charge carries over.
                            if (distance < SoldierAttackRange)
                            {
                                angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
                                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                                delta = Vector3.zero;

                                actionTimer += Time.deltaTime;

                                if (actionTimer > SoldierAttackTime)
                                {
                                    actionTimer = 0;
                                    target.ChangeHealth(SoldierAttackDamage);
                                    SetSpeech(SoldierSpeech, SoldierClips, SoldierSpeechColour, 0.1f);
                                }
                            }
                        }
                        break;

                    case CharacterType.Infected:
                        if (target.CharacterType == CharacterType.Human || target.CharacterType == CharacterType.Soldier)
                        {
                            // Bites drain purity by 0.2 about every half second, so a human needs
                            // about five bites and a soldier about ten before ChangePurity turns
                            // them.
                            if (distance < InfectedAttackRange)
                            {
                                angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
                                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                                delta = Vector3.zero;

                                actionTimer += Time.deltaTime;

                                if (actionTimer > InfectedAttackTime)
                                {
                                    actionTimer = 0;
                                    target.ChangePurity(InfectedAttackInfection);
                                    SetSpeech(InfectedSpeech, InfectedClips, InfectedSpeechColour, 0.2f);
                                }
                            }
                        }
                        else if (target.CharacterType == CharacterType.Doctor)
                        {
                            if (distance < InfectedAttackRangeDoctor)
                            {
                                angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
                                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                                delta = Vector3.zero;

                                actionTimer += Time.deltaTime;

                                if (actionTimer > InfectedAttackTime)
                                {
                                    actionTimer = 0;
                                    target.ChangeHealth(InfectedAttackDoctorDamage);
                                    SetSpeech(InfectedSpeech, InfectedClips, InfectedSpeechColour, 0.2f);
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // Normalising a zero vector gives zero, so a character standing on its destination
                // stays still until a new one is chosen.
                delta = (destination - transform.position).normalized;
            }


            // Rotation changes only while moving, so a stopped attacker keeps the facing set in
            // its attack branch.
            if (delta != Vector3.zero)
            {
                transform.position += delta * speed * Time.deltaTime;

                float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }

        // Only x is clamped, to RoomWidth either side of zero; y is limited only by the
        // destinations and targets chosen.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -Room.RoomWidth, Room.RoomWidth), transform.position.y, transform.position.z);
    }

    public void ChangeHealth(float delta)
    {
        // Health is kept between 0 and maxHealth. Reaching zero turns the character into a blood
        // splat, whose health and maxHealth are also zero.
        health = Mathf.Clamp(health + delta, 0, maxHealth);
        if (health <= 0)
        {
            CharacterType = CharacterType.BloodSplat;
            SetCharacterData();
        }

        // The flash starts after the type change, so a killing blow still flashes the new blood
        // splat.
        if (delta < 0)
        {
            damagedTimer = DamageFlashTime;
        }
    }

    public void ChangePurity(float delta)
    {
        // The subtraction happens only while purity is positive, so zombies, infected and splats
        // (purity 0) are unaffected. A character converts only once, on the call that takes it to
        // zero or below, and SetCharacterData then resets purity to 0.
        if (purity > 0 && (purity += delta) <= 0)
        {
            CharacterType = CharacterType.Infected;
            SetCharacterData();
            SetSpeech(PurityChangeSpeech, PurityChangeClips, PurityChangeSpeechColour, 0.2f);
            // Each conversion is counted on the game manager through the character's room.
            room.gameManager.zombieInfectionCount++;
        }
    }


    public void ChooseRandomDestination(bool force = false)
    {
        // Without force, a new point is chosen only once the character is within 0.1 of its
        // current one. Callers force a new point when a room is assigned or a chased target is
        // lost.
        if (!force && (transform.position - destination).magnitude >= 0.1f)
        {
            return;
        }

        // x stays within 90% of the half-width, and y within this room's band: room 2 with height
        // 5 gives y between 10 and 15.
        destination = new Vector3(UnityEngine.Random.Range(-Room.RoomWidth * 0.9f, Room.RoomWidth * 0.9f), UnityEngine.Random.Range(room.RoomIndex * Room.RoomHeight, (room.RoomIndex + 1) * Room.RoomHeight), 0);
    }

    public void SetSpeech(string[] texts, AudioClip[] clips, Color colour, float timer)
    {
        // Integer Random.Range excludes the upper bound, so any index of texts can be picked.
        // clips must be at least as long as texts and in the same order.
        int speechIndex = UnityEngine.Random.Range(0, texts.Length);
        SetSpeech(texts[speechIndex], clips[speechIndex], colour, timer);
    }

    public void SetSpeech(string text, AudioClip clip, Color colour, float timer)
    {
        Speech.text = text;
        Speech.color = colour;
        // Each time speech is set, the text is tilted randomly between -150 and -30 degrees.
        Speech.transform.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-150f, -30f), Vector3.forward);
        speechTimer = timer;

        // A null clip shows text only; sound goes through the VirtualAudioSource fetched in Start.
        if (clip != null)
        {
            VirtualAudioSource.clip = clip;
            VirtualAudioSource.Play();
        }
    }

    public void SetCharacterData()
    {
        // Loading here covers characters whose type is set straight after Instantiate, as
        // Room.Initialise does, before their Start has run.
        LoadStaticData();
        // Clearing the target and timers stops a converted character from carrying on its old
        // chase or attack. damagedTimer is kept, so a flash in progress continues.
        actionTimer = 0;
        target = null;
        speechTimer = 0;
        if (Speech != null)
        {
            Speech.text = "";
        }

        switch (CharacterType)
        {
            case CharacterType.Doctor:
                Sprite.sprite = doctorSprite;
                speed = DoctorSpeed;
                health = maxHealth = DoctorStartHealth;
                purity = DoctorPurity;
                Sprite.transform.localScale = new Vector3(2, 2, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0);
                break;

            case CharacterType.Zombie:
                Sprite.sprite = zombieSprite;
                speed = ZombieSpeed;
                health = maxHealth = ZombieStartHealth;
                purity = 0;
                Sprite.transform.localScale = new Vector3(2, 2, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0);
                break;

            case CharacterType.Human:
                Sprite.sprite = manSprite;
                speed = HumanSpeed;
                health = maxHealth = HumanStartHealth;
                purity = HumanPurity;
                Sprite.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0);
                break;

            case CharacterType.Infected:
                Sprite.sprite = zombieSprite;
                speed = InfectedSpeed;
                health = maxHealth = InfectedStartHealth;
                purity = 0;
                Sprite.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0);
                break;

            case CharacterType.Soldier:
                Sprite.sprite = soldierSprite;
                speed = SoldierSpeed;
                health = maxHealth = SoldierStartHealth;
                purity = SoldierPurity;
                Sprite.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0);
                break;

            // Blood splats get zero speed, health and purity, and their sprite is offset 0.5 along
            // z, unlike every other type.
            case CharacterType.BloodSplat:
                Sprite.sprite = bloodSplatSprite;
                Sprite.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                Sprite.transform.localPosition = new Vector3(0, 0, 0.5f);
                speed = 0;
                health = maxHealth = 0;
                purity = 0;
                break;
        }
    }
}
