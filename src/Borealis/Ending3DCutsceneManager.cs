/*
 * Plays the ending cutscene as a chain of timed stages run from Update. Each frame runs the first
 * stage whose public countdown is still above zero. Start copies each duration into a matching
 * Fixed field. CalculateLerpAmt then counts the public field down and turns the pair into a 0-to-1
 * progress value that drives fades, camera moves and transform lerps. The stages darken the
 * screen, swap to the cutscene camera, reveal it, and run five shots, a click-driven phone
 * minigame, the beam and Hollow being pulled back, with each voice clip guarded by a one-shot
 * flag. Escape, or running out of stages, sets skip, which finishes a white fade and hands over to
 * the 2D cutscene object.
 */
namespace Borealis
{
    public class Ending3DCutsceneManager : MonoBehaviour
	{
		//BGM related
		public BGMManagerWithTransitions bgmManager;
		public AudioClip bgm;
		
		//Subtitles and HUD
		public Text subtitle;
		public GameObject HUD;
		
		//Player Stuff GAME Objects
		public GameObject Player;
		public GameObject CutsceneCamera;
		public GameObject Sandy;
		public GameObject Hollow;
		public GameObject Cutscene2DMgr;
		public GameObject phone;
		public GameObject HollowModel;
		public GameObject Mash01;
		public GameObject Mash02;

		public AudioClip HollowClip01;
		/// <summary>
		/// Added to the cutscene camera in Start; every clip in the sequence is played through this
		/// one source.
		/// </summary>
		AudioSource aSource;
		public AudioClip SandyClip01;
		public AudioClip SandyClip02;
		public AudioClip HollowClip02;
		public AudioClip HollowClip03;
		public AudioClip SandyClip03;
		public SpriteRenderer FadeToBlack;
		bool playedTwinkle = false;
		public AudioClip BeamSound;
		public AudioClip controllerClick;
		public AudioClip BeamChargeSound;
		public AudioClip tvStatic;
		public AudioClip tvStaticEnd;
		public AudioClip PortalSound;
		public PlayerFootsteps footsteps;
		public AudioClip twinkleSound;
		public SpriteRenderer crystalGlow;
		/// <summary>
		/// Phone minigame charge from 0 to 1. Each left click adds 0.1, it drains by 0.1 per
		/// second, and it sets crystalGlow's alpha.
		/// </summary>
		float currProgress = 0.0f;
		/// <summary>
		/// Once set, Update runs only the closing fade.
		/// </summary>
		bool skip = false;
		bool skipInit = false;
		bool BeamPlayed = false;
		bool VoicePlayed = false;
		bool hollow03Played = false;
		bool sandy01Played = false;
		bool hollow01Played = false;
		bool sandy02Played = false;
		bool hollow02Played = false;
		bool staticEndPlayed = false;
		public SpriteRenderer crystalGlow2;

		//Sandy related
		public Vector3 SandyInitialPosition;
		public Vector3 SandyInitialRotation;
		
		//Camera related
		Vector3 CameraInitialPosition;
		Vector3 CameraInitialRotation;
		
		//Animations
		public Animation SandyIdle;
		public Animation SandyWalking;
		public Animation HollowPain;
		public Animation HollowFear;
		
		public GameObject phoneRotator;
		// complex beam
		public GameObject Beam;
		public Vector3 BeamFinalPos;
		public Vector3 BeamFinalScale;
		private Vector3 BeamOriginalPos;
		private Vector3 BeamOriginalScale;
		
		//Cinematic Related
		//Shot00
		public float fadeInTime = 0.5f;
		/// <summary>
		/// Each Fixed field keeps the full duration taken in Start, while its public twin is
		/// counted down to zero by CalculateLerpAmt.
		/// </summary>
		private float fadeInTimeFixed;
		
		public float fadeOutTime = 0.5f;
		private float fadeOutTimeFixed;
		
		//Shot01
		//Sandy walking to Hollow
		public float Shot01Time = 3.0f;
		private float Shot01TimeFixed;
		public Vector3 SandyEndPosition;

		//Shot02
		//Hollow to look surprised
		public float Shot02Time = 3.0f;
		private float Shot02TimeFixed;
		public Vector3 Shot02CameraPosition;
		public Vector3 Shot02CameraRotation;

		//Shot03
		//Zooms in on Hollow head
		public float Shot03Time = 3.0f;
		private float Shot03TimeFixed;
		public Vector3 Shot03CameraPosition;
		public Vector3 Shot03CameraRotation;

		//Shot04
		//Zooms out on Sandy full body \\
		public float Shot04Time = 3.0f;
		private float Shot04TimeFixed;

		//Shot05
		//Zooms into Sandy head
		public float Shot05Time = 3.0f;
		private float Shot05TimeFixed;
		public Vector3 Shot05CameraPosition;
		public Vector3 Shot05CameraRotation;

		//Shot06 -> Phone minigame part
		private bool shot06Accomplished = false;
		public float Shot06BTime = 0.5f;
		private float Shot06BTimeFixed;
		public float Shot06CTime = 1.0f;
		private float Shot06CTimeFixed;
		public float Shot06DTime = 2.0f;
		private float Shot06DTimeFixed;
		public float Shot06ETime = 0.5f;
		private float Shot06ETimeFixed;

		//Shot07
		//Hollow struggles to go back
		public float Shot07Time = 3.0f;
		private float Shot07TimeFixed;
		private Vector3 HollowInitialScale;
		private Vector3 HollowInitialPos;
		private Vector3 HollowInitialRot;
		public Vector3 HollowFinalScale;
		public Vector3 HollowFinalPos;
		public Vector3 HollowFinalRot;
		private bool tvEndBool = false;
		/// <summary>
		/// Progress of the closing white fade, shared by Shot07 and the skip branch. Alpha is
		/// (value - 0.8) / 0.2, so nothing shows at or below 0.8.
		/// </summary>
		float remainingLerpAmt = 0.8f; // has to be 80% otherwise it will look awful
		int staticID = 0;
		
		/// <summary>
		/// Returns progress measured before this frame's tick, then subtracts deltaTime; e.g.
		/// FixedTime 3 and CurrentTime 0.6 give 0.8. The first call yields 0, and the last call,
		/// made while CurrentTime is still positive, yields less than 1, so stages that need an
		/// exact end state set it themselves.
		/// </summary>
		float CalculateLerpAmt(float FixedTime, ref float CurrentTime) {
			float LerpAmt = (FixedTime - CurrentTime) / FixedTime;
			CurrentTime = CurrentTime - Time.deltaTime;
			return LerpAmt;
		}
		
		/// <summary>
		/// Records the transforms that later lerps start from, locks player movement and pausing,
		/// and snapshots the stage durations.
		/// </summary>
		public override void Start()
		{

			Sandy.transform.localPosition = SandyInitialPosition;
			Sandy.transform.localRotation = SandyInitialRotation;
			Sandy.GetComponent<Animator>().currentAnimation = SandyWalking;
			
			aSource = CutsceneCamera.AddComponent<AudioSource>();

			CameraInitialPosition = CutsceneCamera.transform.localPosition;
			CameraInitialRotation = CutsceneCamera.transform.localRotation;
			
			HollowInitialPos = Hollow.transform.localPosition;
			HollowInitialRot = Hollow.transform.localRotation;
			
			BeamOriginalPos = Beam.transform.localPosition;
			BeamOriginalScale = Beam.transform.localScale;
			
			HollowInitialScale = Hollow.transform.localScale;
			
			GlobalSettings.IsPlayerMovementDisable = true;
			GlobalSettings.canPause = false;
			
			
			// These copies must be taken before the first Update, because the public fields are
			// consumed as countdowns.
			Shot01TimeFixed = Shot01Time;
			Shot02TimeFixed = Shot02Time;
			Shot03TimeFixed = Shot03Time;
			Shot04TimeFixed = Shot04Time;
			Shot05TimeFixed = Shot05Time;
			Shot07TimeFixed = Shot07Time;
			
			Shot06BTimeFixed = Shot06BTime;
			Shot06CTimeFixed = Shot06CTime;
			Shot06DTimeFixed = Shot06DTime;
			Shot06ETimeFixed = Shot06ETime;
			
			fadeOutTimeFixed = fadeOutTime;
			fadeInTimeFixed = fadeInTime;
			
		}
		
		/// <summary>
		/// The if/else chain falls through to the first stage with time left, so stages play in the
		/// order written here, not in the order of their names.
		/// </summary>
		public override void Update()
		{

			// Escape jumps to the closing fade from any stage.
			if(Input.GetKeyDown(KeyCode.Escape) && !skip)
			{
				skip = true;
			}

			if(!skip)
			{
				if(fadeInTime > 0.0f)
				{
					// Alpha rises from 0 toward 1, darkening the screen.
					float LerpAmt = CalculateLerpAmt(fadeInTimeFixed,ref fadeInTime);
					FadeToBlack.color = new Color(0,0,0,LerpAmt);

					// Once fully dark, the view switches to the cutscene camera and its listener,
					// the HUD and player are hidden and Sandy appears, all behind the black
					// sprite.
					if(fadeInTime <= 0.0f) {
						FadeToBlack.color = new Color(0,0,0,1.0f);
						CutsceneCamera.GetComponent<AudioListener>().SetListener();
						SceneManager.SetMainCamera(CutsceneCamera);
						HUD.activeSelf = false;
						Player.activeSelf = false;
						Sandy.activeSelf = true;
						bgmManager.PlayBGM(bgm);
					}
				}
				else if(fadeOutTime > 0.0f)
				{
					float LerpAmt = CalculateLerpAmt(fadeOutTimeFixed,ref fadeOutTime);
					// Alpha runs from 1 back toward 0 to reveal the cutscene view, and the last
					// frame forces exactly 0.
					FadeToBlack.color = new Color(0,0,0,(1.0f-(LerpAmt)));

					if(fadeOutTime <= 0.0f) {
						FadeToBlack.color = new Color(0,0,0,0.0f);
					}
				}
				else if(Shot01Time > 0.0f)
				{
					// Sandy walks from her initial to her end position. With Shot01Time 3, for
					// example, her line starts about 0.6 s in and Hollow switches to the fear
					// animation at 0.75 s.
					float LerpAmt = CalculateLerpAmt(Shot01TimeFixed,ref Shot01Time);
					if(LerpAmt > 0.2f) {
						// This fires on every frame once past 20%; the flag keeps the clip to one
						// play while the subtitle is set again and again.
						if(!sandy01Played) {
							aSource.PlayOneShot(SandyClip01);
							sandy01Played = true;
						}
						subtitle.text = "Time for you to head home, Dr Hollow!";
					}
					if(LerpAmt > 0.25f) {
						HollowModel.GetComponent<Animator>().currentAnimation = HollowFear;
					}
					footsteps.AudioUpdate();
					Sandy.transform.localPosition = Vector3.Lerp(SandyInitialPosition,SandyEndPosition,LerpAmt);
				} else if(Shot02Time > 0.0f) {
					// Like Shot01, this runs on every frame of the shot, and the clip plays once.
					if(!hollow01Played) {
						aSource.PlayOneShot(HollowClip01);
						hollow01Played = true;
					}
					subtitle.text = "What!? No! How did you get here!? The...the bombs were supposed to...Argh! ";
					Sandy.GetComponent<Animator>().currentAnimation = SandyIdle;
					
					float LerpAmt = CalculateLerpAmt(Shot02TimeFixed,ref Shot02Time);
					// The camera moves from where Start found it to the Shot02 framing.
					CutsceneCamera.transform.localPosition = Vector3.Lerp(CameraInitialPosition, Shot02CameraPosition, LerpAmt);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(CameraInitialRotation, Shot02CameraRotation, LerpAmt);
				} else if(Shot03Time > 0.0f) {
					// Shot03 only waits out its time, so the camera stays where Shot02 left it.
					CalculateLerpAmt(Shot03TimeFixed,ref Shot03Time);
				} else if(Shot04Time > 0.0f){
					// Shot04 snaps the camera to the Shot03 framing each frame, and Sandy's line
					// begins at 20% of the shot.
					CutsceneCamera.transform.localPosition = Shot03CameraPosition;
					CutsceneCamera.transform.localRotation = Shot03CameraRotation;
					
					float LerpAmt = CalculateLerpAmt(Shot04TimeFixed,ref Shot04Time);
					if(LerpAmt > 0.2f) {
						if(!sandy02Played) {
							aSource.PlayOneShot(SandyClip02);
							sandy02Played = true;
						}
						subtitle.text = "You've got nowhere to run now!";
					}
				}					
				else if(Shot05Time > 0.0f)
				{
					if(!hollow02Played) {
						aSource.PlayOneShot(HollowClip02);
						hollow02Played = true;
					}
					subtitle.text = "No...no... I won't let you!";
					
					float LerpAmt = CalculateLerpAmt(Shot05TimeFixed,ref Shot05Time);
					// Past 30%, Sandy is placed 10 units lower on z than her end position while
					// the camera moves from the Shot03 framing to the Shot05 one.
					if(LerpAmt > 0.30f) {
						Sandy.transform.localPosition = new Vector3(SandyEndPosition.x,SandyEndPosition.y,SandyEndPosition.z-10.0f);
					}
					CutsceneCamera.transform.localPosition = Vector3.Lerp(Shot03CameraPosition, Shot05CameraPosition, LerpAmt);
					CutsceneCamera.transform.localRotation = Vector3.Lerp(Shot03CameraRotation, Shot05CameraRotation, LerpAmt);
					
					// On the frame this countdown drops below zero, Shot01TimeFixed is reused as a
					// 2-second timer that the phone stage counts down to clear the subtitle.
					if(Shot05Time < 0.0f) {
						Shot01TimeFixed = 2.0f;
					}
				}
				else if(shot06Accomplished == false) {
					Shot01TimeFixed -= Time.deltaTime;
					if(Shot01TimeFixed < 0.0f) {
						subtitle.text = "";
					}
					phone.activeSelf = true;
					crystalGlow.color = new Color(1,1,1,currProgress);

					if(currProgress > 0.0f) {
						// Drain is 0.1 per second, clamped at 0, so clicks must average more than
						// one per second; at two per second charge gains about 0.1 per second.
						currProgress -= Time.deltaTime / 10.0f;
						if(currProgress < 0.0f) {
							currProgress = 0.0f;
						}
					}

					if(Input.GetMouseDown(0)) { // left click
						aSource.PlayOneShot(controllerClick);
						// The charge sound joins the click only once charge is past 0.3.
						if(currProgress > 0.3f) aSource.PlayOneShot(BeamChargeSound);
						currProgress += 0.1f;
						// Each click flips the phone between +1.4 and -1.4 on z; any other z, such
						// as the starting one, goes to +1.4.
						if(phoneRotator.transform.localRotation.z == 1.4f ) 
							phoneRotator.transform.localRotation = new Vector3(0.0f, 0.0f,-1.4f);
						else 
							phoneRotator.transform.localRotation = new Vector3(0.0f, 0.0f, 1.4f);
					}
					// Full charge levels the phone and ends the minigame, letting the chain reach
					// the Shot06 stages.
					if(currProgress >= 1.0f) {
						phoneRotator.transform.localRotation = new Vector3(0.0f, 0.0f,0.0f);
						shot06Accomplished = true;
					}
				}
				else if(Shot06BTime > 0.0f) {
					// Shot06B is a short pause with the subtitle cleared.
					subtitle.text = "";
					CalculateLerpAmt(Shot06BTimeFixed,ref Shot06BTime); 
				}	
				else if(Shot06DTime > 0.0f) {
					// Shot06D is checked before Shot06C, so it runs second: Mash01 swaps to Mash02
					// and the twinkle plays once.
					CalculateLerpAmt(Shot06DTimeFixed,ref Shot06DTime); 
					Mash01.activeSelf = false;
					Mash02.activeSelf = true;
					
					if(!playedTwinkle) {
						aSource.PlayOneShot(twinkleSound);
						playedTwinkle = true;
					}
					
				}
				else if(Shot06CTime > 0.0f) {
					if(!VoicePlayed) {
						aSource.PlayOneShot(SandyClip03);
						VoicePlayed = true;
					}
					subtitle.text = "Hya!";
					float LerpAmt = CalculateLerpAmt(Shot06CTimeFixed,ref Shot06CTime); 
					// crystalGlow2 fades in with the shot's progress during Sandy's shout.
					crystalGlow2.color = new Color(1,1,1,LerpAmt);
				}
				else if(Shot06ETime > 0.0f) {
					float LerpAmt = CalculateLerpAmt(Shot06ETimeFixed,ref Shot06ETime);

					if(!BeamPlayed) {
						aSource.PlayOneShot(BeamSound);
						BeamPlayed = true;
					}
					Beam.activeSelf = true;
					// The beam travels and grows from the transforms saved in Start toward its
					// final values.
					Beam.transform.localPosition = Vector3.ExErp(BeamOriginalPos, BeamFinalPos, LerpAmt);
					Beam.transform.localScale = Vector3.Lerp(BeamOriginalScale, BeamFinalScale, LerpAmt);

				}
				else if(Shot07Time > 0.0f) {	//Hollow struggles to avoid getting back into the TV

					if(!tvEndBool) {
						aSource.PlayOneShot(PortalSound);
						tvEndBool = true;
					}
					// The beam is hidden once Hollow's pull begins.
					Beam.activeSelf = false;
					subtitle.text = "Nooooooo!";
					HollowModel.GetComponent<OutLine>().enabled = true;
					HollowModel.GetComponent<Animator>().currentAnimation = HollowPain;
					
					float LerpAmt = CalculateLerpAmt(Shot07TimeFixed,ref Shot07Time);
					// At 5%, Hollow's last line and the TV static start together.
					if(LerpAmt > 0.05f && !hollow03Played) {
						aSource.PlayOneShot(HollowClip03);
						hollow03Played = true;
						staticID = aSource.PlayOneShot(tvStatic);
					}
					// Hollow moves, turns and shrinks or grows from the values taken in Start
					// toward the final ones.
					Hollow.transform.localPosition = Vector3.Lerp(HollowInitialPos, HollowFinalPos, LerpAmt);
					Hollow.transform.localRotation = Vector3.Lerp(HollowInitialRot, HollowFinalRot, LerpAmt);
					Hollow.transform.localScale = Vector3.Lerp(HollowInitialScale, HollowFinalScale, LerpAmt);
					
					if(LerpAmt > 0.80f) {
						// The scream and static stop once, at 80%, and tvStaticEnd plays once.
						if(!staticEndPlayed) {
							aSource.Stop();
							aSource.PlayOneShot(tvStaticEnd);
							staticEndPlayed = true;
						}
						// From 80% the white fade alpha is (LerpAmt - 0.8) / 0.2, so 0.9 gives
						// 0.5. remainingLerpAmt tracks it so a skip carries on from the same
						// point.
						remainingLerpAmt = LerpAmt;
						FadeToBlack.color = new Color(1,1,1,(LerpAmt - 0.8f)/0.2f);
					}
					
					// After the last tick the screen is forced fully white and remainingLerpAmt to
					// 1, so the skip branch finishes on its first frame.
					if(Shot07Time < 0.0f) {
						remainingLerpAmt = 1.0f;
						FadeToBlack.color = new Color(1,1,1,1.0f);
					}
				} else {
					skip = true;
				}
			}
			else 
			{
				// The closing fade advances at the Shot07 rate. From the starting 0.8 it takes a
				// fifth of Shot07's full time, e.g. 0.6 s for 3 s.
				remainingLerpAmt += Time.deltaTime/Shot07TimeFixed;
				FadeToBlack.color = new Color(1,1,1,(remainingLerpAmt - 0.8f)/0.2f);
				
				// When fully white, audio stops, the fade sprite, phone and Sandy are hidden, and
				// Cutscene2DMgr is activated to carry on.
				if(remainingLerpAmt >= 1.0f)
				{
					aSource.Stop();
					FadeToBlack.color = new Color(1,1,1,1.0f);
					subtitle.text = "";
					FadeToBlack.gameObject.activeSelf = false;
					phone.activeSelf = false;
					skipInit = true;
					Cutscene2DMgr.activeSelf = true;
					Sandy.activeSelf = false;
				}
			}
		}
		
	}
}
