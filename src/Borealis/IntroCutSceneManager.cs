/*
 * Plays a scripted intro cutscene as a fixed sequence of timed shots, advanced one frame at a time
 * from Update. Start starts the background music, hides the menus, copies each public shot
 * duration into a matching Track field and records the starting local positions of the moving
 * objects. Update then runs a single if/else-if chain in which only the first shot whose countdown
 * is still positive executes. That shot lerps objects between recorded and inspector-set
 * positions, toggles GameObjects for flicker and jump effects, sets the two subtitle texts and
 * plays each voice clip at most once. After the final fade, or as soon as Escape is pressed, it
 * calls SceneManager.SetActiveScene with "untitled" on every frame.
 */
using System;
namespace Borealis
{
    public class IntroCutSceneManager : MonoBehaviour
    {
        public BGMManagerWithTransitions bgmObject;
        public AudioClip BGM;

        public GameObject FlyingAurora;
        public GameObject Logo;
        public GameObject NormalAurora;
        public GameObject AuroraClone;
        public GameObject Grass;

        public Text Subtitle1;
        public Text Subtitle2;
        /// <summary>
        /// Left/Right pairs are alternate versions of the same prop. Shots 04 and 12 flip which one
        /// of each pair is active on a timer, and shots 05 and 13 switch them all off again.
        /// </summary>
        public GameObject MoodCrystalLeft;
        public GameObject MoodCrystalRight;
        public GameObject AngryLeft;
        public GameObject AngryRight;
        public GameObject SadLeft;
        public GameObject SadRight;
        public GameObject HappyLeft;
        public GameObject HappyRight;

        /// <summary>
        /// Shown in turn during shot07 (right, then left, then the small right variant); shot08
        /// hides the small one.
        /// </summary>
        public GameObject MoodControllerLeft;
        public GameObject MoodControllerRight;
        public GameObject MoodControllerRightSmall;

        public GameObject DarkBlueSky;
        public GameObject DrHollowLeft;

        public GameObject MonoLeft;
        public GameObject MonoRight;
        public GameObject DrHollowRight;
        public GameObject AuroraNotHappy;
        public GameObject TV;

        /// <summary>
        /// LaughingHead appears at the end of shot15 and bounces in shot16. In shot17 it is swapped
        /// for the Small and then the Smaller variant, and the Smaller one is then hidden.
        /// </summary>
        public GameObject LaughingHead;
        public GameObject LaughingHeadSmall;
        public GameObject LaughingHeadSmaller;

        public GameObject AuroraFront;

        public GameObject OverSign;
        public GameObject EscText;

        /// <summary>
        /// Shot19 raises this colour's alpha from 0 toward 1 with black RGB, fading the view to
        /// black.
        /// </summary>
        public SpriteRenderer CutSceneFade;

        /// <summary>
        /// Every voice, laugh and narrator clip in the cutscene is played through this one source
        /// with PlayOneShot.
        /// </summary>
        public AudioSource audioSource;
        public AudioClip voiceline1;
        public AudioClip voiceline2;
        public AudioClip voiceline3;
        public AudioClip voiceline4;
        public AudioClip drLaugh;

        public AudioClip narratorVoice1;
        public AudioClip narratorVoice2;
        public AudioClip narratorVoice3;
        public AudioClip narratorVoice4;
        public AudioClip narratorVoice5;
        public AudioClip narratorVoice6;
        public AudioClip narratorVoice7;
        public AudioClip narratorVoice8;
        public AudioClip narratorVoice10;
        public AudioClip narratorVoice11;
        public AudioClip narratorVoice13;
        public AudioClip narratorVoice14;
        public AudioClip narratorVoice17;
        public AudioClip narratorVoice18;

        /// <summary>
        /// Set only by Escape and cleared only in Start, so once set the rest of the cutscene is
        /// bypassed for good.
        /// </summary>
        private bool skip;

        public GameObject menus;

        /// <summary>
        /// These flags guard the one-shot clips. The shot code re-runs every frame, so each clip
        /// plays on the first frame its condition holds, and its flag blocks it on every later
        /// frame.
        /// </summary>
        bool playVoiceLine1 = false;
        bool playVoiceLine2 = false;
        bool playVoiceLine3 = false;
        bool playVoiceLine4 = false;
        bool playDrLaugh = false;

        bool playNarratorVoice1 = false;
        bool playNarratorVoice2 = false;
        bool playNarratorVoice3 = false;
        bool playNarratorVoice4 = false;
        bool playNarratorVoice5 = false;
        bool playNarratorVoice6 = false;
        bool playNarratorVoice7 = false;
        bool playNarratorVoice8 = false;
        bool playNarratorVoice10 = false;
        bool playNarratorVoice11 = false;
        bool playNarratorVoice13 = false;
        bool playNarratorVoice14 = false;
        bool playNarratorVoice17 = false;
        bool playNarratorVoice18 = false;

        /// <summary>
        /// Wait, in seconds, before shot01 begins. It is only counted down, never reset.
        /// </summary>
        private float preTime = 0.5f;

        /// <summary>
        /// Each public shotNNTime that gates a branch is that shot's remaining time, decremented by
        /// Time.deltaTime while the shot runs. The matching Track field holds the full duration
        /// copied in Start. Lerp progress is (Track - remaining) / Track: with shot01Time 1.0,
        /// after 0.25 s the remaining 0.75 gives 0.25. A duration of zero or less skips its shot
        /// entirely, because its branch requires a positive value.
        /// </summary>
        public float shot01Time = 1.0f;
        float shot01TimeTrack;

        public float shot02Time = 0.5f;
        float shot02TimeTrack;

        public float shot03Time = 0.5f;
        float shot03TimeTrack;

        public float shot04Time = 1.0f;
        float shot04TimeTrack;

        /// <summary>
        /// Delay before the first flip in shot04. Each flip resets it to 0.2 s.
        /// </summary>
        float shot04ToggleTime = 0.1f;
        float shot04ToggleTimeTrack;
        /// <summary>
        /// Starts false, so the first flip selects this layout: crystal and Happy on the right, Sad
        /// and Angry on the left.
        /// </summary>
        bool isFirstCase = false;

        public float shot05Time = 0.5f;
        float shot05TimeTrack;

        public float shot06Time = 0.5f;
        float shot06TimeTrack;

        public float shot07Time = 0.6f;
        float shot07TimeTrack;
        /// <summary>
        /// Makes the crystal-to-controller swap in shot07 happen on that shot's first frame only.
        /// </summary>
        bool shot07Check = false;

        /// <summary>
        /// Shot08 splits its 3 s by remaining time for its two narrator lines. The nested 08A timer
        /// slides the sky and DrHollowLeft for its own 1.5 s within that span.
        /// </summary>
        public float shot08Time = 3;
        float shot08TimeTrack;

        public float shot08ATime = 1.5f;
        float shot08ATimeTrack;

        public float shot09Time = 1.0f;
        float shot09TimeTrack;
        /// <summary>
        /// Starts true, so the first flip in shot09 shows MonoRight.
        /// </summary>
        bool shot09isLeft = true;
        /// <summary>
        /// The first flip waits this 0.1 s; later flips come every 0.15 s.
        /// </summary>
        float shot09ToggleTime = 0.1f;
        float shot09ToggleTimeTrack;

        public float shot10Time = 1.0f;
        float shot10TimeTrack;

        public float shot11Time = 1.0f;
        float shot11TimeTrack;

        public float shot12Time = 1.0f;
        float shot12TimeTrack;
        /// <summary>
        /// Starts true, so the first flip in shot12 shows MonoRight with Happy on the right and Sad
        /// and Angry on the left. The layouts then alternate every 0.15 s.
        /// </summary>
        bool shot12isLeft = true;
        float shot12ToggleTime = 0.1f;
        float shot12ToggleTimeTrack;

        public float shot13Time = 1.0f;
        float shot13TimeTrack;

        public float shot14Time = 0.6f;
        float shot14TimeTrack;
        bool shot14isUp = false;
        /// <summary>
        /// Never assigned a start value, so it begins at 0. Shot14 therefore flips to the jump
        /// position on its very first frame, then alternates every 0.1 s.
        /// </summary>
        float shot14ToggleTime;
        float shot14ToggleTimeTrack;

        public float shot15Time = 1.0f;
        float shot15TimeTrack;

        public float shot15ATime = 1.5f;
        float shot15ATimeTrack;

        public float shot16Time = 1.0f;
        float shot16TimeTrack;
        bool shot16isUp = false;
        /// <summary>
        /// Also begins at 0, so shot16 raises LaughingHead and the TV on its first frame, then
        /// alternates every 0.1 s.
        /// </summary>
        float shot16ToggleTime;
        float shot16ToggleTimeTrack;

        public float shot17Time = 0.6f;
        float shot17TimeTrack;

        public float shot18Time = 17;
        float shot18TimeTrack;

        /// <summary>
        /// Per-caption durations for shot18's five lines, selected by changeSubIndex 0 to 4. The
        /// shot ends only when shot18ETime, the last line's timer, runs out. With the defaults the
        /// lines last 1.5 + 1.5 + 4.5 + 6.5 + 3 = 17 s.
        /// </summary>
        public float shot18ATime = 1.5f;
        float shot18ATimeTrack;

        public float shot18BTime = 1.5f;
        float shot18BTimeTrack;

        public float shot18CTime = 4.5f;
        float shot18CTimeTrack;

        public float shot18DTime = 6.5f;
        float shot18DTimeTrack;

        public float shot18ETime = 3f;
        float shot18ETimeTrack;

        float shot18ToggleTime = 0.3f;
        float shot18ToggleTimeTrack;

        /// <summary>
        /// Jump state for shot18. Here jumpToggleTimeTrack is the fixed 0.1 s half-period of a
        /// jump, and jumpToggleTime is the countdown for the current burst.
        /// </summary>
        bool isJump = false;
        private float jumpToggleTime = 0.1f;
        /// <summary>
        /// True while AuroraFront is at its raised position. Each flip back to false lands one
        /// jump.
        /// </summary>
        bool isJumpJump = false;
        private float jumpToggleTimeTrack = 0.1f;
        private float changeSubTime = 2f;
        private int changeSubIndex = 0; // Index to track which subtitle is currently active
        /// <summary>
        /// Cleared whenever changeSubIndex advances, so the next frame starts a fresh jump burst
        /// for the new line.
        /// </summary>
        private bool jumpTriggered = false;
        private int jumpsRemaining = 0;
        /// <summary>
        /// Its five entries match caption indices 0 to 4. changeSubIndex never passes 4, because
        /// the index-4 branch has no increment, so the lookup stays in range.
        /// </summary>
        private int[] jumpsPerSubtitle = new int[] { 2, 2, 6, 8, 6 };
        float changeSubTimeTrack;

        public float shot19Time = 4;
        float shot19TimeTrack;

        /// <summary>
        /// Start fields are read from each object's localPosition in Start. The End, Jump and other
        /// public vectors are set in the inspector and are likewise local positions.
        /// </summary>
        Vector3 flyingAuroraStart;
        public Vector3 flyingAuroraEnd;

        Vector3 LogoStart;
        public Vector3 LogoEnd;

        Vector3 GrassStart;
        public Vector3 GrassEnd;

        Vector3 normalAuroraStart;
        public Vector3 normalAuroraEnd;

        Vector3 moodCrystalStart;
        public Vector3 moodCrystalEnd;
        public Vector3 moodCrystalShot06End;

        Vector3 darkBlueSkyStart;
        public Vector3 darkBlueSkyEnd;

        Vector3 drHollowLeftStart;
        public Vector3 drHollowLeftEnd;
        public Vector3 drHollowLeftEndEnd;

        Vector3 drHollowRightStart;
        public Vector3 drHollowRightEnd;

        /// <summary>
        /// Equals moodCrystalStart. Shot13 puts MoodCrystalRight back there after shots 05 and 06
        /// moved it, shot14 uses it as the rest point, and shot15 lerps away from it.
        /// </summary>
        Vector3 moodCrystalPos;
        public Vector3 drHollowJumpPos;
        public Vector3 moodCrystalRightJump;

        Vector3 auroraNotHappyStart;
        public Vector3 auroraNotHappyEnd;
        Vector3 tvStart;
        public Vector3 tvEnd;
        public Vector3 drHollowRightEndEnd;
        public Vector3 moodCrystalShot15End;
        public Vector3 tvJump;


        Vector3 laughingHeadPos;
        public Vector3 laughingHeadJump;

        Vector3 auroraFrontPos;
        public Vector3 auroraFrontJump;

        /// <summary>
        /// Must run before the first Update. The Track durations and start positions recorded here
        /// are what every lerp and the fade interpolate from. They are taken before any countdown,
        /// so they hold the full inspector values.
        /// </summary>
        public override void Start()
        {
            // The music starts here rather than in a shot, so it also plays during the preTime
            // wait.
            bgmObject.PlayBGM(BGM);

            skip = false;
            // This class never re-enables the menus.
            menus.SetActive(false);

            shot01TimeTrack = shot01Time;
            shot02TimeTrack = shot02Time;
            shot03TimeTrack = shot03Time;
            shot04TimeTrack = shot04Time;
            shot04ToggleTimeTrack = shot04ToggleTime;
            shot05TimeTrack = shot05Time;
            shot06TimeTrack = shot06Time;
            shot07TimeTrack = shot07Time;
            shot07Check = false;
            shot08TimeTrack = shot08Time;
            shot08ATimeTrack = shot08ATime;
            shot09TimeTrack = shot09Time;
            shot09isLeft = true;
            shot09ToggleTimeTrack = shot09ToggleTime;
            shot10TimeTrack = shot10Time;
            shot11TimeTrack = shot11Time;
            shot12TimeTrack = shot12Time;
            shot12isLeft = true;
            shot12ToggleTimeTrack = shot12ToggleTime;
            shot13TimeTrack = shot13Time;
            shot14TimeTrack = shot14Time;
            shot15TimeTrack = shot15Time;
            shot15ATimeTrack = shot15ATime;
            shot16TimeTrack = shot16Time;
            shot16ToggleTimeTrack = shot16ToggleTime;
            shot17TimeTrack = shot17Time;
            shot18TimeTrack = shot18Time;
            shot18ATimeTrack = shot18ATime;
            shot18BTimeTrack = shot18BTime;
            shot18CTimeTrack = shot18CTime;
            shot18DTimeTrack = shot18DTime;
            shot18ETimeTrack = shot18ETime;
            shot18ToggleTimeTrack = shot18ToggleTime;
            jumpToggleTimeTrack = jumpToggleTime;
            isJump = false;
            isJumpJump = false;
            changeSubTimeTrack = changeSubTime;
            shot19TimeTrack = shot19Time;

            // Each start position is built as a new Vector3 now, so later moves of the same object
            // leave these lerp origins unchanged.
            flyingAuroraStart = new Vector3(FlyingAurora.transform.localPosition.x, FlyingAurora.transform.localPosition.y, FlyingAurora.transform.localPosition.z);
            normalAuroraStart = new Vector3(NormalAurora.transform.localPosition.x, NormalAurora.transform.localPosition.y, NormalAurora.transform.localPosition.z);

            // The crystal's origin comes from MoodCrystalRight only; MoodCrystalLeft is only ever
            // shown or hidden, never moved.
            moodCrystalStart = new Vector3(MoodCrystalRight.transform.localPosition.x, MoodCrystalRight.transform.localPosition.y, MoodCrystalRight.transform.localPosition.z);
            LogoStart = new Vector3(Logo.transform.localPosition.x, Logo.transform.localPosition.y, Logo.transform.localPosition.z);
            GrassStart = new Vector3(Grass.transform.localPosition.x, Grass.transform.localPosition.y, Grass.transform.localPosition.z);

            darkBlueSkyStart = new Vector3(DarkBlueSky.transform.localPosition.x, DarkBlueSky.transform.localPosition.y, DarkBlueSky.transform.localPosition.z);
            drHollowLeftStart = new Vector3(DrHollowLeft.transform.localPosition.x, DrHollowLeft.transform.localPosition.y, DrHollowLeft.transform.localPosition.z);

            drHollowRightStart = new Vector3(DrHollowRight.transform.localPosition.x, DrHollowRight.transform.localPosition.y, DrHollowRight.transform.localPosition.z);

            moodCrystalPos = moodCrystalStart;

            auroraNotHappyStart = new Vector3(AuroraNotHappy.transform.localPosition.x, AuroraNotHappy.transform.localPosition.y, AuroraNotHappy.transform.localPosition.z);
            tvStart = new Vector3(TV.transform.localPosition.x, TV.transform.localPosition.y, TV.transform.localPosition.z);


            laughingHeadPos = new Vector3(LaughingHead.transform.localPosition.x, LaughingHead.transform.localPosition.y, LaughingHead.transform.localPosition.z);

            auroraFrontPos = new Vector3(AuroraFront.transform.localPosition.x, AuroraFront.transform.localPosition.y, AuroraFront.transform.localPosition.z);


        }

        /// <summary>
        /// Each frame at most one shot branch runs: the chain picks the first countdown still above
        /// zero. Shots therefore play strictly in chain order, and changing one duration shifts
        /// everything after it. A branch uses its timer and then decrements it in the same frame;
        /// once the timer reaches zero or below, the next frame falls through to the following
        /// shot.
        /// </summary>
        public override void Update()
        {
            // Skip Cut Scene
            if (Input.GetKeyDown(KeyCode.Escape) && !skip)
            {
                // Setting skip here sends this same frame straight to the outer else branch.
                skip = true;
            }
            if (!skip)
            {
                if (preTime > 0)
                {
                    preTime -= Time.deltaTime;
                }
                else if (shot01Time > 0f)
                {
                    // Shot01 slides the flying aurora and the logo together, using the same
                    // progress value.
                    FlyingAurora.transform.localPosition = Vector3.Lerp(flyingAuroraStart, flyingAuroraEnd, (shot01TimeTrack - shot01Time) / shot01TimeTrack);
                    Logo.transform.localPosition = Vector3.Lerp(LogoStart, LogoEnd, (shot01TimeTrack - shot01Time) / shot01TimeTrack);
                    shot01Time -= Time.deltaTime;
                }
                else if (shot02Time > 0f)
                {
                    Grass.transform.localPosition = Vector3.Lerp(GrassStart, GrassEnd, (shot02TimeTrack - shot02Time) / shot02TimeTrack);
                    shot02Time -= Time.deltaTime;
                }
                else if (shot03Time > 0f)
                {
                    // Shot03 holds the first caption and reveals NormalAurora and the Escape hint.
                    // The SetActive and text calls simply repeat each frame.
                    if (!playNarratorVoice1)
                    {
                        audioSource.PlayOneShot(narratorVoice1);
                        playNarratorVoice1 = true;
                    }
                    EscText.SetActive(true);
                    Subtitle1.text = "This is Aurora!";
                    NormalAurora.SetActive(true);
                    shot03Time -= Time.deltaTime;
                }
                else if (shot04Time > 0f)
                {
                    if (!playNarratorVoice2)
                    {
                        audioSource.PlayOneShot(narratorVoice2);
                        playNarratorVoice2 = true;
                    }
                    Subtitle1.text = "She is the Protector of the Mood Crystal that";
                    Subtitle2.text = "controls all moods.";
                    // The timer is decremented before the check, so the first flip lands when the
                    // initial 0.1 s runs out. Each later flip is 0.2 s apart: with the default 1.0
                    // s shot, flips happen at about 0.1, 0.3, 0.5, 0.7 and 0.9 s.
                    shot04ToggleTime -= Time.deltaTime;
                    if (shot04ToggleTime <= 0f)
                    {
                        isFirstCase = !isFirstCase;
                        if (isFirstCase)
                        {
                            MoodCrystalLeft.SetActive(false);
                            MoodCrystalRight.SetActive(true);
                            HappyLeft.SetActive(false);
                            HappyRight.SetActive(true);
                            SadLeft.SetActive(true);
                            SadRight.SetActive(false);
                            AngryLeft.SetActive(true);
                            AngryRight.SetActive(false);
                            shot04ToggleTime = 0.2f;
                        }
                        else
                        {
                            MoodCrystalLeft.SetActive(true);
                            MoodCrystalRight.SetActive(false);
                            HappyLeft.SetActive(true);
                            HappyRight.SetActive(false);
                            SadLeft.SetActive(false);
                            SadRight.SetActive(true);
                            AngryLeft.SetActive(false);
                            AngryRight.SetActive(true);
                            shot04ToggleTime = 0.2f;
                        }
                    }
                    shot04Time -= Time.deltaTime;
                }
                else if (shot05Time > 0f)
                {

                    // Shot05 leaves only MoodCrystalRight visible and clears both captions. It
                    // then moves NormalAurora and the crystal with the same progress value.
                    HappyLeft.SetActive(false);
                    HappyRight.SetActive(false);
                    SadLeft.SetActive(false);
                    SadRight.SetActive(false);
                    AngryLeft.SetActive(false);
                    AngryRight.SetActive(false);
                    MoodCrystalLeft.SetActive(false);
                    MoodCrystalRight.SetActive(true);
                    Subtitle1.text = "";
                    Subtitle2.text = "";
                    NormalAurora.transform.localPosition = Vector3.Lerp(normalAuroraStart, normalAuroraEnd, (shot05TimeTrack - shot05Time) / shot05TimeTrack);
                    MoodCrystalRight.transform.localPosition = Vector3.Lerp(moodCrystalStart, moodCrystalEnd, (shot05TimeTrack - shot05Time) / shot05TimeTrack);
                    shot05Time -= Time.deltaTime;
                }
                else if (shot06Time > 0f)
                {
                    // Shot06 continues the crystal from moodCrystalEnd, where shot05's slide ends,
                    // to moodCrystalShot06End.
                    MoodCrystalRight.transform.localPosition = Vector3.Lerp(moodCrystalEnd, moodCrystalShot06End, (shot06TimeTrack - shot06Time) / shot06TimeTrack);
                    shot06Time -= Time.deltaTime;
                }
                else if (shot07Time > 0f)
                {
                    if (!playNarratorVoice3)
                    {
                        audioSource.PlayOneShot(narratorVoice3);
                        playNarratorVoice3 = true;
                    }
                    Subtitle1.text = "She can switch moods using the Mood Controller,";
                    Subtitle2.text = "where the Mood Crystal is stored.";
                    if (!shot07Check)
                    {
                        MoodCrystalRight.SetActive(false);
                        MoodControllerRight.SetActive(true);
                        shot07Check = true;
                    }
                    // The windows are by remaining time. With the default 0.6 s, roughly the first
                    // 0.2 s shows MoodControllerRight, the next 0.2 s MoodControllerLeft, and the
                    // last 0.2 s MoodControllerRightSmall.
                    if (shot07Time < 0.4f && shot07Time > 0.2f)
                    {
                        MoodControllerRight.SetActive(false);
                        MoodControllerLeft.SetActive(true);
                    }
                    else if (shot07Time < 0.2f)
                    {
                        MoodControllerLeft.SetActive(false);
                        MoodControllerRightSmall.SetActive(true);
                    }
                    shot07Time -= Time.deltaTime;
                }
                else if (shot08Time > 0f)
                {
                    Subtitle2.text = "";
                    // This nested timer drives the sky and DrHollowLeft slide. Once it hits zero
                    // it stops being decremented and the slide stays finished.
                    if (shot08ATime > 0f)
                    {
                        DarkBlueSky.transform.localPosition = Vector3.Lerp(darkBlueSkyStart, darkBlueSkyEnd, (shot08ATimeTrack - shot08ATime) / shot08ATimeTrack);
                        DrHollowLeft.transform.localPosition = Vector3.Lerp(drHollowLeftStart, drHollowLeftEnd, (shot08ATimeTrack - shot08ATime) / shot08ATimeTrack);
                        shot08ATime -= Time.deltaTime;
                    }
                    // After 0.7 s of the default 1.5 s slide (0.8 s left), NormalAurora is swapped
                    // for AuroraClone. The test stays true afterwards, so the swap just repeats
                    // each frame.
                    if (shot08ATime < 0.8f)
                    {
                        NormalAurora.SetActive(false);
                        AuroraClone.SetActive(true);
                    }
                    // With shot08TimeTrack at 3, narratorVoice4 and its caption cover remaining
                    // times from 3 down to 1.5 s, and narratorVoice5 covers the rest.
                    if (shot08Time > (shot08TimeTrack / 2f))
                    {
                        if (!playNarratorVoice4)
                        {
                            audioSource.PlayOneShot(narratorVoice4);
                            playNarratorVoice4 = true;
                        }
                        Subtitle1.text = "But the Mood Crystal isn't safe ...";
                    }
                    else
                    {
                        if (!playNarratorVoice5)
                        {
                            audioSource.PlayOneShot(narratorVoice5);
                            playNarratorVoice5 = true;
                        }
                        Subtitle1.text = "... because of Dr. Hollow.";
                    }
                    MoodControllerRightSmall.SetActive(false);
                    shot08Time -= Time.deltaTime;
                }
                else if (shot09Time > 0)
                {
                    if (!playNarratorVoice6)
                    {
                        audioSource.PlayOneShot(narratorVoice6);
                        playNarratorVoice6 = true;
                    }
                    Subtitle1.text = "Dr. Hollow despises moods.";
                    // The check runs before the decrement, so the first flip waits for the initial
                    // 0.1 s and later ones come every 0.15 s.
                    if (shot09ToggleTime <= 0)
                    {
                        shot09isLeft = !shot09isLeft;
                        if (shot09isLeft)
                        {
                            MonoLeft.SetActive(true);
                            MonoRight.SetActive(false);
                            shot09ToggleTime = 0.15f;
                        }
                        else
                        {
                            MonoLeft.SetActive(false);
                            MonoRight.SetActive(true);
                            shot09ToggleTime = 0.15f;
                        }
                    }
                    shot09ToggleTime -= Time.deltaTime;
                    shot09Time -= Time.deltaTime;
                }
                else if (shot10Time > 0f)
                {
                    // Shot10 hides the Mono sprites left over from shot09. It then slides
                    // DrHollowLeft from drHollowLeftEnd, where shot08A's slide ends, on to
                    // drHollowLeftEndEnd.
                    MonoLeft.SetActive(false);
                    MonoRight.SetActive(false);
                    if (!playNarratorVoice7)
                    {
                        audioSource.PlayOneShot(narratorVoice7);
                        playNarratorVoice7 = true;
                    }
                    Subtitle1.text = "One day ,  he left ...";
                    DrHollowLeft.transform.localPosition = Vector3.Lerp(drHollowLeftEnd, drHollowLeftEndEnd, (shot10TimeTrack - shot10Time) / shot10TimeTrack);
                    shot10Time -= Time.deltaTime;
                }
                else if (shot11Time > 0f)
                {
                    if (!playNarratorVoice8)
                    {
                        audioSource.PlayOneShot(narratorVoice8);
                        playNarratorVoice8 = true;
                    }
                    Subtitle1.text = "... and came back victorious in his villainous plan.";
                    // drHollowRightEnd, the end of this slide, is the rest point that shots 14 and
                    // 15 use for DrHollowRight.
                    DrHollowRight.transform.localPosition = Vector3.Lerp(drHollowRightStart, drHollowRightEnd, (shot11TimeTrack - shot11Time) / shot11TimeTrack);
                    shot11Time -= Time.deltaTime;
                }
                else if (shot12Time > 0f)
                {
                    // This caption is written only inside the guard, so it stays until
                    // narratorVoice10's caption replaces it. The 2.5 s threshold is seconds
                    // remaining, not a fraction of the shot: with a 4 s shot, the narrator line
                    // starts 1.5 s in.
                    if (!playVoiceLine1)
                    {
                        audioSource.PlayOneShot(voiceline1);
                        playVoiceLine1 = true;
                        Subtitle1.text = "(Dr. Hollow: hahahaha!)";
                    }
                    if (shot12Time < 2.5f)
                    {

                        if (!playNarratorVoice10)
                        {
                            audioSource.PlayOneShot(narratorVoice10);
                            playNarratorVoice10 = true;
                            Subtitle1.text = "The moods are now under his control...";
                        }
                    }
                    if (shot12ToggleTime <= 0f)
                    {
                        shot12isLeft = !shot12isLeft;
                        if (shot12isLeft)
                        {
                            MonoLeft.SetActive(true);
                            MonoRight.SetActive(false);
                            HappyLeft.SetActive(true);
                            HappyRight.SetActive(false);
                            SadLeft.SetActive(false);
                            SadRight.SetActive(true);
                            AngryLeft.SetActive(false);
                            AngryRight.SetActive(true);
                            shot12ToggleTime = 0.15f;
                        }
                        else
                        {
                            MonoLeft.SetActive(false);
                            MonoRight.SetActive(true);
                            HappyLeft.SetActive(false);
                            HappyRight.SetActive(true);
                            SadLeft.SetActive(true);
                            SadRight.SetActive(false);
                            AngryLeft.SetActive(true);
                            AngryRight.SetActive(false);
                            shot12ToggleTime = 0.15f;
                        }
                    }
                    shot12ToggleTime -= Time.deltaTime;
                    shot12Time -= Time.deltaTime;
                }
                else if (shot13Time > 0f)
                {
                    // Shot13 clears every flicker sprite left by shot12 and shows the crystal
                    // again at moodCrystalPos.
                    MonoLeft.SetActive(false);
                    MonoRight.SetActive(false);
                    HappyLeft.SetActive(false);
                    HappyRight.SetActive(false);
                    SadLeft.SetActive(false);
                    SadRight.SetActive(false);
                    AngryLeft.SetActive(false);
                    AngryRight.SetActive(false);
                    MoodCrystalRight.SetActive(true);
                    if (!playNarratorVoice11)
                    {
                        audioSource.PlayOneShot(narratorVoice11);
                        playNarratorVoice11 = true;
                    }
                    MoodCrystalRight.transform.localPosition = moodCrystalPos;
                    Subtitle1.text = "... because he successfully stole the ";
                    Subtitle2.text = "Mood Crystal from Aurora.";
                    shot13Time -= Time.deltaTime;
                }
                else if (shot14Time > 0f)
                {
                    if (shot14ToggleTime <= 0f)
                    {
                        shot14isUp = !shot14isUp;
                        if (shot14isUp)
                        {
                            // Up and down positions are absolute, not offsets, so each landing
                            // puts DrHollowRight back exactly at drHollowRightEnd.
                            DrHollowRight.transform.localPosition = drHollowJumpPos;
                            MoodCrystalRight.transform.localPosition = moodCrystalRightJump;
                            shot14ToggleTime = 0.1f;
                        }
                        else
                        {
                            DrHollowRight.transform.localPosition = drHollowRightEnd;
                            MoodCrystalRight.transform.localPosition = moodCrystalPos;
                            shot14ToggleTime = 0.1f;
                        }
                    }
                    shot14ToggleTime -= Time.deltaTime;
                    shot14Time -= Time.deltaTime;
                }
                else if (shot15Time > 0f)
                {
                    if (!playVoiceLine2)
                    {
                        audioSource.PlayOneShot(voiceline2);
                        playVoiceLine2 = true;
                        Subtitle1.text = "(A: Nooooo!)";
                        Subtitle2.text = "";
                    }
                    // These thresholds are also seconds remaining. With a 12 s shot,
                    // narratorVoice13 starts 3.5 s in and narratorVoice14 starts 8 s in; the later
                    // check overwrites the caption set by the earlier one.
                    if (shot15Time < 8.5f)
                    {

                        if (!playNarratorVoice13)
                        {
                            audioSource.PlayOneShot(narratorVoice13);
                            playNarratorVoice13 = true;
                        }
                        Subtitle1.text = "Aurora isn't going to let this slide.";
                        Subtitle2.text = " She runs after him.";
                    }
                    if (shot15Time < 4f)
                    {
                        if (!playNarratorVoice14)
                        {
                            audioSource.PlayOneShot(narratorVoice14);
                            playNarratorVoice14 = true;
                        }

                        Subtitle1.text = "He rushes to the TV and enters it  ,  locking Aurora out.";
                        Subtitle2.text = "";
                    }
                    // This uses shot15ATime's progress, which stays at 0 until the block below
                    // starts counting it down. AuroraNotHappy therefore holds at
                    // auroraNotHappyStart for the first 20% of the shot.
                    AuroraNotHappy.transform.localPosition = Vector3.Lerp(auroraNotHappyStart, auroraNotHappyEnd, (shot15ATimeTrack - shot15ATime) / shot15ATimeTrack);
                    // Dividing by 1.25 starts the chase 20% into the shot: for a 10 s shot, once
                    // less than 8 s remain.
                    if (shot15Time < (shot15TimeTrack / 1.25f))
                    {
                        MoodCrystalRight.transform.localPosition = Vector3.Lerp(moodCrystalPos, moodCrystalShot15End, (shot15ATimeTrack - shot15ATime) / shot15ATimeTrack);
                        DrHollowRight.transform.localPosition = Vector3.Lerp(drHollowRightEnd, drHollowRightEndEnd, (shot15ATimeTrack - shot15ATime) / shot15ATimeTrack);
                        TV.transform.localPosition = Vector3.Lerp(tvStart, tvEnd, (shot15ATimeTrack - shot15ATime) / shot15ATimeTrack);
                        shot15ATime -= Time.deltaTime;
                    }

                    // When the chase timer runs out, DrHollowRight and the crystal are hidden and
                    // LaughingHead takes their place for the rest of the shot.
                    if (shot15ATime <= 0f)
                    {
                        DrHollowRight.SetActive(false);
                        MoodCrystalRight.SetActive(false);
                        LaughingHead.SetActive(true);
                    }
                    shot15Time -= Time.deltaTime;
                }
                else if (shot16Time > 0f)
                {
                    if (!playVoiceLine4)
                    {
                        audioSource.PlayOneShot(voiceline4);
                        playVoiceLine4 = true;
                    }
                    Subtitle1.text = "\"You will never catch me!\" Dr.Hollow laughs.";
                    Subtitle2.text = "";
                    // The 3.5 s and 2 s thresholds for the laugh and for narratorVoice17 are
                    // seconds remaining, as in shot15.
                    if (shot16Time < 3.5f)
                    {

                        if (!playDrLaugh)
                        {
                            audioSource.PlayOneShot(drLaugh);
                            playDrLaugh = true;
                        }
                    }
                    if (shot16Time < 2f)
                    {
                        if (!playNarratorVoice17)
                        {
                            audioSource.PlayOneShot(narratorVoice17);
                            playNarratorVoice17 = true;
                        }
                    }
                    if (shot16ToggleTime <= 0f)
                    {
                        shot16isUp = !shot16isUp;
                        if (shot16isUp)
                        {
                            // LaughingHead and the TV bounce together between fixed jump and rest
                            // positions. The TV rests at tvEnd, where shot15 moved it.
                            LaughingHead.transform.localPosition = laughingHeadJump;
                            TV.transform.localPosition = tvJump;
                            shot16ToggleTime = 0.1f;
                        }
                        else
                        {
                            LaughingHead.transform.localPosition = laughingHeadPos;
                            TV.transform.localPosition = tvEnd;
                            shot16ToggleTime = 0.1f;
                        }
                    }
                    shot16ToggleTime -= Time.deltaTime;
                    shot16Time -= Time.deltaTime;
                }
                else if (shot17Time > 0f)
                {
                    // All three shrink checks run each frame. With the default 0.6 s, the first
                    // frame already passes the 1 s and 0.75 s tests and goes straight to
                    // LaughingHeadSmaller; about 0.1 s later the 0.5 s test hides it.
                    if (shot17Time < 1f)
                    {
                        LaughingHead.SetActive(false);
                        LaughingHeadSmall.SetActive(true);
                    }
                    if (shot17Time < 0.75f)
                    {
                        LaughingHeadSmall.SetActive(false);
                        LaughingHeadSmaller.SetActive(true);
                    }
                    if (shot17Time < 0.50f)
                    {
                        LaughingHeadSmaller.SetActive(false);
                    }
                    if (!playNarratorVoice18)
                    {
                        audioSource.PlayOneShot(narratorVoice18);
                        playNarratorVoice18 = true;
                    }
                    Subtitle1.text = "With that ,  Dr. Hollow disappears into the TV.";
                    shot17Time -= Time.deltaTime;
                }
                else if (shot18ETime > 0f)
                {
                    // Shot18 removes the TV and the unhappy Aurora and shows AuroraFront. It then
                    // steps through five caption lines, each starting together with its own burst
                    // of jumps.
                    TV.SetActive(false);
                    AuroraNotHappy.SetActive(false);
                    AuroraFront.SetActive(true);

                    // Jump logic before each subtitle
                    if (!jumpTriggered && jumpsPerSubtitle[changeSubIndex] > 0)
                    {
                        // A burst is set up once per caption. jumpsRemaining comes from the table,
                        // and the time budget is two half-periods per jump: 6 jumps × 2 × 0.1 s =
                        // 1.2 s.
                        isJump = true;
                        jumpsRemaining = jumpsPerSubtitle[changeSubIndex];
                        jumpToggleTime = jumpToggleTimeTrack * jumpsRemaining * 2;
                        shot18ToggleTime = shot18ToggleTimeTrack;
                        jumpTriggered = true;
                    }

                    if (isJump && jumpsRemaining > 0)
                    {
                        if (jumpToggleTime > 0)
                        {
                            // The test passes when the countdown has just come within one frame of
                            // a multiple of 0.1 s, so AuroraFront moves up or down roughly every
                            // 0.1 s. At frame times of 0.1 s or more it passes on every frame.
                            if (jumpToggleTime % jumpToggleTimeTrack <= Time.deltaTime)
                            {
                                isJumpJump = !isJumpJump;
                                if (isJumpJump)
                                {
                                    AuroraFront.transform.localPosition = auroraFrontJump;
                                }
                                else
                                {
                                    AuroraFront.transform.localPosition = auroraFrontPos;
                                    // Only the landing counts, so one jump is an up-and-down pair.
                                    jumpsRemaining--;
                                }
                            }
                            jumpToggleTime -= Time.deltaTime;
                        }
                        else
                        {
                            // When the time budget is used up, the burst ends whatever
                            // jumpsRemaining still holds.
                            isJump = false;
                        }
                    }

                    // Subtitles
                    if (!playVoiceLine3)
                    {
                        // voiceline3 plays once for the whole shot, not once per caption.
                        audioSource.PlayOneShot(voiceline3);
                        playVoiceLine3 = true;
                    }
                    if (changeSubIndex == 0)
                    {
                        Subtitle1.text = "\"Hey you! Sandy , right?\"";
                        Subtitle2.text = "";

                        // When this caption's timer reaches zero, the index advances and the next
                        // caption gets its own jump burst on the following frame. The timer is
                        // still decremented on that frame, but nothing reads it afterwards.
                        if (shot18ATime <= 0f)
                        {
                            changeSubIndex++;
                            jumpTriggered = false; // Reset jumpTriggered for subsequent jumps
                        }
                        shot18ATime -= Time.deltaTime;
                    }
                    else if (changeSubIndex == 1)
                    {
                        Subtitle1.text = "\"I need your help!\"";
                        Subtitle2.text = "";

                        if (shot18BTime <= 0f)
                        {
                            changeSubIndex++;
                            jumpTriggered = false; // Reset jumpTriggered for subsequent jumps
                        }
                        shot18BTime -= Time.deltaTime;
                    }
                    else if (changeSubIndex == 2)
                    {
                        Subtitle1.text = "\"I can't go into your world ,  so I'll need you";
                        Subtitle2.text = "to take down Dr. Hollow\"";

                        if (shot18CTime <= 0f)
                        {
                            changeSubIndex++;
                            jumpTriggered = false; // Reset jumpTriggered for subsequent jumps
                        }
                        shot18CTime -= Time.deltaTime;
                    }
                    else if (changeSubIndex == 3)
                    {
                        Subtitle1.text = "\"Here ,  take my mood controller. Use it to defeat";
                        Subtitle2.text = "him and restore all the moods back to the world!\"";

                        if (shot18DTime <= 0f)
                        {
                            changeSubIndex++;
                            jumpTriggered = false; // Reset jumpTriggered for subsequent jumps
                        }
                        shot18DTime -= Time.deltaTime;
                    }
                    else if (changeSubIndex == 4)
                    {
                        // The last caption has no advance step. The shot ends when shot18ETime
                        // reaches zero and the outer condition fails.
                        Subtitle1.text = "\"Come to the TV if you have any questions along your journey!\"";
                        Subtitle2.text = "";
                        shot18ETime -= Time.deltaTime;
                    }

                    shot18ToggleTime -= Time.deltaTime;
                    shot18Time -= Time.deltaTime;
                }
                else if (shot19Time > 0)
                {
                    Subtitle1.text = "";
                    Subtitle2.text = "";
                    // Alpha rises linearly from 0 toward 1: with shot19Time 4, after 1 s the
                    // remaining 3 gives 1 − 0.75 = 0.25. Clamp01 keeps the value within 0 to 1.
                    float alpha = Mathf.Clamp01(1f - shot19Time/shot19TimeTrack);
                    CutSceneFade.color = new Color(0,0,0,alpha);
                    shot19Time -= Time.deltaTime;
                }
                else
                {
                    // Reached once every timer is spent. Like the skip branch, it runs again on
                    // each later frame.
                    SceneManager.SetActiveScene("untitled");
                }
            }
            else
            {
                // Escape leads here starting from the same frame it is pressed.
                SceneManager.SetActiveScene("untitled");
            }
        }
    }
}
