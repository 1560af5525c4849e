/*
 * Plays a scripted level-two intro as a chain of timed shots driven from Update, then hands
 * control back to gameplay. Start hides the gameplay objects and locks movement and pausing. It
 * also copies every shot's duration into a matching TimeTrack field and records the starting
 * transforms that later shots interpolate from. Each frame, Update runs only the first shot whose
 * remaining time is still positive and counts that time down by Time.deltaTime, so shots 01 to 13
 * play strictly in order. Pressing Enter, or finishing shot 13, sets skipFunct, after which a
 * one-time block restores gameplay objects, camera, audio listener and input, then deactivates
 * this object.
 */
using System.Runtime.CompilerServices;

namespace Borealis
{
	public class Lvl2CutsceneManager : MonoBehaviour
	{
		/// <summary>
		/// HideRat1 to HideRat5, Player and Box1 are hidden through activeSelf in Start and shown
		/// again the same way in the ending block.
		/// </summary>
		public GameObject HideRat1;
		public GameObject HideRat2;
		public GameObject HideRat3;
		public GameObject HideRat4;
		public GameObject HideRat5;
		/// <summary>
		/// CutsceneCamera is the one every shot moves; PlayerCamera becomes the main camera and
		/// gets the audio listener only when the cutscene ends.
		/// </summary>
		public GameObject CutsceneCamera;
		public GameObject PlayerCamera;
		public GameObject CutscenePlayer;
		public GameObject DrHollow;
		public GameObject Door;
		public GameObject CutscenePurpleDoor;
		public GameObject HUD;
		public GameObject Player;
		public GameObject PurpleDoor;
		public GameObject Box1;

		public Animation DrHollowIdle;
		public Animation DrHollowWalk;
		public Animation DrHollowLaugh;
		public Animation SandyIdle;
		public Animation SandyWalk;

		/// <summary>
		/// AudioUpdate is called on these only on frames where the matching character is being
		/// moved: playerFootstep in shots 02 and 04, hollowFootstep in shots 09 and 11.
		/// </summary>
		public PlayerFootsteps playerFootstep;
		public PlayerFootsteps hollowFootstep;

		public AudioSource audioSource;
		public AudioClip voiceline1;
		public AudioClip voiceline2;
		public AudioClip voiceline3;
		public AudioClip voiceline4;
		public AudioClip lvl2voiceline;
		public AudioClip DoorOpen;
		public AudioClip DoorClose;

		public Text Subtitle1;

		/// <summary>
		/// Remaining seconds of each shot. Update counts these down while playing, so once a shot
		/// has run its field no longer holds the configured duration. A value of zero or below
		/// makes Update skip that shot entirely, which also keeps the lerp fraction from dividing
		/// by zero.
		/// </summary>
		public float shot01Time = 0.5f;
		public float shot02Time = 1;
		public float shot03Time = 0.6f;
		public float shot04Time = 2;
		public float shot05Time = 12;
		public float shot06Time = 2;
		public float shot07Time = 3;
		public float shot08Time = 0.5f;
		public float shot09Time = 0.5f;
		public float shot10Time = 0.6f;
		public float shot11Time = 1;
		public float shot12Time = 0.6f;
		public float shot13Time = 0.8f;

		/// <summary>
		/// Each flag starts true and is cleared on the first frame its door sound plays, so each
		/// door sound fires once even though its shot spans many frames.
		/// </summary>
		bool door1open = true;
		bool door1close = true;
		bool door2open = true;
		bool door2close = true;

		/// <summary>
		/// Set on the first frame of the shot that plays each voice line, so PlayOneShot and any
		/// camera cut in that branch happen only once.
		/// </summary>
		bool playedVoiceLine1 = false;
		bool playedVoiceLine2 = false;
		bool playedVoiceLine3 = false;
		bool playedVoiceLine4 = false;

		/// <summary>
		/// Full durations copied in Start; Update divides by these to get each shot's interpolation
		/// fraction, because the shotNNTime fields shrink as shots play.
		/// </summary>
		private float shot01TimeTrack;
		private float shot02TimeTrack;
		private float shot03TimeTrack;
		private float shot04TimeTrack;
		private float shot05TimeTrack;
		private float shot06TimeTrack;
		private float shot07TimeTrack;
		private float shot08TimeTrack;
		private float shot09TimeTrack;
		private float shot10TimeTrack;
		private float shot11TimeTrack;
		private float shot12TimeTrack;
		private float shot13TimeTrack;

		/// <summary>
		/// Starting transforms captured in Start, before any shot moves anything; each is built as
		/// a new vector from the component values.
		/// </summary>
		private Vector3 shot01CameraStartPos;
		private Vector3 shot01CameraStartRot;
		private Vector3 shot02PlayerStartPos;
		private Vector3 shot03DoorStartRot;
		/// <summary>
		/// shot05DrHollowPos and shot09DrHollowStartPos both hold DrHollow's Start position, so his
		/// walk in shot09 begins where the hops in shot05 land.
		/// </summary>
		private Vector3 shot05DrHollowPos;
		private Vector3 shot05DrHollowJump;
		private Vector3 shot08DrHollowStartRot;
		private Vector3 shot09DrHollowStartPos;
		private Vector3 shot10PurpleDoorStartRot;

		/// <summary>
		/// Target poses for the shots. A later shot lerps from an earlier shot's target constant
		/// rather than from the live transform, so editing one target also moves the start of the
		/// shot that follows; shot04, for example, starts from shot01CameraPos and
		/// shot02PlayerEndPos.
		/// </summary>
		public Vector3 shot01CameraPos = new Vector3(-145.0f, 11.0f, 130.45f);
		public Vector3 shot01CameraRot = new Vector3(-13, -90.0f, 0);

		public Vector3 shot02PlayerEndPos = new Vector3(-111.38f, -3, 130.5f);

		Vector3 shot03DoorEndRot = new Vector3(0, -220.0f, 0);

		public Vector3 shot04PlayerEndPos = new Vector3(-52.18f, -3, 130.5f);
		public Vector3 shot04CameraPos = new Vector3(-113,13, 130.0f);
		public Vector3 shot04CameraRot = new Vector3(-10, -90.0f, 0);

		public Vector3 shot05PlayerRot = new Vector3(0, 60.0f, 0);
		public Vector3 shot05CameraPos = new Vector3(-49.51f, 0, 156.0f);
		public Vector3 shot05CameraRot = new Vector3(15, -60.0f, 0);
		private float shot05ElapsedTime = 0;

		public Vector3 shot06CameraPos = new Vector3(-68, 10.4f, 130.0f);
		public Vector3 shot06CameraRot = new Vector3(0, -90.0f, 0);

		public Vector3 shot07CameraPos = new Vector3(-42.3f, 13.1f, 102.2f);
		public Vector3 shot07CameraRot = new Vector3(-8.0f, -158.2f, 0);

		public Vector3 shot08DrHollowEndRot = new Vector3(0, 360.0f, 0);

		/// <summary>
		/// DrHollow walks from his Start position to this point in shot09, stands while the purple
		/// door opens in shot10, then walks on to shot11DrHollowEndPos in shot11. Both points share
		/// x and y, so the second leg runs along z only.
		/// </summary>
		public Vector3 shot09DrHollowMidPos = new Vector3(-14.78f, -3.47f, 154.59f);

		/// <summary>
		/// The purple door swings from its Start rotation to this value in shot10 and back again in
		/// shot12.
		/// </summary>
		public Vector3 shot10PurpleDoorEndRot = new Vector3(0, 40.0f, 0);

		public Vector3 shot11DrHollowEndPos = new Vector3(-14.78f, -3.47f, 184.71f);

		/// <summary>
		/// Puts the scene into cutscene state and snapshots durations and transforms. It has to run
		/// before the first Update, because every lerp reads the TimeTrack fields and start vectors
		/// set here.
		/// </summary>
		public override void Start()
		{
			HideRat1.activeSelf = false;
			HideRat2.activeSelf = false;
			HideRat3.activeSelf = false;
			HideRat4.activeSelf = false;
			HideRat5.activeSelf = false;
			Player.activeSelf = false;
			Box1.activeSelf = false;

			DrHollow.SetActive(true);
			CutscenePurpleDoor.SetActive(true);
			HUD.SetActive(false);
			PurpleDoor.SetActive(false);
			// Blocks player input and the pause menu until the ending block sets both back.
			GlobalSettings.IsPlayerMovementDisable = true;
			GlobalSettings.canPause = false;
			Subtitle1.text = "";

			CutscenePlayer.GetComponent<Animator>().currentAnimation = SandyIdle;

			shot01TimeTrack = shot01Time;
			shot02TimeTrack = shot02Time;
			shot03TimeTrack = shot03Time;
			shot04TimeTrack = shot04Time;
			shot05TimeTrack = shot05Time;
			shot06TimeTrack = shot06Time;
			shot07TimeTrack = shot07Time;
			shot08TimeTrack = shot08Time;
			shot09TimeTrack = shot09Time;
			shot10TimeTrack = shot10Time;
			shot11TimeTrack = shot11Time;
			shot12TimeTrack = shot12Time;
			shot13TimeTrack = shot13Time;

			shot01CameraStartPos = new Vector3(CutsceneCamera.transform.localPosition.x, CutsceneCamera.transform.localPosition.y, CutsceneCamera.transform.localPosition.z);
			shot01CameraStartRot = new Vector3(CutsceneCamera.transform.localRotation.x, CutsceneCamera.transform.localRotation.y, CutsceneCamera.transform.localRotation.z);

			shot02PlayerStartPos = new Vector3(CutscenePlayer.transform.localPosition.x, CutscenePlayer.transform.localPosition.y, CutscenePlayer.transform.localPosition.z);

			shot03DoorStartRot = new Vector3(Door.transform.localRotation.x, Door.transform.localRotation.y, Door.transform.localRotation.z);

			shot05DrHollowPos = new Vector3(DrHollow.transform.localPosition.x, DrHollow.transform.localPosition.y, DrHollow.transform.localPosition.z);
			// Raised pose for the shot05 hops: same x and z, y plus 2.
			shot05DrHollowJump = new Vector3(DrHollow.transform.localPosition.x, DrHollow.transform.localPosition.y + 2, DrHollow.transform.localPosition.z);

			shot08DrHollowStartRot = new Vector3(DrHollow.transform.localRotation.x, DrHollow.transform.localRotation.y, DrHollow.transform.localRotation.z);

			shot09DrHollowStartPos = new Vector3(DrHollow.transform.localPosition.x, DrHollow.transform.localPosition.y, DrHollow.transform.localPosition.z);

			shot10PurpleDoorStartRot = new Vector3(CutscenePurpleDoor.transform.localRotation.x, CutscenePurpleDoor.transform.localRotation.y, CutscenePurpleDoor.transform.localRotation.z);
		}

		bool skipFunct = false;
		bool skipFunctInitialised = false;
		public override void Update()
		{
			// GetKeyDown is true only on the frame the key goes down. Nothing shown ever clears
			// skipFunct, so a skip cannot be undone.
			if (Input.GetKeyDown(KeyCode.Enter) && !skipFunct)
			{
				skipFunct = true;
			}

			if (!skipFunct)
			{

				// The else-if chain lets only the first shot with time left run on a given frame,
				// so shots never overlap.
				if (shot01Time > 0)
				{
					// Fraction is elapsed over total. With shot01Time 0.5, after 0.2 s the
					// remaining time is 0.3 and the fraction is (0.5 - 0.3) / 0.5 = 0.4. The
					// fraction is 0 on a shot's first frame and stays just short of 1 on its last.
					CutsceneCamera.transform.localPosition = Vector3.Lerp(
						shot01CameraStartPos,
						shot01CameraPos,
						(shot01TimeTrack - shot01Time) / shot01TimeTrack);

					CutsceneCamera.transform.localRotation = Vector3.Lerp(
						shot01CameraStartRot,
						shot01CameraRot,
						(shot01TimeTrack - shot01Time) / shot01TimeTrack);

					shot01Time -= Time.deltaTime;
				}
				else if (shot02Time > 0)
				{
					// Footstep audio is advanced only while the character is actually moving.
					playerFootstep.AudioUpdate();
					CutscenePlayer.GetComponent<Animator>().currentAnimation = SandyWalk;

					CutscenePlayer.transform.localPosition = Vector3.Lerp(
						shot02PlayerStartPos,
						shot02PlayerEndPos,
						(shot02TimeTrack - shot02Time) / shot02TimeTrack);
					shot02Time -= Time.deltaTime;
				}
				else if (shot03Time > 0)
				{
					// Back to idle while the door opens; the assignment repeats on every frame of
					// this shot.
					CutscenePlayer.GetComponent<Animator>().currentAnimation = SandyIdle;
					if (door1open)
					{
						audioSource.PlayOneShot(DoorOpen);
						door1open = false;
					}

					// Opens the first door from its Start rotation toward a yaw of -220 over
					// shot03Time.
					Door.transform.localRotation = Vector3.Lerp(
						shot03DoorStartRot,
						shot03DoorEndRot,
						(shot03TimeTrack - shot03Time) / shot03TimeTrack);
					shot03Time -= Time.deltaTime;
				}
				else if (shot04Time > 0)
				{
					CutscenePlayer.GetComponent<Animator>().currentAnimation = SandyWalk;
					// Walk animation at 1.5 speed for this longer walk; shot05 lowers it to 0.6,
					// and nothing shown resets it.
					CutscenePlayer.GetComponent<Animator>().speed = 1.5f;

					// Camera and player move over the same fraction, each starting from the
					// previous shot's target constant.
					CutsceneCamera.transform.localPosition = Vector3.Lerp(
						shot01CameraPos,
						shot04CameraPos,
						(shot04TimeTrack - shot04Time) / shot04TimeTrack);

					CutsceneCamera.transform.localRotation = Vector3.Lerp(
						shot01CameraRot,
						shot04CameraRot,
						(shot04TimeTrack - shot04Time) / shot04TimeTrack);

					playerFootstep.AudioUpdate();

					CutscenePlayer.transform.localPosition = Vector3.Lerp(
						shot02PlayerEndPos,
						shot04PlayerEndPos,
						(shot04TimeTrack - shot04Time) / shot04TimeTrack);

					shot04Time -= Time.deltaTime;
				}
				else if (shot05Time > 0)
				{
					CutscenePlayer.GetComponent<Animator>().speed = 0.6f;

					// Elapsed time is counted up separately so the subtitle and hop windows can be
					// keyed to seconds since the shot began.
					shot05ElapsedTime += Time.deltaTime;
					if (door1close)
					{
						audioSource.PlayOneShot(DoorClose);
						door1close = false;
					}

					// Snaps the first door shut to its Start rotation on every frame of this shot.
					Door.transform.localRotation = shot03DoorStartRot;
					// First frame only: idle pose, first voice line, and a hard cut of the
					// player's rotation and the camera to the dialogue framing.
					if (!playedVoiceLine1)
					{
						CutscenePlayer.GetComponent<Animator>().currentAnimation = SandyIdle;

						audioSource.PlayOneShot(voiceline1);
						CutscenePlayer.transform.localRotation = shot05PlayerRot;
						CutsceneCamera.transform.localPosition = shot05CameraPos;
						CutsceneCamera.transform.localRotation = shot05CameraRot;
						playedVoiceLine1 = true;
					}

					// Subtitle bands follow elapsed time. At 5.0 s the third line shows, and from
					// 12 s on the text is cleared; with the default 12 s length that is the shot's
					// end.
					if (shot05ElapsedTime >= 0f && shot05ElapsedTime < 0.8f)
					{
						Subtitle1.text = "Well, well,";
					}
					else if (shot05ElapsedTime >= 0.8f && shot05ElapsedTime < 3)
					{
						Subtitle1.text = "look who's got one half of the crystal!";
					}
					else if (shot05ElapsedTime >= 3f && shot05ElapsedTime < 7f)
					{
						Subtitle1.text = "You think just one tiny piece is going to stop me?";
					}
					else if (shot05ElapsedTime >= 7f && shot05ElapsedTime < 9f)
					{
						Subtitle1.text = "You're missing the other half, and without it,";
					}
					else if (shot05ElapsedTime >= 9f && shot05ElapsedTime < 12f)
					{
						Subtitle1.text = "your little mood controller won't work";
					}
					else
					{
						Subtitle1.text = "";
					}

					// dr hollow jumping animation
					if (shot05ElapsedTime >= 4f && shot05ElapsedTime < 4.1f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 4.1f && shot05ElapsedTime < 4.2f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 4.2f && shot05ElapsedTime < 4.3f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 4.3f && shot05ElapsedTime < 4.4f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 4.4f && shot05ElapsedTime < 4.5f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 4.5f && shot05ElapsedTime < 4.6f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 4.6f && shot05ElapsedTime < 4.7f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 4.7f && shot05ElapsedTime < 4.8f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 4.8f && shot05ElapsedTime < 4.9f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 4.9f && shot05ElapsedTime < 5.0f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 5.0f && shot05ElapsedTime < 5.1f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 5.1f && shot05ElapsedTime < 5.2f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 5.2f && shot05ElapsedTime < 5.3f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 5.3f && shot05ElapsedTime < 5.4f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 5.4f && shot05ElapsedTime < 5.5f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 5.5f && shot05ElapsedTime < 5.6f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 9.5f && shot05ElapsedTime < 9.6f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 9.6f && shot05ElapsedTime < 9.7f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 9.7f && shot05ElapsedTime < 9.8f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 9.8f && shot05ElapsedTime < 9.9f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 9.9f && shot05ElapsedTime < 10.0f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 10.0f && shot05ElapsedTime < 10.1f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 10.1f && shot05ElapsedTime < 10.2f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 10.2f && shot05ElapsedTime < 10.3f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 10.3f && shot05ElapsedTime < 10.4f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 10.4f && shot05ElapsedTime < 10.5f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 10.5f && shot05ElapsedTime < 10.6f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 10.6f && shot05ElapsedTime < 10.7f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 10.7f && shot05ElapsedTime < 10.8f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 10.8f && shot05ElapsedTime < 10.9f)
						DrHollow.transform.localPosition = shot05DrHollowPos;
					else if (shot05ElapsedTime >= 10.9f && shot05ElapsedTime < 11.0f)
						DrHollow.transform.localPosition = shot05DrHollowJump;
					else if (shot05ElapsedTime >= 11.0f && shot05ElapsedTime < 11.1f)
						DrHollow.transform.localPosition = shot05DrHollowPos;

					// The hop chain above swaps DrHollow between his base and raised pose every
					// 0.1 s in two bursts, 4.0 to 5.6 s and 9.5 to 11.1 s. At 4.25 s he is raised
					// and at 4.35 s he is back down. Each burst's last window sets the base pose;
					// between bursts the position is left as last set.
					shot05Time -= Time.deltaTime;
				}
				else if (shot06Time > 0)
				{
					// Hard cut to the second camera framing with the reply subtitle, done once.
					if (!playedVoiceLine2)
					{
						Subtitle1.text = "I WILL stop you";

						audioSource.PlayOneShot(voiceline2);
						CutsceneCamera.transform.localPosition = shot06CameraPos;
						CutsceneCamera.transform.localRotation = shot06CameraRot;
						playedVoiceLine2 = true;
					}
					shot06Time -= Time.deltaTime;
				}
				else if (shot07Time > 0)
				{
					// The line starts once, while the camera pans from the shot06 framing to the
					// shot07 framing over shot07Time.
					if (!playedVoiceLine3)
					{
						Subtitle1.text = "Try all you want, but you will never";

						audioSource.PlayOneShot(voiceline3);
						playedVoiceLine3 = true;
					}

					CutsceneCamera.transform.localPosition = Vector3.Lerp(
						shot06CameraPos,
						shot07CameraPos,
						(shot07TimeTrack - shot07Time) / shot07TimeTrack);

					CutsceneCamera.transform.localRotation = Vector3.Lerp(
						shot06CameraRot,
						shot07CameraRot,
						(shot07TimeTrack - shot07Time) / shot07TimeTrack);

					shot07Time -= Time.deltaTime;
				}
				else if (shot08Time > 0)
				{
					// Second half of the subtitle begun in shot07, written on every frame while
					// DrHollow turns.
					Subtitle1.text = "be able to stop me!";

					// Turns DrHollow from his Start rotation to a yaw of 360.
					DrHollow.transform.localRotation = Vector3.Lerp(
						shot08DrHollowStartRot,
						shot08DrHollowEndRot,
						(shot08TimeTrack - shot08Time) / shot08TimeTrack);

					shot08Time -= Time.deltaTime;
				}
				else if (shot09Time > 0)
				{
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();

					DrHollow.transform.localPosition = Vector3.Lerp(
						shot09DrHollowStartPos,
						shot09DrHollowMidPos,
						(shot09TimeTrack - shot09Time) / shot09TimeTrack);
					shot09Time -= Time.deltaTime;
				}
				else if (shot10Time > 0)
				{
					// DrHollow stands idle while the purple door opens.
					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowIdle;
					if (door2open)
					{
						audioSource.PlayOneShot(DoorOpen);
						door2open = false;
					}

					CutscenePurpleDoor.transform.localRotation = Vector3.Lerp(
						shot10PurpleDoorStartRot,
						shot10PurpleDoorEndRot,
						(shot10TimeTrack - shot10Time) / shot10TimeTrack);
					shot10Time -= Time.deltaTime;
				}
				else if (shot11Time > 0)
				{
					// The laugh starts once less than 0.5 s of this walk remains; with the default
					// 1 s that is halfway through.
					if (shot11Time < 0.5f)
					{
						if (!playedVoiceLine4)
						{
							Subtitle1.text = "Hahahahaha!";

							audioSource.PlayOneShot(voiceline4);
							playedVoiceLine4 = true;
						}
					}

					DrHollow.GetComponent<Animator>().currentAnimation = DrHollowWalk;
					hollowFootstep.AudioUpdate();

					DrHollow.transform.localPosition = Vector3.Lerp(
						shot09DrHollowMidPos,
						shot11DrHollowEndPos,
						(shot11TimeTrack - shot11Time) / shot11TimeTrack);
					shot11Time -= Time.deltaTime;
				}
				else if (shot12Time > 0)
				{
					if (door2close)
					{
						audioSource.PlayOneShot(DoorClose);
						door2close = false;
					}

					// Reverses the shot10 swing, closing the purple door back to its Start
					// rotation.
					CutscenePurpleDoor.transform.localRotation = Vector3.Lerp(
						shot10PurpleDoorEndRot,
						shot10PurpleDoorStartRot,
						(shot12TimeTrack - shot12Time) / shot12TimeTrack);
					shot12Time -= Time.deltaTime;
				}
				else if (shot13Time > 0)
				{
					// Short hold with the subtitle cleared before the ending.
					Subtitle1.text = "";

					shot13Time -= Time.deltaTime;
				}
				else
				{
					// The natural end reuses the skip path, so the next frame runs the same ending
					// as pressing Enter.
					skipFunct = true;
				}
			}
			else
			{
				// ending all
				if (!skipFunctInitialised)
				{
					DrHollow.SetActive(false);
					CutscenePurpleDoor.SetActive(false);
					CutscenePlayer.SetActive(false);
					Subtitle1.text = "";

					Door.transform.localRotation = shot03DoorStartRot;

					HideRat1.activeSelf = true;
					HideRat2.activeSelf = true;
					HideRat3.activeSelf = true;
					HideRat4.activeSelf = true;
					HideRat5.activeSelf = true;
					Box1.activeSelf = true;
					Player.SetActive(true);
					HUD.SetActive(true);
					PurpleDoor.SetActive(true);
					GlobalSettings.IsPlayerMovementDisable = false;
					GlobalSettings.canPause = true;

					// The main camera switches first. A listener is added to PlayerCamera only if
					// it has none, so this block never gives it a second one.
					SceneManager.SetMainCamera(PlayerCamera);

					// Stop cuts any cutscene voice line still playing before the level voice line
					// starts.
					audioSource.Stop();
					if (!PlayerCamera.HasComponent<AudioListener>())
					{
						PlayerCamera.AddComponent<AudioListener>();
					}
					PlayerCamera.GetComponent<AudioListener>().SetListener();

					audioSource.PlayOneShot(lvl2voiceline);

					skipFunctInitialised = true;

					gameObject.SetActive(false);
				}
			}
		}
	}
}
