using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
	// gets or sets the duration at the end of the game when both screens pan back to zero
	public static float GameOverTime = 5f;

	// prefabs required
	public GameObject NPCPrefab;
	public GameObject RoomPrefab;
	public GameObject CupboardPrefab;

	// cameras and player screens
	public Camera ZombieCamera;
	public TextMeshPro ZombieCountDownText;
	public Camera DoctorCamera;
	public TextMeshPro DoctorCountDownText;
	public TextMeshPro ZombieScoreText;

	// player NPCss
	public Character ZombiePlayer;
	public Character DoctorPlayer;

	// health bars
	public SpriteRenderer ZombieHealthBar;
	public SpriteRenderer ZombieLeapBar;
	public SpriteRenderer DoctorHealthBar;
	public SpriteRenderer[] DoctorHealthPacks;

	// countdown to start of round
	float zombieCountDown;
	float doctorCountDown;

	// delta when zombie leaping
	Vector3 zombieLeapDelta;

	// distance of zombie from the bottom of the first room
	float zombieDistance = 0f;

	// number of infected
	public int zombieInfectionCount = 0;

	// status of zomple leap
	float zombieLeapCharge = 0f;
	float zombieLeapTimer = 0f;

	// the doctor has 3 medkits each round
	public int doctorHealthPackCount = 3;

	// the health and leap icons
	public SpriteRenderer zombieHealthIcon;
	public SpriteRenderer zombieLeapIcon;
	public SpriteRenderer doctorHealthIcon;

	// the game over displays
	public TextMeshPro ZombieGameOverText;
	public TextMeshPro DoctorGameOverText;
	public GameObject ZombieGameOverPlane;
	public GameObject DoctorGameOverPlane;

	// healing burst art
	public SpriteRenderer DoctorCleanseBurst;
	Color doctorCleanseBurstColour = new Color(43.0f / 255, 246.0f / 255, 53.0f / 255);
	float doctorCleanseBurstTimer = 0f;

	// player instructions
	public TextMeshPro zombiePlayInstructions;
	public TextMeshPro doctorPlayInstructions;

	// pulse effects
	float zombieHealthPulse = 0f;
	float zombieHealthPulseDirection = 1f;
	float zombieLeapReadyPulse = 0f;
	float zombieLeapReadyPulseDirection = 1f;
	float doctorHealthPulse = 0f;
	float doctorHealthPulseDirection = 1f;

	// gathered clips
	AudioClip MoanClip = null;
	AudioClip PhewClip = null;
	AudioClip YayClip = null;
	AudioClip CleanseClip = null;
	AudioClip GameOverClip = null;
	AudioClip WeakClip = null;
	AudioClip StrongClip = null;

	// medkit sprites
	Sprite MedKitSprite = null;
	Sprite MedKitUsedSprite = null;

	// the rooms currently existing
	List<Room> rooms = new List<Room>();

	// keys for the controls
	KeyCode zombieLeftKey = KeyCode.A;
	KeyCode zombieRightKey = KeyCode.D;
	KeyCode zombieDownKey = KeyCode.S;
	KeyCode zombieUpKey = KeyCode.W;
	KeyCode zombieLeapKey = KeyCode.LeftShift;

	KeyCode doctorLeftKey = KeyCode.LeftArrow;
	KeyCode doctorRightKey = KeyCode.RightArrow;
	KeyCode doctorDownKey = KeyCode.DownArrow;
	KeyCode doctorUpKey = KeyCode.UpArrow;
	KeyCode doctorHealKey = KeyCode.Return;
	KeyCode doctorCleanseKey = KeyCode.RightShift;

	// which camera is on the left
	bool cameraZombieOnLeft = true;

	// game over state
	float gameOverTimer = 0f;
	Vector3 gameOverZombiePosition;
	Vector3 gameOverDoctorPosition;

	// counter to ensenure things are only processed every so many frames to improve speed
	int processCount = 0;    

	// Use this for initialization
	void Start ()
	{
		// set up initial game state
		ResetGame();

		// load resources
		if (MoanClip == null)
		{
			MoanClip = Resources.Load<AudioClip>(@"Sounds/Moan");
			PhewClip = Resources.Load<AudioClip>(@"Sounds/Phew");
			YayClip = Resources.Load<AudioClip>(@"Sounds/Yay");
			CleanseClip = Resources.Load<AudioClip>(@"Sounds/Cleanse");
			GameOverClip = Resources.Load<AudioClip>(@"Sounds/GameOver");
			WeakClip = Resources.Load<AudioClip>(@"Sounds/Weak");
			StrongClip = Resources.Load<AudioClip>(@"Sounds/Strong");
			MedKitSprite = Resources.Load<Sprite>(@"Sprites/MedKit");
			MedKitUsedSprite = Resources.Load<Sprite>(@"Sprites/MedKitUsed");

			// ResetGame already ran UpdateMedKits while the sprites were still null, so the icons
			// are refreshed once the sprites are loaded.
			UpdateMedKits();
		}
	}

	// update on the game state
	void Update ()
	{
		// increment process count
		processCount++;

		// check for quit game
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}

		// special handling for game over timer
		if (gameOverTimer > 0f)
		{
			// pan back to centres
			float ratio = gameOverTimer / GameOverTime;
			// Ratio runs from 1 down to 0 as the timer drains, so each camera blends from where it
			// stood at round end to x = -1 or +1, y = 0; with 2.5 of 5 seconds left it sits
			// halfway.
			ZombieCamera.transform.position = gameOverZombiePosition * ratio + new Vector3(-1f, 0f, ZombieCamera.transform.position.z) * (1f - ratio);
			DoctorCamera.transform.position = gameOverDoctorPosition * ratio + new Vector3(1f, 0f, ZombieCamera.transform.position.z) * (1f - ratio);

			// count down to reset
			gameOverTimer -= Time.deltaTime;
			if (gameOverTimer <= 0f)
			{
				// switch camera positions
				SwitchCameras();

				// reset the game
				ResetGame();
			}
		}
		else
		{
			// if we are counting down to the game then decrease the counter
			if (zombieCountDown > 0f)
			{
				zombieCountDown -= Time.deltaTime;
				if (zombieCountDown <= 0f)
				{
					ZombieCountDownText.text = "GO";
				}
				else if (zombieCountDown < 4f)
				{
					// The count starts at 3, so the first frame already shows 2, then 1 and 0,
					// then GO.
					ZombieCountDownText.text =((int)Mathf.Floor(zombieCountDown)).ToString();
				}
			}
			else if (gameOverTimer <= 0f)
			{
				// control zombie NPCs
				ControlZombiePlayer();
			}

			// if we are counting down to the game then decrease the counter
			if (doctorCountDown > 0f)
			{
				doctorCountDown -= Time.deltaTime;
				if (doctorCountDown <= 0f)
				{
					DoctorCountDownText.text = "GO";
				}
				else if (doctorCountDown < 4f)
				{
					DoctorCountDownText.text =((int)Mathf.Floor(doctorCountDown)).ToString();
				}
			}
			else if (gameOverTimer <= 0f)
			{
				// control doctor NPC
				ControlDoctorPlayer();
			}

			// if the zombie is leaping then move
			if (zombieLeapTimer > 0f)
			{
				// The leap moves 15 units per second along the last walking direction for 0.2
				// seconds, about 3 units in total. Moan damage is applied on every frame of the
				// leap.
				MovePlayer(ZombiePlayer, zombieLeapDelta * 15f * Time.deltaTime, ZombieCamera);

				// decrease leap timer
				zombieLeapTimer -= Time.deltaTime;

				// inflict damage on NPCs that the zombie is near
				int roomIndex = (int)Mathf.Floor(ZombiePlayer.transform.position.y / Room.RoomHeight);
				// Rooms below, at and above the player are scanned: room index 0 gives rooms 0 to
				// 2, room index 5 gives 4 to 6. MovePlayer keeps y at 0 or more and builds rooms
				// up to four past the current one, so rooms[firstRoomIndex + 2] always exists.
				int firstRoomIndex = roomIndex <= 0 ? 0 : roomIndex - 1;

				// cycle through rooms around zomble
				for (int r = firstRoomIndex; r <= firstRoomIndex + 2; r++)
				{
					// cycle through
					foreach (Character character in rooms[r].NPCs)
					{
						// only soldiers and humans
						if (character.CharacterType == CharacterType.Soldier || character.CharacterType == CharacterType.Human)
						{
							// which are close enough
							if (Room.Distance(character, ZombiePlayer) < Character.ZombieMoanDistance)
							{
								// damage the humans with moans
								character.ChangePurity(-100f);
							}
						}
					}
				}
			}

			// count zombie distance
			zombieDistance = Mathf.Max(zombieDistance, ZombiePlayer.transform.position.y);
			// Score is the floor of the highest y reached plus infections, e.g. height 12.7 with 5
			// infected gives 17. GameOver repeats this formula, so both must stay the same.
			ZombieScoreText.text = ((int)Mathf.Floor(zombieDistance) + zombieInfectionCount).ToString();


			// zombie health bar
			float ratio = ZombiePlayer.Health / Character.ZombieStartHealth;
			// Full health gives width 3. Centring at 1.5 - w/2 keeps the right edge fixed at 1.5;
			// half health gives w = 1.5 spanning 0 to 1.5.
			float w = ratio * 3f;
			ZombieHealthBar.transform.localScale = new Vector3(w, .2f, 1f);
			ZombieHealthBar.transform.localPosition = new Vector3(1.5f - w/2f, 4.29f, 9f);
			// The colour fades from white at full health to red at none.
			ZombieHealthBar.color = Color.white * ratio + Color.red * (1f - ratio);

			// zombie leap bar
			w = zombieLeapCharge * 3f;
			ZombieLeapBar.transform.localScale = new Vector3(w, .2f, 1f);
			ZombieLeapBar.transform.localPosition = new Vector3(1.5f - w/2f, 3.84f, 9f);
			ZombieLeapBar.color = Color.white * zombieLeapCharge + Color.black * (1f - zombieLeapCharge);

			// pulse if damaged
			if (ZombiePlayer.Health < Character.ZombieStartHealth * 0.3f)
			{
				zombieHealthPulse += zombieHealthPulseDirection * 4f * Time.deltaTime;
				// The pulse bounces between 0 and 1 at 4 units per second. Direction flips once
				// the value passes a bound, and the clamp then pulls it back into range.
				if (zombieHealthPulse < 0f || zombieHealthPulse > 1f) zombieHealthPulseDirection *= -1f;
				zombieHealthPulse = Mathf.Clamp(zombieHealthPulse, 0f, 1f);
			}
			else zombieHealthPulse = 0f;

			zombieHealthIcon.transform.localScale = new Vector3((1f + zombieHealthPulse) * 2f, (1f + zombieHealthPulse) * 2f, 1f);

			// pulse if at full power
			if (zombieLeapCharge >= 1f)
			{
				zombieLeapReadyPulse += zombieLeapReadyPulseDirection * 4f * Time.deltaTime;
				if (zombieLeapReadyPulse < 0f || zombieLeapReadyPulse > 1f) zombieLeapReadyPulseDirection *= -1f;
				zombieLeapReadyPulse = Mathf.Clamp(zombieLeapReadyPulse, 0f, 1f);
			}
			else zombieLeapReadyPulse = 0f;

			zombieLeapIcon.transform.localScale = new Vector3(1f + zombieLeapReadyPulse, 1f + zombieLeapReadyPulse, 1f);

			// pulse if damaged
			if (DoctorPlayer.Health < Character.DoctorStartHealth * 0.3f)
			{
				doctorHealthPulse += doctorHealthPulseDirection * 4f * Time.deltaTime;
				if (doctorHealthPulse < 0f || doctorHealthPulse > 1f) doctorHealthPulseDirection *= -1f;
				doctorHealthPulse = Mathf.Clamp(doctorHealthPulse, 0f, 1f);
			}
			else doctorHealthPulse = 0f;

			doctorHealthIcon.transform.localScale = new Vector3((1f + doctorHealthPulse) * 2f, (1f + doctorHealthPulse) * 2f, 1f);
			
			
			// doctor health bar
			ratio = DoctorPlayer.Health / Character.DoctorStartHealth;
			w = ratio * 3f;
			DoctorHealthBar.transform.localScale = new Vector3(w, .2f, 1f);
			DoctorHealthBar.transform.localPosition = new Vector3(1.5f - w/2f, 4.29f, 9f);
			DoctorHealthBar.color = Color.white * ratio + Color.red * (1f - ratio);

			// Check for game completion
			if (ZombiePlayer.CharacterType == CharacterType.BloodSplat)
			{
				// Zombie death is checked first, so it wins if both die on the same frame.
				GameOver("Patient Zero Died!");
			}
			else if (DoctorPlayer.CharacterType == CharacterType.BloodSplat)
			{
				GameOver("Doctor Died!");
			}
		}

		// burst of healing
		if (doctorCleanseBurstTimer > 0f)
		{
			doctorCleanseBurstTimer = Mathf.Max(0f, doctorCleanseBurstTimer - Time.deltaTime);
		}
		// Alpha is three times the timer, so a 0.2 second burst starts at 0.6 and fades to 0. It
		// runs even during game over.
		DoctorCleanseBurst.color = new Color(doctorCleanseBurstColour.r, doctorCleanseBurstColour.g, doctorCleanseBurstColour.b, doctorCleanseBurstTimer * 3f);
	}

	// handle zombie NPC input
	void ControlZombiePlayer()
	{
		// increase leap status
		if (zombieLeapCharge < 1f)
		{
			// Charge is capped at 1, and Strong plays only on the frame it first reaches 1.
			zombieLeapCharge = Mathf.Min(1f, zombieLeapCharge + Time.deltaTime * Character.ZombieLeapChargeSpeed);
			if (zombieLeapCharge >= 1f)
			{
				// charge full
				ZombiePlayer.SetSpeech("Strong", StrongClip, Color.black, 0.5f);
			}
		}

		// handle movement, keeping the last walking direction for the leap
		if (zombieLeapTimer <= 0f && zombieLeapCharge > Character.ZombieLeapChargeMinimum) 
		{
			Vector3 zombieMove = PlayerMovement(ZombiePlayer, ZombieCamera, zombieLeftKey, zombieRightKey, zombieDownKey, zombieUpKey);
			if (zombieMove != Vector3.zero) zombieLeapDelta = zombieMove;
		}

		// check for space to leap
		if (Input.GetKeyDown(zombieLeapKey))
		{
			if (zombieLeapCharge >= 1f)
			{
				// leap
				zombieLeapCharge = 0f;

				// heal live
				ZombiePlayer.ChangeHealth(Character.ZombieStartHealth);

				// play moan
				ZombiePlayer.SetSpeech("Moooaaan", MoanClip, Color.black, 0.5f);

				// leap over a short period
				zombieLeapTimer = 0.2f;
			}
			else
			{
				// too weak to leap
				ZombiePlayer.SetSpeech("Weak", WeakClip, Color.black, 0.5f);
			}
		}

		// process rooms that zombie NPC is in
		int roomIndex = (int)Mathf.Floor(ZombiePlayer.transform.position.y / Room.RoomHeight);
		int firstRoomIndex = roomIndex <= 0 ? 0 : roomIndex - 1;
		for (int r = firstRoomIndex; r <= firstRoomIndex + 2; r++)
		{
			rooms[r].ProcessInhabitants(processCount);
		}
	}

	// handle doctor NPC input
	void ControlDoctorPlayer()
	{
		// The doctor cannot move while DamagedTimer is above zero.
		if (DoctorPlayer.DamagedTimer <= 0f)
			PlayerMovement(DoctorPlayer, DoctorCamera, doctorLeftKey, doctorRightKey, doctorDownKey, doctorUpKey);

		// determine rooms that doctor NPC is in to process character interactions
		int roomIndex = (int)Mathf.Floor(DoctorPlayer.transform.position.y / Room.RoomHeight);
		int firstRoomIndex = roomIndex <= 0 ? 0 : roomIndex - 1;

		// check for doctor healing
		if (Input.GetKeyDown(doctorHealKey))
		{
			if (doctorHealthPackCount > 0)
			{
				// reduce medkits
				doctorHealthPackCount--;

				// update displays
				UpdateMedKits();

				// heal doctor
				DoctorPlayer.ChangeHealth(Character.DoctorStartHealth);

				// show phew
				DoctorPlayer.SetSpeech("Phew", PhewClip, Color.white, 0.5f);
			}
		}
		if (Input.GetKeyDown(doctorCleanseKey))
		{
			// Cleansing and healing draw on the same three medkits.
			if (doctorHealthPackCount > 0)
			{
				// reduce medkits
				doctorHealthPackCount--;

				// update displays
				UpdateMedKits();

				// cleansing burst
				doctorCleanseBurstTimer = 0.2f;

				// cleanse all infected NPCs near doctor
				int count = 0;
				for (int r = firstRoomIndex; r <= firstRoomIndex + 2; r++)
				{
					foreach (Character character in rooms[r].NPCs)
					{
						if (character.CharacterType == CharacterType.Infected)
						{
							if (Room.Distance(character, DoctorPlayer) < Character.DoctorDisinfectDistance)
							{
								// cleanse the NPC
								character.CharacterType = CharacterType.Human;
								character.SetCharacterData();
								// Only the first NPC cleansed plays the clip, so one press doesn't
								// stack sounds.
								character.SetSpeech("Yay!", count == 0 ? YayClip : null, Color.white, 0.2f);
								count++;
							}
						}
					}
				}

				// check if zombie killed as well
				if (Room.Distance(ZombiePlayer, DoctorPlayer) < Character.DoctorDisinfectDistance)
				{
					GameOver("Doctor Cleansed Patient Zero!!");
				}
				
				DoctorPlayer.SetSpeech("Cleanse!", CleanseClip, Color.white, 0.5f);
			}
		}

		// process character inhabitants of rooms doctor is in
		for (int r = firstRoomIndex; r <= firstRoomIndex + 2; r++)
		{
			rooms[r].ProcessInhabitants(processCount);
		}
	}

	// move a player NPC if selected keys are pressed
	Vector3 PlayerMovement(Character player, Camera camera, KeyCode left, KeyCode right, KeyCode down, KeyCode up)
	{
		Vector3 playerMove = Vector3.zero;

		// process keys
		if (Input.GetKey(left)) playerMove += Vector3.left;
		if (Input.GetKey(right)) playerMove += Vector3.right;
		if (Input.GetKey(down)) playerMove += Vector3.down;
		if (Input.GetKey(up)) playerMove += Vector3.up;

		// move the player
		if (playerMove != Vector3.zero) 
		{
			playerMove = playerMove.normalized;
			MovePlayer(player, playerMove * player.Speed * Time.deltaTime, camera);
		}

		return playerMove;
	}

	// move a NPC, clamping movement
	void MovePlayer(Character player, Vector3 move, Camera camera)
	{
		// X is clamped to plus or minus RoomWidth and y never goes below 0, so room indices are
		// never negative. The player faces the direction of movement and the camera follows.
		player.transform.position = new Vector3(Mathf.Clamp(player.transform.position.x + move.x, -Room.RoomWidth, Room.RoomWidth), Mathf.Max(0f, player.transform.position.y + move.y), player.transform.position.z);
		float angle = Mathf.Atan2(move.y, move.x) * Mathf.Rad2Deg;
		player.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		camera.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, camera.transform.position.z);
	
		// ensure that enough rooms exist to the top of the camera's field of view
		EnsureRoomsExist(player.transform.position.y);
	}

	// ensure that the number of rooms is enough to accomodate y
	void EnsureRoomsExist(float y)
	{
		// find the room level of the counter y and some extra rooms
		int lastRoomIndex = (int)Mathf.Floor(y / Room.RoomHeight) + 4;

		// generate rooms until the last one is initialised
		while (rooms.Count < lastRoomIndex)
		{
			// base height of the room, the first one sits slightly lower
			float baseHeight = rooms.Count * Room.RoomHeight;
			if (rooms.Count == 0)
			{
				baseHeight = -0.3f;
			}

			// create a room and initialise
			GameObject newRoomObject = Instantiate(RoomPrefab, new Vector3(0, baseHeight, 1f), Quaternion.identity);
			Room room = newRoomObject.GetComponent<Room>();
			// The index is passed before Add, so it equals the room's position in the list.
			room.Initialise(rooms.Count, this);

			// add room to list
			rooms.Add(room);
		}
	}

	// handle game over with appropriate reason
	void GameOver(string reason)
	{
		// determine the zombie score
		int zombieScore = (int)Mathf.Floor(zombieDistance) + zombieInfectionCount;

		// show the game over displays
		ZombieGameOverText.text =  "Round Over!\n" + reason + "\n\nYou got<color=\"red\">\n" + zombieScore + "<color=\"white\"> points";
		DoctorGameOverText.text =  "Round Over!\n" + reason + "\n\n\n\n";
		ZombieGameOverPlane.SetActive(true);
		DoctorGameOverPlane.SetActive(true);
		
		
		// play the game over track on either NPC
		ZombiePlayer.AudioSource.PlayOneShot(GameOverClip);
		
		// set up the position of game over
		gameOverZombiePosition = ZombieCamera.transform.position;
		gameOverDoctorPosition = DoctorCamera.transform.position;
		gameOverTimer = GameOverTime;
	}

	// reset the game, positioning the characters
	void ResetGame()
	{
		// remove the original rooms
		foreach (Room room in rooms)
		{
			// destroy the game object, taking out the room and all the NPCs in it
			Destroy(room.gameObject);
		}
		// Clearing after destroying makes EnsureRoomsExist rebuild from room 0; stale entries
		// would satisfy the count check.
		rooms.Clear();

		// set up counters for start of round
		zombieCountDown = 3f;
		// The doctor waits 9 seconds longer than the zombie. The text shows WAIT until the count
		// drops below 4.
		doctorCountDown = 2f + 10f;

		// zombie leap is initialised to add to game level - this is so that increasing the minumim level adds to game difficulty
		zombieLeapCharge = Character.ZombieLeapChargeMinimum;
		// no leap carries over, and a leap before any walking goes the way the zombie faces (up)
		zombieLeapTimer = 0f;
		zombieLeapDelta = Vector3.up;

		// add some rooms
		EnsureRoomsExist(20f);

		// set up counters for start of round
		ZombieCountDownText.text = "";
		DoctorCountDownText.text = "WAIT";

		// rest cleanse burst effect
		doctorCleanseBurstTimer = 0f;

		// position zombie
		ZombiePlayer.CharacterType = CharacterType.Zombie;
		ZombiePlayer.SetCharacterData();
		ZombiePlayer.transform.position = new Vector3(cameraZombieOnLeft ? -1f : 1f, 0.5f, 0f);
		ZombiePlayer.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		ZombieGameOverText.text = "";
		ZombieGameOverPlane.SetActive(false);
		ZombieCamera.transform.position = new Vector3(ZombiePlayer.transform.position.x, ZombiePlayer.transform.position.y, ZombieCamera.transform.position.z);

		// doctor
		DoctorPlayer.CharacterType = CharacterType.Doctor;
		DoctorPlayer.SetCharacterData();
		DoctorPlayer.transform.position = new Vector3(cameraZombieOnLeft ? 1f : -1f, 0.5f, 0f);
		DoctorPlayer.transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		DoctorGameOverText.text = "";
		DoctorGameOverPlane.SetActive(false);
		DoctorCamera.transform.position = new Vector3(DoctorPlayer.transform.position.x, DoctorPlayer.transform.position.y, DoctorCamera.transform.position.z);

		// reset timer to ensure that game is reset when the time (if any) it has been in game over state stops
		gameOverTimer = 0f;

		// reset scores
		zombieDistance = 0f;
		zombieInfectionCount = 0;

		// reset medkits
		doctorHealthPackCount = 3;
		UpdateMedKits();
	}

	// switch characters and cameras to other sides of the screen
	void SwitchCameras()
	{
		// The flag is toggled first, so every finished round swaps the viewports and key sets. The
		// initial key fields match the zombie-on-left layout.
		cameraZombieOnLeft = !cameraZombieOnLeft;

		if (cameraZombieOnLeft)
		{
			// camera viewports
			ZombieCamera.rect = new Rect(0f, 0f, 0.5f, 1f);
			DoctorCamera.rect = new Rect(0.5f, 0f, 0.5f, 1f);

			// zombie keys
			zombieLeftKey = KeyCode.A;
			zombieRightKey = KeyCode.D;
			zombieDownKey = KeyCode.S;
			zombieUpKey = KeyCode.W;
			zombieLeapKey = KeyCode.LeftShift;

			// doctor keys
			doctorLeftKey = KeyCode.LeftArrow;
			doctorRightKey = KeyCode.RightArrow;
			doctorDownKey = KeyCode.DownArrow;
			doctorUpKey = KeyCode.UpArrow;
			doctorHealKey = KeyCode.Return;
			doctorCleanseKey = KeyCode.RightShift;
			
			// player instructions
			zombiePlayInstructions.text = "WASD TO MOVE\nL SHIFT TO LEAP";
			doctorPlayInstructions.text = "ARROWS TO MOVE\nRETURN TO HEAL\nR SHIFT TO CLEANSE";
		}
		else
		{
			// camera viewports
			ZombieCamera.rect = new Rect(0.5f, 0f, 0.5f, 1f);
			DoctorCamera.rect = new Rect(0f, 0f, 0.5f, 1f);

			// zombie keys
			zombieLeftKey = KeyCode.LeftArrow;
			zombieRightKey = KeyCode.RightArrow;
			zombieDownKey = KeyCode.DownArrow;
			zombieUpKey = KeyCode.UpArrow;
			zombieLeapKey = KeyCode.RightShift;

			// doctor keys
			doctorLeftKey = KeyCode.A;
			doctorRightKey = KeyCode.D;
			doctorDownKey = KeyCode.S;
			doctorUpKey = KeyCode.W;
			doctorHealKey = KeyCode.LeftShift;
			doctorCleanseKey = KeyCode.LeftControl;

			// player instructions
			zombiePlayInstructions.text = "ARROWS TO MOVE\nR SHIFT TO LEAP";
			doctorPlayInstructions.text = "WASD TO MOVE\nL SHIFT TO HEAL\nL CTRL TO CLEANSE";
		}
	}

	// update the medkit sprites based on count
	public void UpdateMedKits()
	{
		// relies on counter being 0-3
		for (int k = 0; k < doctorHealthPackCount; k ++)
		{
			DoctorHealthPacks[k].sprite = MedKitSprite;
			DoctorHealthPacks[k].transform.localScale = new Vector3(.5f,.5f,1f);
		}

		for (int k = doctorHealthPackCount; k < 3; k ++)
		{
			DoctorHealthPacks[k].sprite = MedKitUsedSprite;
			DoctorHealthPacks[k].transform.localScale = new Vector3(.3f,.3f,1f);
		}
	}
}
