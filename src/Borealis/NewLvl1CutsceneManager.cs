using System;
using Borealis;

namespace Borealis
{
	public class NewLvl1CutsceneManager : MonoBehaviour
	{
		// Variables 
		// Camera Settings
		public GameObject CutsceneCamera;           // Camera left in scene
		public GameObject PlayerCamera;			    // Player camera in palyer

		// HUD Settings
		public GameObject HUD;                      // Hud Object

		// Level 1 puzzle items
		public GameObject OffRat;                   // Off rat in puzzle in level.
		public GameObject OffRat2;                  // Off rat 2 in puzzle in level.
		public GameObject PuzzleBlock1;             // Off Puzzle Block 1
		public GameObject PuzzleBlock2;             // Off Puzzle Block 2
		public GameObject PuzzleBlock3;             // Off Puzzle Block 3
		public GameObject OffDoor2;                 // Closed Door 2
		public GameObject Shelf;                    // That shelf thing
		public GameObject Box1;                     // the Box at the start

		// Cutscene items
		public GameObject SkipText;                 // The skip text ^^^
		public GameObject TopBoarder;               // Top boarder
		public GameObject ButtomBoarder;            // Bottom boarder
		public GameObject CutscenePuzzleBlock1;     // Cutscene Puzzle Thingo 1
		public GameObject CutscenePuzzleBlock2;     // Cutscene Puzzle Thingo 2
		public GameObject CutscenePuzzleBlock3;     // Cutscene Puzzle Thingo 3
		public GameObject HelperRat;                // The helper rat for the cutscene
		public GameObject DrHollow;                 // The Doctor Hollow model thingo
		public GameObject DoorRat;                  // The Door Rat model thingo
		public GameObject Door;                     // Door in the level (closed)
		public GameObject Door2;                    // Door Stealth task 2 in the level (closed)

		// Particles shown once the cutscene ends
		public GameObject yellowParticle;
		public GameObject redParticle;
		public GameObject blueParticle;

		// Sound Settings
		public PlayerFootsteps hollowFootstep;		// Dr Hollows Footstep Player 
		public PlayerFootsteps helperFootstep;		// Cutscene Helper Footstep Player

		public AudioSource audioSource;             // Cutscene Audio Source

		// Voice Lines and Sound effects
		public AudioClip voiceline1;				// Voiceline 1
		public AudioClip voiceline2;				// Voiceline 2
		public AudioClip voiceline3;				// Voiceline 3
		public AudioClip voiceline4;				// Voiceline 4
		public AudioClip voiceline5;				// Voiceline 5
		public AudioClip voiceline6;				// Voiceline 6
		public AudioClip voiceline7;				// Voiceline 7
		public AudioClip lvl1voiceline;				// Level 1 voiceline
		public AudioClip DoorOpenSound;             // Door Open Sound 
		public AudioClip DoorCloseSound;            // Door Close Sound 
		public AudioClip PuzzleSqueak1;             // Cutscene Puzzle Squeak 
		public AudioClip PuzzleSqueak2;             // Cutscene Puzzle Squeak2
		public AudioClip PuzzleSqueak3;             // Cutscene Puzzle Squeak3

		// Fade Settings (in and out only)
		public SpriteRenderer CutSceneFade;			// Fade sprite
		private float fadeTimer;					// Fade timer
		private float hangTimer;					// How long hte cutscene will be on black after the cutscene
		private bool isFading;
		private bool isFadeIn;
		public float fadeTime = 0.5f;				// How long the cutscene will fade
		public float hangTime = 0.25f;				// How long the cutscene will hang
		private bool skipFadeStarted = false;		// Weather of not the skipfade has occured yet

		private bool readyToCleanup = false;		// When everything has finished what the cutscene needs to do

		// Subtitles
		public Text Subtitle1;                      // Subtitle text

		// Animations
		public Animation DrHollowIdle;              // Dr Hollow idle animation
		public Animation DrHollowWalk;              // Dr Hollow walk animation
		public Animation DrHollowLaugh;             // Dr Hollow laugh animation
		public Animation RatIdle;                   // Rat idle animation
		public Animation RatWalk;                   // Rat walk animation

		// Sound Bools
		private bool playedPuzzleSqueak1 = false;   // Has the puzzle squeak fro mthe cutscene played
		private bool playedPuzzleSqueak2 = false;   // Has the puzzle squeak fro mthe cutscene played
		private bool playedPuzzleSqueak3 = false;   // Has the puzzle squeak fro mthe cutscene played
		private bool playedVoiceLine1 = false;		// Played voice line
		private bool playedVoiceLine2 = false;		// Played voice line
		private bool playedVoiceLine3 = false;		// Played voice line
		private bool playedVoiceLine4 = false;		// Played voice line
		private bool playedVoiceLine5 = false;		// Played voice line
		private bool playedVoiceLine6 = false;		// Played voice line
		private bool playedVoiceLine7 = false;		// Played voice line

		// Footstep bools
		private bool jumpStart = true;				// The rat jump start
		private bool ratTake1 = true;				// The rat take 1
		private bool ratTake2 = true;				// The rat take 2
		private bool ratTake3 = true;				// The rat take 3

		private bool door1Open1 = true;             // Door 1 open 1
		private bool door1Close1 = true;            // Door 1 close sound1
		private bool door2Open = true;              // Door 2 open
		private bool door2Close = true;             // Door 2 close
		private bool door1Open2 = true;             // Door 1 open2




		// Cutscene Timers schedules all timings
		private float preFadeTime = 1f;  // This is the time the cutscene is black before the cutscene begins
		public float shot01Time = 1f;   // All the shots to follow

		public float shot02Time = 0.25f;      // Walk time
		public float shot02ATime = 6.5f;      // Voice time
		public float shot02BTime = 3.5f;      // Voice time
		public float shot02BJumpTime = 0.2f;	// Voice time
		public float shot02BJumpDownTime = 0.2f;	// Voice time
		public float shot02CTime = 0.25f;		// Voice time

		public float shot03Time = 0.6f;	     // Door open

		public float shot04Time = 2f;        // Move to door
		public float shot04ATime = 1f;       // Door Close
		public float shot04BTime = 3f;       // Voice time

		public float shot05Time = 1.5f;      // Cemra Move
		public float shot05ATime = 4.5f;     // Voice Time
		public float shot05BTime = 0.5f;      // Voice Time

		public float shot06Time = 2f;        // Voice

		public float shot07Time = 0.5f;      // Rat move

		public float shot08Time = 1.5f;      // Rat Take blocks

		public float shot09Time = 1f;			// RESET
		public float shot09ATime = 2f;      // VOICE

		public float shot10Time = 1f;       // door open

		public float shot11Time = 1.5f;		// Move Hollow

		public float shot12Time = 1f;		// Door close
		public float shot12ATime = 0.3f;      // turn Camera
		public float shot12BTime = 1f;        // move rat
		public float shot12CTime = 0.3f;		// turn rat
		public float shot12DTime = 0.6f;      // door open
		public float shot12ETime = 1.6f;      // Move rat
		public float shot12FTime = 0.6f;      // door open

		public float shot13Time = 2f;		// rat jumping

		public float shot14Time = 0.25f;		// puzzle plop
		public float shot14ATime = 0.25f;       // puzzle hang

		public float shot15Time = 1f;       // camera reset
		public float shot15ATime = 1f;		// rat move
		public float shot15BTime = 2f;      // rat jump
		public float shot15CTime = 0.25f;       // puzzle plop
		public float shot15DTime = 0.25f;       // puzzle hang


		public float shot16Time = 1f;
		public float shot16ATime = 2f;
		public float shot16BTime = 2f;
		public float shot16CTime = 0.25f;
		public float shot16DTime = 0.25f;

		// We need to track the timers, so these are indicators of when to update each frame 
		private float preFadeTimeTrack;

		private float shot01TimeTrack;

		private float shot02TimeTrack;
		private float shot02ATimeTrack;
		private float shot02BTimeTrack;
		private float shot02BJumpTimeTrack;
		private float shot02BJumpDownTimeTrack;
		private float shot02CTimeTrack;

		private float shot03TimeTrack;

		private float shot04TimeTrack;
		private float shot04ATimeTrack;
		private float shot04BTimeTrack;

		private float shot05TimeTrack;
		private float shot05ATimeTrack;
		private float shot05BTimeTrack;
		
		private float shot06TimeTrack;

		private float shot07TimeTrack;

		private float shot08TimeTrack;
		
		private float shot09TimeTrack;
		private float shot09ATimeTrack;

		private float shot10TimeTrack;
		private float shot11TimeTrack;
		private float shot12TimeTrack;
		private float shot12ATimeTrack;
		private float shot12BTimeTrack;
		private float shot12CTimeTrack;
		private float shot12DTimeTrack;
		private float shot12ETimeTrack;
		private float shot12FTimeTrack;

		private float shot13TimeTrack;

		private float shot14TimeTrack;
		private float shot14ATimeTrack;

		private float shot15TimeTrack;
		private float shot15ATimeTrack;
		private float shot15BTimeTrack;
		private float shot15CTimeTrack;
		private float shot15DTimeTrack;

		private float shot16TimeTrack;
		private float shot16ATimeTrack;
		private float shot16BTimeTrack;
		private float shot16CTimeTrack;
		private float shot16DTimeTrack;

		/// <summary>
		/// vectors are orgnanised like so:
		/// shot start pos, shot mod pos (IF APPLICABLE), shot end pos, shot start rot, shot end rot
		/// </summary>


		// Start, Mid, End, Start rotate, end rotate
		/////////////////////////////////////////////////////////////
		 
		// Dr Hollow ///
		private Vector3 CutscenePuzzleRot = new Vector3(-0.001f, 90f, 90f);

		private Vector3 DrHollowStartPos = new Vector3(260.4f, -11.12f, -538.23f);
		public Vector3 DrHollowMidPos = new Vector3(243.1f, -11.12f, -538.72f);

		private Vector3 DoorRatStartPos = new Vector3(235.67f, -11.12f, -547.29f);
		public Vector3 DoorRatEndPos = new Vector3(235.67f, 10f, -544.29f);

		private Vector3 shot02DrHollowStartRot = new Vector3(0f, 145f, 0f);
		
		// Door
		private Vector3 shot02DoorRatJump = new Vector3(235.67f, -7.12f, -547.29f);
		private Vector3 DoorStartPos = new Vector3(283.95f, 5.34f, -549.94f);
		public Vector3 DoorEndPos = new Vector3(294.76f, 5.34f, -549.94f);

		// Door
		private Vector3 DoorStartRot = new Vector3(0f, -90f, 0f);
		public Vector3 DoorEndRot = new Vector3(0f, 0f, 0f);
		
		public Vector3 DrHollowEndPos = new Vector3(276.41f, -11.12f, -538.76f);
		
		// Helper rat
		private Vector3 HelperRatStartPos = new Vector3(343.2f, -6.04f, -510.73f);


		// Door 2
		private Vector3 shot10Door2StartPos = new Vector3(193.85f, -11.1f, -559.9f);
		private Vector3 shot10Door2StartRot = new Vector3(0f, -90f, 0f);

		// OUTSIDE AREA
		// Dr Hollow
		// Position
		public Vector3 shot02DrHollowEndRot = new Vector3(0f, 145f, 0f);

		public Vector3 shot04CameraPos = new Vector3(242.2f, 19f, -510.99f);
		public Vector3 shot04CameraRot = new Vector3(-26.1f, 59.5f, 0f);

		public Vector3 shot05CameraPos = new Vector3(170.1f, 19f, -516.49f);
		public Vector3 shot05CameraRot = new Vector3(-27.1f, -75.4f, 0f);

		public Vector3 shot06CameraPos = new Vector3(190f, 5.9f, -519.79f);
		public Vector3 shot06CameraRot = new Vector3(-26.3f, -75.4f, 0f);

		public Vector3 HelperRatEndPos = new Vector3(207.31f, -6.04f, -542.47f);
		
		// RESET

		// OUTSIDE AREA
		public Vector3 shot09CameraPos = new Vector3(219.4f, 21.6f, -494.29f);
		public Vector3 shot09CameraRot = new Vector3(-26.9f, 22.7f, 0f);

		public Vector3 shot09HelperRatPos = new Vector3(189.4f, -6.04f, -546.77f);
		public Vector3 shot09HelperRatRot = new Vector3(0f, 90f, 0f);
		
		public Vector3 shot09DrHollowPos = new Vector3(203f, -11.12f, -527.66f);
		public Vector3 shot09DrHollowRot = new Vector3(0f, 180f, 0f);

		public Vector3 shot09DrHollowMidPos = new Vector3(203.2f, -11.12f, -543.73f);
		public Vector3 shot09DrHollowEndPos = new Vector3(203.98f, -11.12f, -568.9f);


		public Vector3 shot10Door2EndPos = new Vector3(193.85f, -11.1f, -559.9f);
		public Vector3 shot10Door2EndRot = new Vector3(0f, -150f, 0f);

		public Vector3 shot11DrHollowEndPos = new Vector3(205.27f, -11.12f, -569.72f);

		public Vector3 shot12AHelperRatRot = new Vector3(0f, 0f, 0f);

		public Vector3 shot12BHelperRatPos = new Vector3(189.4f, -6.04f, -528.63f);

		public Vector3 shot12CHelperRatRot = new Vector3(0f, -90f, 0f);

		public Vector3 shot12EHelperRatPos = new Vector3(160f, -6.04f, -528.63f);

		public Vector3 shot13CutsceneCameraPos = new Vector3(-135.3f, 30f, -468.79f);
		public Vector3 shot13CutsceneCameraRot = new Vector3(-25.5f, -26f, 0f);

		// rat Move
		public Vector3 shot13HelperRatPos = new Vector3(162.41f, -6.04f, -525.87f);
		public Vector3 shot13HelperRatRot = new Vector3(0f, -90f, 0f);

		// rat jump
		private bool shot13Played = false;
		public Vector3 shot13HelperRatJump = new Vector3(162.41f, -4.04f, -525.87f);

		private int jumpCount = 0;
		private bool isJumpingUp = true;

		// Puzzle fall
		private bool shot14Played = false;
		public Vector3 shot14PuzzlePos = new Vector3(162.41f, -3.04f, -525.87f);
		public Vector3 shot14PuzzlePosEnd = new Vector3(162.41f, -1.04f, -525.87f);

		private bool isPuzzleInAir = false;
		private float puzzleHangTime = 0.5f; // Adjust as needed
		private float puzzleHangTimer = 0f;       // Current hang time



		// shot14 puzzle delay
		private float shot14AHangTime = 0.5f; // Adjust as needed
		private float shot14AHangTimer = 0f;       // Current hang time
		private bool shot14AHanging = true;
		

		//15 puzzle delay
		private float shot15CHangTime = 0.5f; // Adjust as needed
		private float shot15CHangTimer = 0f;       // Current hang time
		private bool shot15CHanging = true;

		//16 puzzle delay
		private float shot16CHangTime = 0.5f; // Adjust as needed
		private float shot16CHangTimer = 0f;       // Current hang time
		private bool shot16CHanging = true;



		public Vector3 shot15CameraPos = new Vector3(-12.5f, 58.8f, -443.99f);
		public Vector3 shot15CameraRot = new Vector3(-35.5f, 0f, 0f);

		public Vector3 shot15RatStart = new Vector3(43.61f, 10.24f, -515.85f);
		public Vector3 shot15RatRot = new Vector3(0f, -90f, 0f);
		public Vector3 shot15RatEnd = new Vector3(2.66f, 10.24f, -515.85f);
		public Vector3 shot15RatJump = new Vector3(2.66f, 4.24f, -515.85f);

		private bool shot15BPlayed = false;
		private int shot15BJumpCount = 0;
		private bool isShot15BJumpingUp = true;


		//shot15CPlayed
		private bool shot15CPlayed = false;

		public Vector3 shot15PuzzlePos = new Vector3(2.66f, 15.24f, -515.85f);
		public Vector3 shot15PuzzleEnd = new Vector3(2.66f, 21.24f, -515.85f);
		public Vector3 shot15PuzzleDrop = new Vector3(2.66f, 18.24f, -515.85f);

		private bool shot15IsPuzzleInAir = false;
		private float shot15PuzzleHangTime = 0.5f; // Adjust as needed
		private float shot15PuzzleHangTimer = 0f;       // Current hang time

		




		public Vector3 shot16CameraPos = new Vector3(-10.2f, 29.3f, -339.59f);
		public Vector3 shot16CameraRot = new Vector3(-32.9f, 0f, 0f);

		public Vector3 shot16RatStart = new Vector3(-1.39f, -6.58f, -450.71f);
		public Vector3 shot16RatRot = new Vector3(0f, 0f, 0f);
		public Vector3 shot16RatEnd = new Vector3(-1.39f, -6.58f, -420.09f);
		public Vector3 shot16RatJump = new Vector3(-1.39f, 2.58f, -420.09f);

		private bool shot16BPlayed = false;
		private int shot16BJumpCount = 0;
		private bool isShot16BJumpingUp = true;


		//shot16CPlayed
		private bool shot16CPlayed = false;

		public Vector3 shot16PuzzlePos = new Vector3(-1.39f, 4.58f, -420.09f);
		public Vector3 shot16PuzzleEnd = new Vector3(-1.39f, 12.58f, -420.09f);
		public Vector3 shot16PuzzleDrop = new Vector3(-1.39f, 6.58f, -420.09f);

		private bool shot16IsPuzzleInAir = false;
		private float shot16PuzzleHangTime = 0.5f; // Adjust as needed
		private float shot16PuzzleHangTimer = 0f;       // Current hang time


		private float jumpToggleTime;  // How long to stay up/down when toggling
		private float jumpToggleTimeTrack;  // How long to stay up/down when toggling

		private float shot15BJumpToggleTime;  // How long to stay up/down when toggling
		private float shot15BJumpToggleTimeTrack;  // How long to stay up/down when toggling

		private float shot16BJumpToggleTime;  // How long to stay up/down when toggling
		private float shot16BJumpToggleTimeTrack;  // How long to stay up/down when toggling


		private bool skipFunct = false;
		private bool skipFunctInitialised = false;



		public override void Start()
		{
			// This section begins all necessary hud and level items that need to be turned off during the cutscene, as well as time tracking beginning
			HUD.SetActive(false);                           // HUD = OFF
			OffRat.SetActive(false);                        // Off Rat 1 = OFF
			OffRat2.SetActive(false);                       // Off Rat 2 = OFF
			PuzzleBlock1.SetActive(false);                 // Off Puzzle Block 1 = OFF
			PuzzleBlock2.SetActive(false);                 // Off Puzzle Block 2 = OFF
			PuzzleBlock3.SetActive(false);                  // Off Puzzle Block 3 = OFF
			Box1.SetActive(false);					        // Box 1 OFF
			GlobalSettings.IsPlayerMovementDisable = true;  // Disable player movement
			GlobalSettings.canPause = false;				// Disable pausing

			OffDoor2.SetActive(false);

			DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle; // Set the initial animation to idle

			Subtitle1.text = "";                            // Turn off the sunbtitle

			isFading = false;								// Turn off the fadel ayer
			isFadeIn = true;                                // Fade in when beginning the cutscene

			fadeTimer = 0f;                                 // Reset the fade timer
			hangTimer = 0f;                                 // Reset the hang timer 

			// Track the timers in each shot
			preFadeTimeTrack = preFadeTime;

			shot01TimeTrack = shot01Time;

			shot02TimeTrack = shot02Time;
			shot02ATimeTrack = shot02ATime;
			shot02BTimeTrack = shot02BTime;
			shot02BJumpTimeTrack = shot02BJumpTime;
			shot02BJumpDownTimeTrack = shot02BJumpDownTime;
			shot02CTimeTrack = shot02CTime;


			shot03TimeTrack = shot03Time;

			shot04TimeTrack = shot04Time;
			shot04ATimeTrack = shot04ATime;
			shot04BTimeTrack = shot04BTime;

			shot05TimeTrack = shot05Time;
			shot05ATimeTrack = shot05ATime;
			shot05BTimeTrack = shot05BTime;
			
			shot06TimeTrack = shot06Time;

			shot07TimeTrack = shot07Time;

			shot08TimeTrack = shot08Time;

			shot09TimeTrack = shot09Time;
			shot09ATimeTrack = shot09ATime;

			shot10TimeTrack = shot10Time;

			shot11TimeTrack = shot11Time;

			shot12TimeTrack = shot12Time;
			shot12ATimeTrack = shot12ATime;
			shot12BTimeTrack = shot12BTime;
			shot12CTimeTrack = shot12CTime;
			shot12DTimeTrack = shot12DTime;
			shot12ETimeTrack = shot12ETime;
			shot12FTimeTrack = shot12FTime;

			shot13TimeTrack = shot13Time;

			shot14TimeTrack = shot14Time;
			shot14ATimeTrack = shot14ATime;

			shot15TimeTrack = shot15Time;
			shot15ATimeTrack = shot15ATime;
			shot15BTimeTrack = shot15BTime;
			shot15CTimeTrack = shot15CTime;
			shot15DTimeTrack = shot15DTime;

			shot16TimeTrack = shot16Time;
			shot16ATimeTrack = shot16ATime;
			shot16BTimeTrack = shot16BTime;
			shot16CTimeTrack = shot16CTime;
			shot16DTimeTrack = shot16DTime;


			// Set starts of vectors
			DrHollowStartPos = new Vector3(DrHollow.transform.localPosition.x, DrHollow.transform.localPosition.y, DrHollow.transform.localPosition.z);
			DoorStartPos = new Vector3(Door.transform.localPosition.x, Door.transform.localPosition.y, Door.transform.localPosition.z);
			// These take the x, y and z fields of localRotation as Euler values; they are used
			// below as the end points of rotation Lerps.
			DoorStartRot = new Vector3(Door.transform.localRotation.x, Door.transform.localRotation.y, Door.transform.localRotation.z);

			HelperRatStartPos = new Vector3(HelperRat.transform.localPosition.x, HelperRat.transform.localPosition.y, HelperRat.transform.localPosition.z);

			shot02DrHollowStartRot = new Vector3(DrHollow.transform.localRotation.x, DrHollow.transform.localRotation.y, DrHollow.transform.localRotation.z);
			DoorRatStartPos = new Vector3(DoorRat.transform.localPosition.x, DoorRat.transform.localPosition.y, DoorRat.transform.localPosition.z);
			// The hop height is 4 units above wherever DoorRat sits in the scene, not a fixed
			// world height.
			shot02DoorRatJump = new Vector3(DoorRat.transform.localPosition.x, DoorRat.transform.localPosition.y + 4f, DoorRat.transform.localPosition.z);

			shot10Door2StartPos = new Vector3(Door2.transform.localPosition.x, Door2.transform.localPosition.y, Door2.transform.localPosition.z);
			shot10Door2StartRot = new Vector3(Door2.transform.localRotation.x, Door2.transform.localRotation.y, Door2.transform.localRotation.z);
		}

		public override void Update()
		{
			// Updates the fade test
			Fade();

			// GetKeyDown fires on the first frame the key is down, and the !skipFunct test means a
			// second press after skipping does nothing. Clearing the subtitle here stops the
			// current line from staying on screen during the fade.
			if (Input.GetKeyDown(KeyCode.Enter) && !skipFunct)
			{
				skipFunct = true;
				Subtitle1.text = "";
			}
			// Main loop for the cutscene
			if (!skipFunct)
			{
				// The shots form a chain of else-if blocks: each one runs only once every earlier
				// timer has reached zero or below, so the order of these blocks is the playback
				// order. Reordering them, or leaving a timer above zero, changes or stalls
				// everything after it.
				if (preFadeTime > 0)
				{
					// Prefade loop
					float fadeValue = preFadeTime / preFadeTimeTrack;
					CutSceneFade.color = new Color(0f, 0f, 0f, Mathf.Clamp01(fadeValue));

					// change in the time it takes to finish the entire cutscene
					preFadeTime = preFadeTime - Time.deltaTime;
				}
				else if (shot01Time > 0)
				{
					// shot01 loop // Dr Hollow fade in and Dr Hollow moving trajcetory
					CutSceneFade.color = new Color(0f, 0f, 0f, 0);
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();
					// Every shot uses this pattern: (track - remaining) / track runs from 0 to 1
					// as the timer counts down. For example, 0.25 s into shot01's 1 s gives t =
					// 0.25. The last frame can stop just below 1, so end poses may not be reached
					// exactly.
					DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPos, DrHollowMidPos, (shot01TimeTrack - shot01Time) / shot01TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot01Time = shot01Time - Time.deltaTime;
				}
				else if (shot02Time > 0)
				{
					// shot02 loop // Dr Hollow Rotate
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
					// Rotations are lerped as Euler vectors component by component, so a change
					// from 90 to -90 turns the long way through 0 and does not take the shortest
					// arc.
					DrHollow.transform.localRotation = Vector3.Lerp(shot02DrHollowStartRot, shot02DrHollowEndRot, (shot02TimeTrack - shot02Time) / shot02TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot02Time = shot02Time - Time.deltaTime;
				}
				else if (shot02ATime > 0)
				{
					// shot02A Loop // Dr Hollow Voice Lines
					if (!playedVoiceLine1)
					{
						audioSource.PlayOneShot(voiceline1);
						playedVoiceLine1 = true;
					}
					// Switches subtitles 2.1 s into the 6.5 s shot, which is measured from the
					// start of the shot rather than from the clip.
					if (shot02ATime > (shot02ATimeTrack - 2.1f))
					{
						Subtitle1.text = "You! Make sure no one snoops around.";
					}
					else
					{
						Subtitle1.text = "If you see an intruder, catch them immediately!";
					}

					// change in the time it takes to finish the entire cutscene
					shot02ATime = shot02ATime - Time.deltaTime;
				}
				else if (shot02BTime > 0)
				{
					// shot02B loop // Dr Rat voice lines
					if (!playedVoiceLine2)
					{
						audioSource.PlayOneShot(voiceline2);
						playedVoiceLine2 = true;
					}
					if (shot02BTime > (shot02BTimeTrack - 1f))
					{
						Subtitle1.text = "Understood, Dr. Hollow. ";
					}
					else
					{
						Subtitle1.text = "No intruder will escape. *squeak*";
					}

					// The door rat's hop runs inside shot02B: 0.2 s up, then 0.2 s down, while the
					// 3.5 s voice shot keeps counting. Each half stops at the first frame past
					// zero, so the rat can end slightly off DoorRatStartPos.
					if (shot02BJumpTime > 0)
					{
						DoorRat.transform.localPosition = Vector3.Lerp(DoorRatStartPos, shot02DoorRatJump, (shot02BJumpTimeTrack - shot02BJumpTime) / shot02BJumpTimeTrack);

						// change in the time it takes to finish the entire cutscene
						shot02BJumpTime = shot02BJumpTime - Time.deltaTime;
					}
					else
					{
						if (shot02BJumpDownTime > 0)
						{
							DoorRat.transform.localPosition = Vector3.Lerp(shot02DoorRatJump, DoorRatStartPos, (shot02BJumpDownTimeTrack - shot02BJumpDownTime) / shot02BJumpDownTimeTrack);

							// change in the time it takes to finish the entire cutscene
							shot02BJumpDownTime = shot02BJumpDownTime - Time.deltaTime;
						}
					}


					// change in the time it takes to finish the entire cutscene
					shot02BTime = shot02BTime - Time.deltaTime;
				}
				else if (shot02CTime > 0)
				{
					// shot02C loop // Dr Hollow Rotate back
					Subtitle1.text = "";
					DrHollow.transform.localRotation = Vector3.Lerp(shot02DrHollowEndRot, shot02DrHollowStartRot, (shot02CTimeTrack - shot02CTime) / shot02CTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot02CTime = shot02CTime - Time.deltaTime;
				}
				else if (shot03Time > 0)
				{
					// shot03 loop // Door open


					if (door1Open1)
					{
						audioSource.PlayOneShot(DoorOpenSound);
						door1Open1 = false;
					}

					Door.transform.localRotation = Vector3.Lerp(DoorStartRot, DoorEndRot, (shot03TimeTrack - shot03Time) / shot03TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot03Time = shot03Time - Time.deltaTime;
				}
				else if (shot04Time > 0)
				{
					// shot04 loop // Move hollow 
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();
					DrHollow.transform.localPosition = Vector3.Lerp(DrHollowMidPos, DrHollowEndPos, (shot04TimeTrack - shot04Time) / shot04TimeTrack);
					// The cut to the shot04 camera happens at the halfway point. With shot04Time =
					// 2 that is the last 1 s, and it is reapplied every frame after that. The
					// shelf is hidden from the same frame.
					if (shot04Time <= (shot04TimeTrack / 2f))
					{
						Shelf.SetActive(false);
						CutsceneCamera.transform.localPosition = new Vector3(shot04CameraPos.x, shot04CameraPos.y, shot04CameraPos.z);
						CutsceneCamera.transform.localRotation = new Vector3(shot04CameraRot.x, shot04CameraRot.y, shot04CameraRot.z);
					}
					// change in the time it takes to finish the entire cutscene
					shot04Time = shot04Time - Time.deltaTime;
				}
				else if (shot04ATime > 0)
				{
					// shot04A loop // change position, Door close, Shelf Open
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
					if (door1Close1)
					{
						audioSource.PlayOneShot(DoorCloseSound);
						door1Close1 = false;
					}
					Door.transform.localRotation = Vector3.Lerp(DoorEndRot, DoorStartRot, (shot04ATimeTrack - shot04ATime) / shot04ATimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot04ATime = shot04ATime - Time.deltaTime;
				}
				else if (shot04BTime > 0)
				{
					// shot04B loop // Voiceline
					if (!playedVoiceLine4)
					{
						Subtitle1.text = "You'll never unlock this chest, Aurora!";
						audioSource.PlayOneShot(voiceline4);
						playedVoiceLine4 = true;
					}

					// change in the time it takes to finish the entire cutscene
					shot04BTime = shot04BTime - Time.deltaTime;
				}
				else if (shot05Time > 0)
				{
					// shot05 loop // Dr Hollow model swap to Animated, reset camera to location 2
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowLaugh;
					Subtitle1.text = "Hahahahahahaha!";
					if (!playedVoiceLine3)
					{
						audioSource.PlayOneShot(voiceline3);
						playedVoiceLine3 = true;
					}
					// The shelf returns during the last 0.8 s of the 1.5 s camera move.
					if (shot05Time < 0.8)
					{
						Shelf.SetActive(true);
					}
					CutsceneCamera.transform.localPosition = Vector3.Lerp(shot04CameraPos, shot05CameraPos, (shot05TimeTrack - shot05Time) / shot05TimeTrack);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(shot04CameraRot, shot05CameraRot, (shot05TimeTrack - shot05Time) / shot05TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot05Time = shot05Time - Time.deltaTime;
				}
				else if (shot05ATime > 0)
				{
					// shot05A loop // Voiceline
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
					if (shot05ATime > (shot05ATimeTrack - 0.5f))
					{
						Subtitle1.text = "Lab rat!";
					}
					else
					{
						Subtitle1.text = "Take these emotion pieces and get rid of them!";
					}
					if (!playedVoiceLine5)
					{
						audioSource.PlayOneShot(voiceline5);
						playedVoiceLine5 = true;
					}


					// change in the time it takes to finish the entire cutscene
					shot05ATime = shot05ATime - Time.deltaTime;
				}
				else if (shot06Time > 0)
				{
					// shot06 loop // end service and voiceline
					if (shot06Time > (shot06TimeTrack - 0.5f))
					{
						// Hollow is hidden only in the first 0.5 s of shot06; shot09 turns him
						// back on.
						DrHollow.SetActive(false);
						Subtitle1.text = "*squeak*";
					}
					else
					{
						Subtitle1.text = " ";
					}
					if (!playedVoiceLine6)
					{
						audioSource.PlayOneShot(voiceline6);
						playedVoiceLine6 = true;
					}
					CutsceneCamera.transform.localPosition = Vector3.Lerp(shot05CameraPos, shot06CameraPos, (shot06TimeTrack - shot06Time) / shot06TimeTrack);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(shot05CameraRot, shot06CameraRot, (shot06TimeTrack - shot06Time) / shot06TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot06Time = shot06Time - Time.deltaTime;
				}
				else if (shot07Time > 0)
				{
					// shot07 loop // Move helper rat.
					HelperRat.GetComponent<Animator>().currentAnimation = RatWalk;
					// Walk animation speed is raised to 17 for moves and set back to 1 when the
					// rat idles; each shot that changes it also sets it back.
					HelperRat.GetComponent<Animator>().speed = 17;
					helperFootstep.AudioUpdate();
					HelperRat.transform.localPosition = Vector3.Lerp(HelperRatStartPos, HelperRatEndPos, (shot07TimeTrack - shot07Time) / shot07TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot07Time = shot07Time - Time.deltaTime;
				}
				else if (shot08Time > 0)
				{
					// shot08 loop // Take object 
					HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
					HelperRat.GetComponent<Animator>().speed = 1;
					if (ratTake1)
					{
						helperFootstep.PlayRatTakeSound();
						ratTake1 = false;
					}
					// Block 2 vanishes on the first frame. Block 1 goes in the window from 1.5 to
					// 0.75 s and block 3 below 0.75 s. Each ratTake flag lets its sound play only
					// once.
					CutscenePuzzleBlock2.SetActive(false);
					if (shot08Time < 1.5f && shot08Time > 0.75f)
					{
						if (ratTake2)
						{
							helperFootstep.PlayRatTakeSound();
							ratTake2 = false;
						}
						CutscenePuzzleBlock1.SetActive(false);
					}
					else if (shot08Time < 0.75f)
					{
						if (ratTake3)
						{
							helperFootstep.PlayRatTakeSound();
							ratTake3 = false;
						}
						CutscenePuzzleBlock3.SetActive(false);
					}

					// change in the time it takes to finish the entire cutscene
					shot08Time = shot08Time - Time.deltaTime;
				}
				else if (shot09Time > 0)
				{
					// shot09 loop // reset cameras, rat positions etc for LAST part
					DrHollow.SetActive(true);
					// The camera, rat and Hollow poses are reapplied every frame of shot09, and
					// then Hollow's position is replaced by the walk Lerp on the next line.
					CutsceneCamera.transform.localPosition = shot09CameraPos;
					CutsceneCamera.transform.localRotation = shot09CameraRot;
					HelperRat.transform.localPosition = shot09HelperRatPos;
					HelperRat.transform.localRotation = shot09HelperRatRot;
					DrHollow.transform.localPosition = shot09DrHollowPos;
					DrHollow.transform.localRotation = shot09DrHollowRot;
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();
					DrHollow.transform.localPosition = Vector3.Lerp(shot09DrHollowPos, shot09DrHollowMidPos, (shot09TimeTrack - shot09Time) / shot09TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot09Time = shot09Time - Time.deltaTime;
				}
				else if (shot09ATime > 0)
				{
					// shot09A loop // voice line
					if (!playedVoiceLine7)
					{
						audioSource.PlayOneShot(voiceline7);
						playedVoiceLine7 = true;
						DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
						Subtitle1.text = "Make sure nobody comes here!";
					}

					// change in the time it takes to finish the entire cutscene
					shot09ATime = shot09ATime - Time.deltaTime;
				}
				else if (shot10Time > 0)
				{
					// shot10 loop // door open

					Subtitle1.text = "";

					if (door2Open)
					{
						audioSource.PlayOneShot(DoorOpenSound);
						door2Open = false;
					}
					Door2.transform.localRotation = Vector3.Lerp(shot10Door2StartRot, shot10Door2EndRot, (shot10TimeTrack - shot10Time) / shot10TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot10Time = shot10Time - Time.deltaTime;
				}
				else if (shot11Time > 0)
				{
					// shot11 loop // Move Dr hollow
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();
					DrHollow.transform.localPosition = Vector3.Lerp(shot09DrHollowMidPos, shot11DrHollowEndPos, (shot11TimeTrack - shot11Time) / shot11TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot11Time = shot11Time - Time.deltaTime;
				}
				else if (shot12Time > 0)
				{
					// shot12 loop // door close 

					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
					if (door2Close)
					{
						audioSource.PlayOneShot(DoorCloseSound);
						door2Close = false;
					}
					Door2.transform.localRotation = Vector3.Lerp(shot10Door2EndRot, shot10Door2StartRot, (shot12TimeTrack - shot12Time) / shot12TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12Time = shot12Time - Time.deltaTime;
				}
				else if (shot12ATime > 0)
				{
					// shot12A loop // spin rat
					HelperRat.transform.localRotation = Vector3.Lerp(shot09HelperRatRot, shot12AHelperRatRot, (shot12ATimeTrack - shot12ATime) / shot12ATimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12ATime = shot12ATime - Time.deltaTime;
				}
				else if (shot12BTime > 0)
				{
					// shot12B loop // rat move
					HelperRat.GetComponent<Animator>().currentAnimation = RatWalk;
					HelperRat.GetComponent<Animator>().speed = 17;
					helperFootstep.AudioUpdate();
					HelperRat.transform.localPosition = Vector3.Lerp(shot09HelperRatPos, shot12BHelperRatPos, (shot12BTimeTrack - shot12BTime) / shot12BTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12BTime = shot12BTime - Time.deltaTime;
				}
				else if (shot12CTime > 0)
				{
					// shot12C loop // rat spin back
					HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
					HelperRat.GetComponent<Animator>().speed = 1;
					HelperRat.transform.localRotation = Vector3.Lerp(shot12AHelperRatRot, shot12CHelperRatRot, (shot12CTimeTrack - shot12CTime) / shot12CTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12CTime = shot12CTime - Time.deltaTime;
				}
				else if (shot12DTime > 0)
				{
					// shot12D loop // open door
					HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
					HelperRat.GetComponent<Animator>().speed = 1;
					if (door1Open2)
					{
						audioSource.PlayOneShot(DoorOpenSound);
						door1Open2 = false;
					}
					Door.transform.localRotation = Vector3.Lerp(DoorStartRot, DoorEndRot, (shot12DTimeTrack - shot12DTime) / shot12DTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12DTime = shot12DTime - Time.deltaTime;
				}
				else if (shot12ETime > 0)
				{
					// shot12E loop // rat move
					HelperRat.GetComponent<Animator>().currentAnimation = RatWalk;
					HelperRat.GetComponent<Animator>().speed = 17;
					helperFootstep.AudioUpdate();
					HelperRat.transform.localPosition = Vector3.Lerp(shot12BHelperRatPos, shot12EHelperRatPos, (shot12ETimeTrack - shot12ETime) / shot12ETimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot12ETime = shot12ETime - Time.deltaTime;
				}
				else if (shot13Time > 0)
				{
					// shot13 loop // Rat move into puzzle plinth, puzzle blocks fall after
					if (!shot13Played)
					{
						// shot13 Setup
						HelperRat.transform.localPosition = shot13HelperRatPos;
						HelperRat.transform.localRotation = shot13HelperRatRot;
						CutsceneCamera.transform.localPosition = shot13CutsceneCameraPos;
						CutsceneCamera.transform.localRotation = shot13CutsceneCameraRot;
						shot13Played = true;

						// Jump count setup
						jumpCount = 0;
						// Six toggle periods fill the shot: three up and three down. With
						// shot13Time = 2, each half-jump lasts about 0.33 s.
						jumpToggleTime = shot13TimeTrack / 6f;
						jumpToggleTimeTrack = jumpToggleTime;
						isJumpingUp = true;

						// plinth rotate
						CutscenePuzzleBlock1.transform.localRotation = CutscenePuzzleRot;
						CutscenePuzzleBlock2.transform.localRotation = CutscenePuzzleRot;
						CutscenePuzzleBlock3.transform.localRotation = CutscenePuzzleRot;

						HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
						HelperRat.GetComponent<Animator>().speed = 0f;
					}

					// jump up and down
					if (jumpCount < 3)
					{
						// Clamp01 keeps t in range when a long frame pushes the toggle timer below
						// zero.
						float lerpT = Mathf.Clamp01((jumpToggleTimeTrack - jumpToggleTime) / jumpToggleTimeTrack);

						if (isJumpingUp)
						{
							if (jumpStart)
							{
								helperFootstep.PlayJumpSound();
								jumpStart = false;
							}
							// Jump up
							HelperRat.transform.localPosition = Vector3.Lerp(shot13HelperRatPos, shot13HelperRatJump, lerpT);
						}
						else
						{
							// Jump down
							HelperRat.transform.localPosition = Vector3.Lerp(shot13HelperRatJump, shot13HelperRatPos, lerpT);
							// Re-arming jumpStart on the way down lets the jump sound play once at
							// the start of each of the three hops. The same flag is shared with
							// shots 15B and 16B.
							jumpStart = true;
						}

						// Toggle between up and down once the toggle timer runs out
						jumpToggleTime -= Time.deltaTime;

						if (jumpToggleTime <= 0f)
						{
							if (!isJumpingUp)
							{
								jumpCount++;
								if (jumpCount >= 3)
								{
									HelperRat.transform.localPosition = shot13HelperRatPos;
									// The early return skips the shot timer decrement for this
									// frame only, so the shot still ends on a later frame. Once
									// the count reaches 3, the rest of the shot just counts down
									// with the rat held still.
									return;
								}
							}

							isJumpingUp = !isJumpingUp;
							jumpToggleTime = jumpToggleTimeTrack;
						}
					}

					// change in the time it takes to finish the entire cutscene
					shot13Time = shot13Time - Time.deltaTime;
				}
				else if (shot14Time > 0)
				{
					// shot14 loop // puzzle block falling
					if (!shot14Played)
					{
						CutscenePuzzleBlock1.SetActive(true);
						CutscenePuzzleBlock1.transform.localPosition = shot14PuzzlePos;
						helperFootstep.PlayFlyingPuzzle();
						isPuzzleInAir = false;
						puzzleHangTimer = puzzleHangTime;
						shot14Played = true;
					}
					CutscenePuzzleBlock1.transform.localPosition = Vector3.Lerp(shot14PuzzlePos, shot14PuzzlePosEnd, (shot14TimeTrack - shot14Time) / shot14TimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot14Time = shot14Time - Time.deltaTime;

					// Check if puzzle is back on the ground
					if (shot14Time <= 0)
					{
						// isPuzzleInAir is only written and never read, here or anywhere else in
						// the class.
						isPuzzleInAir = true;
					}
				}
				else if (shot14ATime > 0)
				{
					// shot14A position
					Vector3 shot14PuzzlePosEnd1 = new Vector3(shot14PuzzlePos.x, shot14PuzzlePos.y - 2f, shot14PuzzlePos.z);

					if (shot14AHanging)
					{
						shot14AHangTimer += Time.deltaTime;

						// The block is held at its peak for shot14AHangTime (0.5 s) before the
						// timer for shot14A starts counting down.
						if (shot14AHangTimer >= shot14AHangTime)
						{
							shot14AHanging = false;
						}

						CutscenePuzzleBlock1.transform.localPosition = shot14PuzzlePosEnd;
					}
					else
					{
						// shot14A loop // Drop puzzle block to the floor
						CutscenePuzzleBlock1.transform.localPosition = Vector3.Lerp(shot14PuzzlePosEnd, shot14PuzzlePosEnd1, (shot14ATimeTrack - shot14ATime) / shot14ATimeTrack);
						if (!playedPuzzleSqueak1)
						{
							audioSource.PlayOneShot(PuzzleSqueak1);
							playedPuzzleSqueak1 = true;
						}

						// change in the time it takes to finish the entire cutscene
						shot14ATime = shot14ATime - Time.deltaTime;
						// The block is hidden once under 0.05 s remain, so it is not left visible
						// near the floor.
						if (shot14ATime < 0.05f)
							CutscenePuzzleBlock1.SetActive(false);
					}
				}
				else if (shot15Time > 0)
				{
					// shot15 loop // cam move, rat reset pos
					StartFade();
					CutsceneCamera.transform.localPosition = Vector3.Lerp(shot13CutsceneCameraPos, shot15CameraPos, (shot15TimeTrack - shot15Time) / shot15TimeTrack);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(shot13CutsceneCameraRot, shot15CameraRot, (shot15TimeTrack - shot15Time) / shot15TimeTrack);
					HelperRat.transform.localPosition = shot15RatStart;
					HelperRat.transform.localRotation = shot15RatRot;

					// change in the time it takes to finish the entire cutscene
					shot15Time = shot15Time - Time.deltaTime;
				}
				else if (shot15ATime > 0)
				{
					// shot15A loop // Rat move forward
					HelperRat.GetComponent<Animator>().currentAnimation = RatWalk;
					HelperRat.GetComponent<Animator>().speed = 17;
					helperFootstep.AudioUpdate();
					HelperRat.transform.localPosition = Vector3.Lerp(shot15RatStart, shot15RatEnd, (shot15ATimeTrack - shot15ATime) / shot15ATimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot15ATime = shot15ATime - Time.deltaTime;
				}
				else if (shot15BTime > 0)
				{
					// shot15B loop // rat jump
					HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
					HelperRat.GetComponent<Animator>().speed = 1;
					if (!shot15BPlayed)
					{
						shot15BPlayed = true;
						shot15BJumpCount = 0;
						shot15BJumpToggleTime = shot15BTimeTrack / 6f;
						shot15BJumpToggleTimeTrack = shot15BJumpToggleTime;
						isShot15BJumpingUp = true;
						HelperRat.transform.localPosition = shot15RatEnd;
					}

					// jump up and down
					if (shot15BJumpCount < 3)
					{
						float lerpT = Mathf.Clamp01((shot15BJumpToggleTimeTrack - shot15BJumpToggleTime) / shot15BJumpToggleTimeTrack);

						if (isShot15BJumpingUp)
						{
							if (jumpStart)
							{
								helperFootstep.PlayJumpSound();
								jumpStart = false;
							}
							// Jump up
							HelperRat.transform.localPosition = Vector3.Lerp(shot15RatEnd, shot15RatJump, lerpT);
						}
						else
						{
							// Jump down
							HelperRat.transform.localPosition = Vector3.Lerp(shot15RatJump, shot15RatEnd, lerpT);
							jumpStart = true;
						}

						// Toggle between up and down once the toggle timer runs out
						shot15BJumpToggleTime -= Time.deltaTime;

						if (shot15BJumpToggleTime <= 0f)
						{
							if (!isShot15BJumpingUp)
							{
								shot15BJumpCount++;
								if (shot15BJumpCount >= 3)
								{
									HelperRat.transform.localPosition = shot15RatEnd;
									return;
								}
							}

							isShot15BJumpingUp = !isShot15BJumpingUp;
							shot15BJumpToggleTime = shot15BJumpToggleTimeTrack;
						}
					}

					// change in the time it takes to finish the entire cutscene
					shot15BTime = shot15BTime - Time.deltaTime;
				}
				else if (shot15CTime > 0)
				{
					// shot15C loop // puzzle block 2 move to position and fall

					HelperRat.transform.localPosition = shot15RatEnd;

					if (!shot15CPlayed)
					{
						CutscenePuzzleBlock2.SetActive(true);
						CutscenePuzzleBlock2.transform.localPosition = shot15PuzzlePos;
						helperFootstep.PlayFlyingPuzzle();
						shot15IsPuzzleInAir = false;
						shot15PuzzleHangTimer = shot15PuzzleHangTime;
						shot15CPlayed = true;
					}
					CutscenePuzzleBlock2.transform.localPosition = Vector3.Lerp(shot15PuzzlePos, shot15PuzzleEnd, (shot15CTimeTrack - shot15CTime) / shot15CTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot15CTime = shot15CTime - Time.deltaTime;

					// Check if puzzle is back on the ground
					if (shot15CTime <= 0)
					{
						shot15IsPuzzleInAir = true;
					}
				}
				else if (shot15DTime > 0)
				{
					// shot15D loop // puzzle fall
					Vector3 positionAfterFall = new Vector3(shot15PuzzlePos.x, shot15PuzzlePos.y - 2f, shot15PuzzlePos.z);

					// shot15PuzzleHangTimer is set to 0.5 when shot15C begins and counts down
					// here; the fall and shot15DTime only advance after it reaches zero.
					if (shot15PuzzleHangTimer > 0f)
					{
						shot15PuzzleHangTimer -= Time.deltaTime;
						CutscenePuzzleBlock2.transform.localPosition = shot15PuzzleEnd;
					}
					else
					{
						// The end point is 2 below shot15PuzzlePos, so the block falls from 21.24
						// to 13.24, 8 units in 0.25 s.
						CutscenePuzzleBlock2.transform.localPosition = Vector3.Lerp(shot15PuzzleEnd, positionAfterFall, (shot15DTimeTrack - shot15DTime) / shot15DTimeTrack);
						shot15DTime = shot15DTime - Time.deltaTime;

						if (!playedPuzzleSqueak2)
						{
							audioSource.PlayOneShot(PuzzleSqueak2);
							playedPuzzleSqueak2 = true;
						}

						if (shot15DTime < 0.05f)
							CutscenePuzzleBlock2.SetActive(false);
					}
				}
				else if (shot16Time > 0)
				{
					// shot16 loop // cam move, rat reset pos
					StartFade();

					CutsceneCamera.transform.localPosition = Vector3.Lerp(shot15CameraPos, shot16CameraPos, (shot16TimeTrack - shot16Time) / shot16TimeTrack);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(shot15CameraRot, shot16CameraRot, (shot16TimeTrack - shot16Time) / shot16TimeTrack);
					HelperRat.transform.localPosition = shot16RatStart;
					HelperRat.transform.localRotation = shot16RatRot;

					// change in the time it takes to finish the entire cutscene

					shot16Time = shot16Time - Time.deltaTime;
				}
				else if (shot16ATime > 0)
				{
					// shot16A loop // Rat move forward

					HelperRat.GetComponent<Animator>().currentAnimation = RatWalk;
					HelperRat.GetComponent<Animator>().speed = 17;
					helperFootstep.AudioUpdate();
					HelperRat.transform.localPosition = Vector3.Lerp(shot16RatStart, shot16RatEnd, (shot16ATimeTrack - shot16ATime) / shot16ATimeTrack);

					// change in the time it takes to finish the entire cutscene

					shot16ATime = shot16ATime - Time.deltaTime;
				}
				else if (shot16BTime > 0)
				{
					// shot16B loop // rat jump
					HelperRat.GetComponent<Animator>().currentAnimation = RatIdle;
					HelperRat.GetComponent<Animator>().speed = 1;
					if (!shot16BPlayed)
					{
						shot16BPlayed = true;
						shot16BJumpCount = 0;
						shot16BJumpToggleTime = shot16BTimeTrack / 6f;
						shot16BJumpToggleTimeTrack = shot16BJumpToggleTime;
						isShot16BJumpingUp = true;
						HelperRat.transform.localPosition = shot16RatEnd;
					}

					// jump up and down
					if (shot16BJumpCount < 3)
					{
						float lerpT = Mathf.Clamp01((shot16BJumpToggleTimeTrack - shot16BJumpToggleTime) / shot16BJumpToggleTimeTrack);

						if (isShot16BJumpingUp)
						{
							if (jumpStart)
							{
								helperFootstep.PlayJumpSound();
								jumpStart = false;
							}
							// Jump up
							HelperRat.transform.localPosition = Vector3.Lerp(shot16RatEnd, shot16RatJump, lerpT);
						}
						else
						{
							// Jump down
							HelperRat.transform.localPosition = Vector3.Lerp(shot16RatJump, shot16RatEnd, lerpT);
							jumpStart = true;
						}

						// Toggle between up and down once the toggle timer runs out
						shot16BJumpToggleTime -= Time.deltaTime;

						if (shot16BJumpToggleTime <= 0f)
						{
							if (!isShot16BJumpingUp)
							{
								shot16BJumpCount++;
								if (shot16BJumpCount >= 3)
								{
									HelperRat.transform.localPosition = shot16RatEnd;
									return;
								}
							}

							isShot16BJumpingUp = !isShot16BJumpingUp;
							shot16BJumpToggleTime = shot16BJumpToggleTimeTrack;
						}
					}

					// change in the time it takes to finish the entire cutscene
					shot16BTime = shot16BTime - Time.deltaTime;
				}
				else if (shot16CTime > 0)
				{
					// shot16C loop // puzzle block 3 move to position and fall

					if (!shot16CPlayed)
					{
						CutscenePuzzleBlock3.SetActive(true);
						CutscenePuzzleBlock3.transform.localPosition = shot16PuzzlePos;
						helperFootstep.PlayFlyingPuzzle();
						shot16IsPuzzleInAir = false;
						shot16PuzzleHangTimer = shot16PuzzleHangTime;
						shot16CPlayed = true;
					}
					CutscenePuzzleBlock3.transform.localPosition = Vector3.Lerp(shot16PuzzlePos, shot16PuzzleEnd, (shot16CTimeTrack - shot16CTime) / shot16CTimeTrack);

					// change in the time it takes to finish the entire cutscene
					shot16CTime = shot16CTime - Time.deltaTime;

					// Check if puzzle is back on the ground
					if (shot16CTime <= 0)
					{
						shot16IsPuzzleInAir = true;
					}
				}
				else if (shot16DTime > 0)
				{
					// shot16D loop // puzzle fall
					Vector3 positionAfterFall = new Vector3(shot16PuzzlePos.x, shot16PuzzlePos.y - 2f, shot16PuzzlePos.z);

					if (shot16PuzzleHangTimer > 0f)
					{
						shot16PuzzleHangTimer -= Time.deltaTime;
						CutscenePuzzleBlock3.transform.localPosition = shot16PuzzleEnd;
					}
					else
					{
						// The fall goes from 12.58 to 2.58, 10 units in 0.25 s.
						CutscenePuzzleBlock3.transform.localPosition = Vector3.Lerp(shot16PuzzleEnd, positionAfterFall, (shot16DTimeTrack - shot16DTime) / shot16DTimeTrack);
						shot16DTime = shot16DTime - Time.deltaTime;

						if (!playedPuzzleSqueak3)
						{
							audioSource.PlayOneShot(PuzzleSqueak3);
							playedPuzzleSqueak3 = true;
						}
						if (shot16DTime < 0.05f)
							CutscenePuzzleBlock3.SetActive(false);
					}
				}
				else
				{
					// Reached only when every shot timer has run down; setting skipFunct here
					// sends a finished cutscene through the same fade-and-restore path as a skip,
					// so the level is restored exactly once either way.
					skipFunct = true;
				}
			}
			else
			{
				// skipFadeStarted makes this block run on the first frame after a skip or the
				// natural end only; later frames just let Fade() carry the fade through.
				if (!skipFadeStarted)
				{
					// The level is switched back on in Fade() once the screen is fully black, not
					// here, so the player never sees the puzzle items pop in. A fade from shots 15
					// and 16 that is past its fade-in would never get there, so it starts anew.
					if (!isFadeIn)
						isFading = false;
					StartFade();

					SkipText.SetActive(false);
					TopBoarder.SetActive(false);
					ButtomBoarder.SetActive(false);

					// Stopping the source cuts any voice line or squeak still playing; the level
					// voice line is started later in Fade() after the black fade is complete.
					audioSource.Stop();

					skipFadeStarted = true;

					yellowParticle.SetActive(true);
					redParticle.SetActive(true);
					blueParticle.SetActive(true);
				}
			}
		}

		// Function to handle the slower fade
		private void Fade()
		{
			// Main fade loop
			if (isFading)
			{
				// Fade in
				if (isFadeIn)
				{
					fadeTimer += Time.deltaTime;
					// fadeTime must be above zero; at zero the division yields infinity or NaN,
					// and a NaN never satisfies the >= 1 check below, so the fade would not
					// finish.
					float fadeValue = fadeTimer / fadeTime;
					CutSceneFade.color = new Color(0f, 0f, 0f, Mathf.Clamp01(fadeValue));

					// If the fadein is complete
					if (fadeValue >= 1f)
					{
						isFadeIn = false;
						fadeTimer = 0f;

						// Initialise the hang timer
						hangTimer = hangTime;

						// Skip stuff 
						if (skipFunct)
						{
							// need Initialisation of skipfunck 
							if (!skipFunctInitialised)
							{
								audioSource.Stop();

								// HUD
								HUD.SetActive(true);                           // HUD = ON

								// Start Level 1 puzzle
								OffRat.SetActive(true);                        // Off Rat 1 = ON
								OffRat2.SetActive(true);                       // Off Rat 2 = ON
								PuzzleBlock1.SetActive(true);                 // Off Puzzle Block 1 = ON
								PuzzleBlock2.SetActive(true);                 // Off Puzzle Block 2 = ON
								PuzzleBlock3.SetActive(true);                  // Off Puzzle Block 3 = ON
								Box1.SetActive(true);

								GlobalSettings.IsPlayerMovementDisable = false;  // Enable player movement
								GlobalSettings.canPause = true;

								OffDoor2.SetActive(true);
								Shelf.SetActive(true);
								// Door2 is the cutscene copy of the second door; OffDoor2 turned
								// on above is the one the level uses, so only one of the pair is
								// visible.
								Door2.SetActive(false);

								// Camera Reset
								SceneManager.SetMainCamera(PlayerCamera);

								// Set end positions of the cutscene items incase they are not completed
								Door.transform.localRotation = DoorEndRot;



								HelperRat.SetActive(false);



								// A player camera with no listener is given one here, so a
								// listener is set before the level voice line plays.
								if (!PlayerCamera.HasComponent<AudioListener>())
								{
									PlayerCamera.AddComponent<AudioListener>();
								}

								PlayerCamera.GetComponent<AudioListener>().SetListener();

								// Played after audioSource.Stop() above, so it is the only clip
								// sounding when the player regains control.
								audioSource.PlayOneShot(lvl1voiceline);

								CutscenePuzzleBlock1.SetActive(false);
								CutscenePuzzleBlock2.SetActive(false);
								CutscenePuzzleBlock3.SetActive(false);
								DrHollow.SetActive(false);
								DoorRat.SetActive(false);
								

								skipFunctInitialised = true;
							}
						}



					}

				}
				else
				{
					// Hanging
					if (hangTimer > 0)
					{
						hangTimer -= Time.deltaTime;
					}
					// Fading out
					else
					{
						fadeTimer += Time.deltaTime;
						float fadeValue = fadeTimer / fadeTime;
						// 1 - fadeValue runs the alpha from 1 back to 0. For example, 0.25 s into
						// a 0.5 s fade-out gives an alpha of 0.5.
						CutSceneFade.color = new Color(0f, 0f, 0f, Mathf.Clamp01(1f - fadeValue));

						// Fade-out complete
						if (fadeValue >= 1f)
						{
							isFading = false;
							fadeTimer = 0f;
							isFadeIn = false;

							// This object switches itself off only after a fade-out that follows a
							// skip or the end, which stops Update and Fade for good. Fades started
							// by shots 15 and 16 keep it running.
							if (skipFunct)
							{
								this.gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing while a fade is already running, so calling it every frame, as shots 15 and
		/// 16 do, starts one fade and does not restart it.
		/// </summary>
		public void StartFade()
		{
			// Main fade loop
			if (!isFading)
			{
				isFading = true;
				isFadeIn = true;
				fadeTimer = 0f;
				hangTimer = 0f;
			}
		}
	}
}
