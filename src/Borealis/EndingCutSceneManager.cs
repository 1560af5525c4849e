/*
 * Plays the ending cutscene as a chain of timed shots, then fades to black and switches to the
 * credits scene. Each Update runs only the first shot whose countdown is still above zero, so
 * shots play strictly in order and each shot relies on state the earlier ones left behind.
 * CalculateLerpAmt turns a shot's countdown into a stepped progress value that drives positions,
 * scales, sprite swaps and fades. Start must run before the first Update, because it sets up
 * object aliases and captures starting transforms. Pressing Return, or reaching the end of the
 * chain, sets skip, and from then on every frame goes to the fade-out.
 */
using Borealis;

#pragma warning disable 0649

namespace Borealis
{
	public class EndingCutSceneManager : MonoBehaviour
	{
		/// <summary>
		/// Nothing here sets this back to false, so once it is true every later Update runs only
		/// the fade-to-black branch.
		/// </summary>
		private bool skip;

		public Text subtitle;
		/// <summary>
		/// Second subtitle line, used when a caption needs two lines and cleared again in shot 16.
		/// </summary>
		public Text subtitle2;

		public BGMManagerWithTransitions bgmManager;
		public AudioClip bgm;

		public GameObject HUD;
		public GameObject UITextStuff;

		public SpriteRenderer BlackScreen;
		public GameObject Aurora; 
		public GameObject DrHollow;
		public GameObject TV;

		public GameObject Crystal;
		public Sprite CrystalTiltLeft;
		public Sprite CrystalTiltRight;
		public Sprite CrystalCentral;

		/// <summary>
		/// Not separate objects: Start points Rat1 and SideChar1 at DrHollow, Rat2 and SideChar2 at
		/// TV, and SlidingCanvas at Crystal. Any sprite, position, scale or active change made
		/// through these names therefore lands on those objects.
		/// </summary>
		private GameObject SlidingCanvas; 
		private GameObject Rat1;
		private GameObject Rat2;
		private GameObject SideChar1;
		private GameObject SideChar2;
		public GameObject NextTimeCard;

		/// <summary>
		/// Overlays whose alpha rises from 0 to 1 in shot 08 and falls back to 0 in shot 09.
		/// </summary>
		public GameObject WhiteRat1;
		public GameObject WhiteRat2;
		public GameObject WhiteSide1;
		public GameObject WhiteSide2;

//SHOT 01
		private float Shot01TimeFixed = 1.0f/3.0f;
		/// <summary>
		/// Each shot has three values: its length in seconds (TimeFixed), a countdown that starts
		/// from that length and is reduced by the frame time (Time), and a step count (Interval).
		/// Progress moves in that many equal jumps. For example, shot 01 moves in 4 jumps of 1/12 s
		/// each.
		/// </summary>
		private float Shot01Time = 1.0f/3.0f;
		private int Shot01Interval = 4;
		/// <summary>
		/// Captured in Start from DrHollow's transform. Shot 01 moves and scales from these values
		/// toward the public end values.
		/// </summary>
		private Vector3 DrHollowStartPos01;
		public Vector3 DrHollowEndPos01;

		private Vector3 DrHollowStartScale01;
		public Vector3 DrHollowEndScale01;

//SHOT 02
		private float Shot02TimeFixed = 6.5f/3.0f;
		private float Shot02Time = 6.5f/3.0f;
		private int Shot02Interval = 4;
		public Sprite Shot02AuroraPointForward;

//SHOT 03
		private float Shot03TimeFixed = 6.5f/3.0f;
		private float Shot03Time = 6.5f/3.0f;
		private int Shot03Interval = 4;

//SHOT 04
		private float Shot04TimeFixed = 2.0f;
		private float Shot04Time = 2.0f;
		/// <summary>
		/// 24 steps over 2 s, so the crystal changes sprite every 1/12 s.
		/// </summary>
		private int Shot04Interval = 24;
		public Sprite Shot04AuroraRaiseHand;
		public Sprite Shot04DrHollowRaiseFlag;

//SHOT 05
		private float Shot05TimeFixed = 1.0f/3.0f;
		private float Shot05Time = 1.0f/3.0f;
		private int Shot05Interval = 4;
		/// <summary>
		/// Captured in Start. Shot 05 shrinks the crystal from this scale to zero.
		/// </summary>
		private Vector3 CrystalStartScale;

//SHOT 06
		private float Shot06TimeFixed = 2.5f;
		/// <summary>
		/// The countdown starts 5/12 s above the fixed length, so this shot lasts about 2.92 s. Its
		/// progress value stays at or below zero until the countdown drops to within one step of
		/// 2.5 (see shot 06 in Update).
		/// </summary>
		private float Shot06Time = 2.5f + 5.0f/12.0f;
		private int Shot06Interval = 20;
		
		/// <summary>
		/// Filled on every frame of shot 05, so shot 06 starts from wherever the three objects
		/// stand when shot 05 ends.
		/// </summary>
		private Vector3 AuroraStartPosition06; 
		private Vector3 DrHollowStartPosition06; 
		private Vector3 TVStartPosition06; 
		public Vector3 AuroraEndPosition06; 
		public Vector3 DrHollowEndPosition06; 
		public Vector3 TVEndPosition06; 


//SHOT 07
		private float Shot07TimeFixed = 23.0f/12.0f;
		private float Shot07Time = 23.0f/12.0f;
		private int Shot07Interval = 19;
		public Sprite RatSprite;
		public Vector3 Rat1StartPosition07;
		public Vector3 Rat2StartPosition07;
		public Vector3 Rat1EndPosition07;
		public Vector3 Rat2EndPosition07;

//SHOT 08
		private float Shot08TimeFixed = 5.0f/12.0f;
		private float Shot08Time = 5.0f/12.0f;
		private int Shot08Interval = 5;
		public Vector3 SlidingCanvasStartPosition08;
		public Vector3 SlidingCanvasStartScale08;
		public Vector3 SlidingCanvasStartRotation08;
		public Vector3 SlidingCanvasEndPosition08;
		public Sprite SlidingCanvasSprite;

//SHOT 09
		private float Shot09TimeFixed = 5.0f/12.0f;
		private float Shot09Time = 5.0f/12.0f;
		private int Shot09Interval = 5;
		public Sprite SideSprite1;
		public Sprite SideSprite2;

//SHOT 10
		private float Shot10TimeFixed = 0.25f;
		private float Shot10Time = 0.25f;
		private int Shot10Interval = 3;

//SHOT 11
		private float Shot11TimeFixed = 1.0f/3.0f;
		private float Shot11Time = 1.0f/3.0f;
		private int Shot11Interval = 4;

//SHOT 12
		private float Shot12TimeFixed = 0.25f;
		private float Shot12Time = 0.25f;
		private int Shot12Interval = 3;

//SHOT 13
		private float Shot13TimeFixed = 1.0f/3.0f;
		private float Shot13Time = 1.0f/3.0f;
		private int Shot13Interval = 4;

//SHOT 14
		private float Shot14TimeFixed = 1.0f/6.0f;
		private float Shot14Time = 1.0f/6.0f;
		private int Shot14Interval = 2;

//SHOT 15
		private float Shot15TimeFixed = 1.0f;
		private float Shot15Time = 1.0f;
		private int Shot15Interval = 12;
		public Sprite AuroraWalkingSprite;
		public Vector3 AuroraEndPosition15;

//SHOT 16
		private int jumpNum = 17;
		private float Shot16TimeFixed = 7.0f/12.0f;
		private float Shot16Time = 7.0f/12.0f;
		private int Shot16Interval = 7;
		public Sprite AuroraFrontFacingSprite;

//SHOT 17
		private float Shot17TimeFixed = 1.0f/3.0f;
		private float Shot17Time = 1.0f/3.0f;
		private int Shot17Interval = 4;

//SHOT 18
		private float Shot18TimeFixed = 0.25f;
		private float Shot18Time = 0.25f;
		private int Shot18Interval = 3;
		public Vector3 NextTimeCardScale18;

//SHOT 19
		private int tiltNum = 4;
		private float Shot19TimeFixed = 1.0f/3.0f;
		private float Shot19Time = 1.0f/3.0f;
		private int Shot19Interval = 4;

//SHOT 20
		private float Shot20TimeFixed = 0.25f;
		private float Shot20Time = 0.25f;
		private int Shot20Interval = 3;
		
//SHOT 21
		private float Shot21TimeFixed = 0.25f;
		private float Shot21Time = 0.25f;
		private int Shot21Interval = 3;

//SHOT 22
		private float Shot22TimeFixed = 22.0f/12.0f;
		private float Shot22Time = 22.0f/12.0f;
		private int Shot22Interval =22;
		/// <summary>
		/// Target for DrHollow's walk in shot 22, which starts from DrHollowEndPosition06.
		/// </summary>
		public Vector3 DrHollowFinalPos;
		public Sprite DrHollowWalkingSprite;

		private AudioSource ASource;

		public AudioClip Aurora1Voice;
		public AudioClip Aurora2Voice;
		public AudioClip Aurora7Voice;
		public AudioClip DrHollow10Voice;
		public AudioClip Narrator4Voice;
		public AudioClip Narrator5Voice;
		public AudioClip AuroraVoice6;
		public AudioClip AuroraVoice8;
		public AudioClip AuroraVoice9;

		/// <summary>
		/// One flag per voice line. Each shot branch runs on many frames, and these flags make sure
		/// each clip is started only once.
		/// </summary>
		private bool playedSound1 = false;
		private bool playedSound2 = false;
		private bool playedSound7 = false;
		private bool playedSound10 = false;
		private bool playedSound4 = false;
		private bool playedSound5 = false;
		private bool playedSound6 = false;
		private bool playedSound8 = false;
		private bool playedSound9 = false;
		

		/// <summary>
		/// Fade-to-black progress used as the black screen's alpha. It grows by frame time divided
		/// by 1.5, so the fade takes 1.5 s.
		/// </summary>
		private float remainingLerpAmt = 0;

		// Use this for initialization
		public override void Start()
		{
			// Alias assignments. The later shots that refer to rats, side characters or the
			// sliding canvas reuse DrHollow, TV and Crystal under these names.
			Rat1 = DrHollow;
			Rat2 = TV;
			SideChar1 = Rat1;
			SideChar2 = Rat2;
			SlidingCanvas = Crystal;

			skip = false;

			// Pausing is turned off for the whole cutscene and only turned back on when the
			// fade-out completes.
			GlobalSettings.canPause = false;

			// Copies are kept so that shot 01 can interpolate from DrHollow's original position
			// and scale while the transform itself changes.
			DrHollowStartPos01 = new Vector3(DrHollow.transform.localPosition);
			DrHollowStartScale01 = new Vector3(DrHollow.transform.localScale);

			CrystalStartScale = new Vector3(Crystal.transform.localScale);

			// Hides the gameplay HUD and UI text while the cutscene plays.
			HUD.activeSelf = false;
			UITextStuff.activeSelf = false;

			bgmManager.PlayBGM(bgm);

			// Every voice line is played through this one AudioSource, and the fade-out branch
			// stops it.
			ASource = gameObject.GetComponent<AudioSource>(); 
		}

		/// <summary>
		/// Returns shot progress as a multiple of 1/IntervalAmount, then counts CurrentTime down by
		/// the frame time. Progress is worked out before the decrement, so a shot's first frame
		/// always gives 0. Example for shot 01 (1/3 s, 4 steps, step 1/12 s): with CurrentTime at
		/// 0.2, (0.333 − 0.2) / 0.0833 = 1.6, which truncates to 1 and returns 0.25.
		/// </summary>
		private float CalculateLerpAmt(float FixedTime, ref float CurrentTime, int IntervalAmount)
		{
			// Shot branches only call this while CurrentTime is above zero, so the quotient stays
			// below IntervalAmount and the result stays below 1. That is why the shots set their
			// end values with 1.0 once the countdown turns negative. The int cast truncates toward
			// zero, and that matters when CurrentTime is above FixedTime, as in shot 06.
			int interval = (int) ( (FixedTime - CurrentTime) / (FixedTime/IntervalAmount) );
			// The ref parameter writes straight into the shot's countdown field, which is what
			// makes the else-if chain in Update move on to the next shot.
			CurrentTime -= Time.deltaTime;
			return ((float)interval/IntervalAmount);
		}

		// Update is called once per frame
		public override void Update()
		{
			// Return only requests the skip. The fade itself happens in the else branch below,
			// starting on this same frame.
			if (Input.GetKeyDown(KeyCode.Return) && !skip)
			{
				skip = true;
			}

			// Exactly one shot branch runs per frame. Each shot ends on the first frame after its
			// countdown reaches zero or below, and the next branch in the chain takes over on the
			// following frame.
			if (skip == false)
			{
				if (Shot01Time > 0.0f)
				{
					// On the last in-range frame Interval is 0.75, so the block below is what puts
					// DrHollow exactly at the end position and scale.
					float Interval = CalculateLerpAmt(Shot01TimeFixed, ref Shot01Time, Shot01Interval);

					DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPos01, DrHollowEndPos01, Interval);
					DrHollow.transform.localScale = Vector3.Lerp(DrHollowStartScale01, DrHollowEndScale01, Interval);

					if (Shot01Time < 0.0f)
					{
						DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPos01, DrHollowEndPos01, 1.0f);
						DrHollow.transform.localScale = Vector3.Lerp(DrHollowStartScale01, DrHollowEndScale01, 1.0f);
					}
				}
				else if (Shot02Time > 0.0f)
				{
					// PlayOneShot is called with two null arguments, as at every voice line in
					// this method.
					if (!playedSound1)
					{
						ASource.PlayOneShot(Aurora1Voice, null, null);
						playedSound1 = true;
					}

					subtitle.text = "\"Well, well, look who's back,\"";

					Aurora.GetComponent<SpriteRenderer>().sprite = Shot02AuroraPointForward;

					float Interval = CalculateLerpAmt(Shot02TimeFixed, ref Shot02Time, Shot02Interval);

					// Progress runs 0, 0.25, 0.5, 0.75, so Aurora's y alternates between −0.01 and
					// −0.05 every 13/24 s while x and z are kept, which gives a bob.
					if (Interval < 0.25f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.5f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.75f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 1.0f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
				}
				else if (Shot03Time > 0.0f)
				{
					if (!playedSound2)
					{
						ASource.PlayOneShot(Aurora2Voice, null, null);
						playedSound2 = true;
					}

					subtitle.text = "\"You've lost Dr Hollow, the mood crystal is back to where it belongs!\"";

					// Same bob pattern as shot 02, running under the second voice line.
					float Interval = CalculateLerpAmt(Shot03TimeFixed, ref Shot03Time, Shot03Interval);

					if (Interval < 0.25f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.5f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.75f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 1.0f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
				}
				else if (Shot04Time > 0.0f)
				{
					Aurora.GetComponent<SpriteRenderer>().sprite = Shot04AuroraRaiseHand;
					DrHollow.GetComponent<SpriteRenderer>().sprite = Shot04DrHollowRaiseFlag;

					// The crystal is made active here. Every fourth step repeats the cycle tilt
					// right, centre, tilt left, centre, six times over the shot's 24 steps.
					float Interval = CalculateLerpAmt(Shot04TimeFixed, ref Shot04Time, Shot04Interval);
					Crystal.activeSelf = true;
					if (Interval < 1.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 2.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 3.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 4.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 5.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 6.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 7.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 8.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 9.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 10.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 11.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 12.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 13.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 14.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 15.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 16.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 17.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 18.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 19.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 20.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 21.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltRight;
					}
					else if (Interval < 22.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
					else if (Interval < 23.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalTiltLeft;
					}
					else if (Interval < 24.0f/24.0f)
					{
						Crystal.GetComponent<SpriteRenderer>().sprite = CrystalCentral;
					}
				}
				else if (Shot05Time > 0.0f)
				{
					// Shrinks the crystal toward zero in quarter steps. The block below sets it to
					// exactly zero when the countdown turns negative.
					float Interval = CalculateLerpAmt(Shot05TimeFixed, ref Shot05Time, Shot05Interval);
					Crystal.transform.localScale = Vector3.Lerp(CrystalStartScale, new Vector3(0.0f, 0.0f, 0.0f), Interval);

					// Recorded on every frame of this shot, so shot 06's Lerp starts from the
					// positions these objects have when shot 05 ends.
					AuroraStartPosition06 = new Vector3(Aurora.transform.localPosition);
					DrHollowStartPosition06 = new Vector3(DrHollow.transform.localPosition);
					TVStartPosition06 = new Vector3(TV.transform.localPosition);
					
					if (Shot05Time < 0.0f)
					{
						Crystal.transform.localScale = Vector3.Lerp(CrystalStartScale, new Vector3(0.0f, 0.0f, 0.0f), 1.0f);
					}
				}
				else if (Shot06Time > 0.0f)
				{
					if (!playedSound4)
					{
						ASource.PlayOneShot(Narrator4Voice, null, null);
						playedSound4 = true;
					}
					subtitle.text = "And so, Dr Hollow's plans were foiled.";
				
					// Because the countdown starts at about 2.917 while the fixed length is 2.5
					// (step 0.125), the first frame computes (2.5 − 2.917) / 0.125 = −3.33,
					// truncated to −3, giving −0.15. Interval is −0.1, then −0.05, and then 0 once
					// the countdown is within 0.125 of 2.5 on either side. It then climbs in steps
					// of 0.05, and Lerp receives these values as they are.
					float Interval = CalculateLerpAmt(Shot06TimeFixed, ref Shot06Time, Shot06Interval);

					Aurora.transform.localPosition = Vector3.Lerp(AuroraStartPosition06, AuroraEndPosition06, Interval);
					DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPosition06, DrHollowEndPosition06, Interval);
					TV.transform.localPosition = Vector3.Lerp(TVStartPosition06, TVEndPosition06, Interval);

					if (Shot06Time < 0.0f)
					{
						Aurora.transform.localPosition = Vector3.Lerp(AuroraStartPosition06, AuroraEndPosition06, 1.0f);
						DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPosition06, DrHollowEndPosition06, 1.0f);
						TV.transform.localPosition = Vector3.Lerp(TVStartPosition06, TVEndPosition06, 1.0f);
					}
				}
				else if (Shot07Time > 0.0f)
				{
					if (!playedSound5)
					{
						ASource.PlayOneShot(Narrator5Voice, null, null);
						playedSound5 = true;
					}

					subtitle.text = "The world's emotions were restored, filling everything with";
					subtitle2.text = "life once more.";

					// Rat1 and Rat2 are DrHollow and TV, so this replaces their sprites and moves
					// those two objects.
					Rat1.GetComponent<SpriteRenderer>().sprite = RatSprite;
					Rat2.GetComponent<SpriteRenderer>().sprite = RatSprite;

					float Interval = CalculateLerpAmt(Shot07TimeFixed, ref Shot07Time, Shot07Interval);

					Rat1.transform.localPosition = Vector3.Lerp(Rat1StartPosition07, Rat1EndPosition07, Interval);
					Rat2.transform.localPosition = Vector3.Lerp(Rat2StartPosition07, Rat2EndPosition07, Interval);

					if (Shot07Time < 0.0f)
					{
						Rat1.transform.localPosition = Vector3.Lerp(Rat1StartPosition07, Rat1EndPosition07, 1.0f);
						Rat2.transform.localPosition = Vector3.Lerp(Rat2StartPosition07, Rat2EndPosition07, 1.0f);
					}
				}
				else if (Shot08Time > 0.0f)
				{
					// SlidingCanvas is Crystal. Setting the scale here undoes the zero scale left
					// by shot 05, and the rotation is set from the public start values.
					SlidingCanvas.GetComponent<SpriteRenderer>().sprite = SlidingCanvasSprite;
					SlidingCanvas.transform.localScale = new Vector3(SlidingCanvasStartScale08);
					SlidingCanvas.transform.localRotation = new Vector3(SlidingCanvasStartRotation08);

					float Interval = CalculateLerpAmt(Shot08TimeFixed, ref Shot08Time, Shot08Interval);

					SlidingCanvas.transform.localPosition = Vector3.Lerp(SlidingCanvasStartPosition08, SlidingCanvasEndPosition08, Interval);
					// The white rat overlays fade in with the same stepped progress that slides
					// the canvas. They reach full alpha in the block below.
					WhiteRat1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f,Interval);
					WhiteRat2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f,Interval);

					if (Shot08Time < 0.0f)
					{
						SlidingCanvas.transform.localPosition = Vector3.Lerp(SlidingCanvasStartPosition08, SlidingCanvasEndPosition08, 1.0f);
						WhiteRat1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f,1.0f);
						WhiteRat2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f,1.0f);
					}
				}
				else if (Shot09Time > 0.0f)
				{
					// SideChar1 and SideChar2 are again DrHollow and TV, so this changes their
					// sprites a second time.
					SideChar1.GetComponent<SpriteRenderer>().sprite = SideSprite1;
					SideChar2.GetComponent<SpriteRenderer>().sprite = SideSprite2;

					// The side overlays are made active here and start fully opaque at progress 0.
					// They then fade out together with the rat overlays.
					WhiteSide1.activeSelf = true;
					WhiteSide2.activeSelf = true;

					float Interval = CalculateLerpAmt(Shot09TimeFixed, ref Shot09Time, Shot09Interval);

					WhiteSide1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f,1.0f, 1.0f - Interval);
					WhiteSide2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f,1.0f, 1.0f - Interval);
					WhiteRat1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f - Interval);
					WhiteRat2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f - Interval);

					if (Shot09Time < 0.0f)
					{
						WhiteSide1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
						WhiteSide2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
						WhiteRat1.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
						WhiteRat2.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
					}
				}
				else if (Shot10Time > 0.0f)
				{
					// Nothing is animated here. The call only runs down the countdown, so this
					// shot is a 0.25 s pause.
					CalculateLerpAmt(Shot10TimeFixed, ref Shot10Time, Shot10Interval);
				}
				else if (Shot11Time > 0.0f)
				{
					// Bob pattern applied to both side characters, i.e. DrHollow and TV.
					float Interval = CalculateLerpAmt(Shot11TimeFixed, ref Shot11Time, Shot11Interval);

					if (Interval < 0.25f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.01f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.01f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 0.5f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.05f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.05f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 0.75f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.01f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.01f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 1.0f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.05f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.05f, SideChar2.transform.localPosition.z);
					}
				}
				else if (Shot12Time > 0.0f)
				{
					// 0.25 s pause between the two bobs.
					CalculateLerpAmt(Shot12TimeFixed, ref Shot12Time, Shot12Interval);
				}
				else if (Shot13Time > 0.0f)
				{
					float Interval = CalculateLerpAmt(Shot13TimeFixed, ref Shot13Time, Shot13Interval);

					if (Interval < 0.25f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.01f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.01f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 0.5f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.05f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.05f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 0.75f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.01f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.01f, SideChar2.transform.localPosition.z);
					}
					else if (Interval < 1.0f)
					{
						SideChar1.transform.localPosition = new Vector3(SideChar1.transform.localPosition.x, -0.05f, SideChar1.transform.localPosition.z);
						SideChar2.transform.localPosition = new Vector3(SideChar2.transform.localPosition.x, -0.05f, SideChar2.transform.localPosition.z);
					}
				}
				else if (Shot14Time > 0.0f)
				{
					// 1/6 s pause.
					CalculateLerpAmt(Shot14TimeFixed, ref Shot14Time, Shot14Interval);
				}
				else if (Shot15Time > 0.0f)
				{
					Aurora.GetComponent<SpriteRenderer>().sprite = AuroraWalkingSprite;

					float Interval = CalculateLerpAmt(Shot15TimeFixed, ref Shot15Time, Shot15Interval);

					// The walk starts from the stored shot 06 end position, not from Aurora's
					// current transform. Any y offset left by the earlier bobs is dropped when
					// this shot starts.
					Aurora.transform.localPosition = Vector3.Lerp(AuroraEndPosition06, AuroraEndPosition15, Interval);

					if (Shot15Time < 0.0f)
					{
						Aurora.transform.localPosition = Vector3.Lerp(AuroraEndPosition06, AuroraEndPosition15, 1.0f);
					}
				}
				else if (Shot16Time > 0.0f)
				{
					// Clears the second caption line left from shot 07. The jumpNum checks below
					// may fill it again.
					subtitle2.text = "";

					// Sets a fixed scale on TV (through the SideChar2 alias) on every frame of the
					// shot, with a negative x component.
					SideChar2.transform.localScale = new Vector3(-0.22f,0.4f,1f);

					// The checks below are separate ifs, not else-ifs. At jumpNum 9, for example,
					// both the ≤13 and ≤9 blocks run and the later one's caption wins. Each voice
					// clip still starts only once, thanks to its flag.
					if (jumpNum >= 17)
					{
						if (!playedSound6)
						{
							ASource.PlayOneShot(AuroraVoice6, null, null);
							playedSound6 = true;
						}

						subtitle.text = "\"Thank you Sandy, the Mood Crystal is safe now.\"";
					}
					if (jumpNum <= 13)
					{
						if (!playedSound7)
						{
							ASource.PlayOneShot(Aurora7Voice, null, null);
							playedSound7 = true;
						}

						subtitle.text = "\"Emotions are once again in the hands of those who care.\"";
					}
					if (jumpNum <= 9)
					{
						if (!playedSound8)
						{
							ASource.PlayOneShot(AuroraVoice8, null, null);
							playedSound8 = true;
						}

						subtitle.text = "\"With emotions and a hero like you, we can do anything,";
						subtitle2.text = "and keep the world peaceful!\"";
					}
					if (jumpNum <= 3)
					{
						if (!playedSound9)
						{
							ASource.PlayOneShot(AuroraVoice9, null, null);
							playedSound9 = true;
						}
						subtitle2.text = "";
						subtitle.text = "\"Until we meet again, Sandy. Keep slaying!";
					}

					// Shots 16 and 17 form a loop. Each shot 17 pass resets both countdowns and
					// lowers jumpNum. After jumpNum reaches 0, shot 16 plays once more and the
					// shot 17 condition then fails. With jumpNum starting at 17, that is 18 bobs
					// of 7/12 s plus 17 pauses of 1/3 s, about 16.2 s in all.
					Aurora.GetComponent<SpriteRenderer>().sprite = AuroraFrontFacingSprite;

					float Interval = CalculateLerpAmt(Shot16TimeFixed, ref Shot16Time, Shot16Interval);

					if (Interval < 0.25f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.5f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 0.75f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.01f, Aurora.transform.localPosition.z);
					}
					else if (Interval < 1.0f)
					{
						Aurora.transform.localPosition = new Vector3(Aurora.transform.localPosition.x, -0.05f, Aurora.transform.localPosition.z);
					}
				}
				else if (Shot17Time > 0.0f && jumpNum > 0)
				{
					// Pause between bobs. When it runs out, shot 16 is reset as well, so the chain
					// goes back to shot 16 on the next frame.
					CalculateLerpAmt(Shot17TimeFixed, ref Shot17Time, Shot17Interval);

					if (Shot17Time < 0.0f)
					{
						Shot17Time = Shot17TimeFixed;
						Shot16Time = Shot16TimeFixed;
						jumpNum--;
					}
				}
				else if (Shot18Time > 0.0f)
				{
					subtitle.text = "";

					// Grows the card from zero to its target scale in three 1/12 s steps, then
					// sets the full scale once the countdown is negative.
					float Interval = CalculateLerpAmt(Shot18TimeFixed, ref Shot18Time, Shot18Interval);

					NextTimeCard.transform.localScale = Vector3.Lerp(new Vector3(0.0f,0.0f,0.0f), NextTimeCardScale18, Interval);

					if (Shot18Time < 0.0f)
					{
						NextTimeCard.transform.localScale = Vector3.Lerp(new Vector3(0.0f,0.0f,0.0f), NextTimeCardScale18, 1.0f);
					}
				}
				else if (Shot19Time > 0.0f && tiltNum > 0)
				{
					// Hides Aurora, DrHollow and TV (the last two through the side-character
					// aliases). Shot 22 makes DrHollow active again for that reason.
					Aurora.activeSelf = false;
					SideChar1.activeSelf = false;
					SideChar2.activeSelf = false;

					// One tilt cycle sets the card's z rotation to −0.89, 0, 0.89 and then −1.0,
					// each for 1/12 s. The cycle repeats four times through tiltNum, about 1.33 s
					// in all.
					float Interval = CalculateLerpAmt(Shot19TimeFixed, ref Shot19Time, Shot19Interval);

					if (Interval < 0.25f)
					{
						NextTimeCard.transform.localRotation = new Vector3(NextTimeCard.transform.localRotation.x, NextTimeCard.transform.localRotation.y, -0.89f);
					}
					else if (Interval < 0.5f)
					{
						NextTimeCard.transform.localRotation = new Vector3(NextTimeCard.transform.localRotation.x, NextTimeCard.transform.localRotation.y, 0.0f);
					}
					else if (Interval < 0.75f)
					{
						NextTimeCard.transform.localRotation = new Vector3(NextTimeCard.transform.localRotation.x, NextTimeCard.transform.localRotation.y, 0.89f);
					}
					else
					{
						NextTimeCard.transform.localRotation = new Vector3(NextTimeCard.transform.localRotation.x, NextTimeCard.transform.localRotation.y, -1.0f);
					}

					// Restarts only this shot's countdown. Once tiltNum reaches 0 the branch
					// condition fails and the chain moves on to shot 20.
					if (Shot19Time < 0.0f)
					{
						Shot19Time = Shot19TimeFixed;
						tiltNum--;
					}
				}
				else if (Shot20Time > 0.0f)
				{
					float Interval = CalculateLerpAmt(Shot20TimeFixed, ref Shot20Time, Shot20Interval);

					// Shrinks the card from its shot 18 scale back to zero.
					NextTimeCard.transform.localScale = Vector3.Lerp(NextTimeCardScale18, new Vector3(0.0f,0.0f,0.0f), Interval);

					if (Shot20Time < 0.0f)
					{
						NextTimeCard.transform.localScale = Vector3.Lerp(NextTimeCardScale18, new Vector3(0.0f,0.0f,0.0f), 1.0f);
					}
				}
				else if (Shot21Time > 0.0f)
				{
					// 0.25 s pause before the final shot.
					CalculateLerpAmt(Shot21TimeFixed, ref Shot21Time, Shot21Interval);
				}
				else if (Shot22Time > 0.0f)
				{
					if (!playedSound10)
					{
						ASource.PlayOneShot(DrHollow10Voice, null, null);
						playedSound10 = true;
					}
					subtitle.text = "\"I will be back...\"";
					// DrHollow has to be reactivated here because shot 19 turned it off through
					// the SideChar1 alias.
					DrHollow.activeSelf = true;

					float Interval = CalculateLerpAmt(Shot22TimeFixed, ref Shot22Time, Shot22Interval);
					DrHollow.GetComponent<SpriteRenderer>().sprite = DrHollowWalkingSprite;
					// The walk starts from DrHollowEndPosition06, not from where the shot 07 and
					// shot 11/13 changes left DrHollow.
					DrHollow.transform.localPosition = Vector3.Lerp(DrHollowEndPosition06, DrHollowFinalPos, Interval);

					if (Shot22Time < 0.0f)
					{
						DrHollow.transform.localPosition = Vector3.Lerp(DrHollowEndPosition06, DrHollowFinalPos, 1.0f);
					}
				}
				else 
				{
					// All countdowns are used up, so the normal ending goes into the same fade-out
					// as a skip.
					skip = true;
				}
			}
			else
			{
				// Called on every fade frame, so a voice line is cut off whether the fade came
				// from Return or from the end of the chain.
				ASource.Stop();

				// Example: at 60 frames per second each frame adds about 0.011, so the alpha
				// reaches 1 after about 90 frames.
				remainingLerpAmt += Time.deltaTime/(3.0f/2.0f);
				BlackScreen.color = new Color(0.0f, 0.0f, 0.0f, remainingLerpAmt);

				// The alpha can pass 1 on the last step, so it is set back to exactly 1. Pausing
				// is turned back on before the switch to the credits scene.
				if (remainingLerpAmt >= 1.0f)
				{
					BlackScreen.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
					GlobalSettings.canPause = true;
					SceneManager.SetActiveScene("credits");
				}
			}
		}
	}
}
