// Lvl1CutsceneManager.cs

using System.Numerics;

namespace Borealis
{
    /// <summary>
    /// Plays the level-one intro cutscene as a chain of timed stages inside Update. Each stage has
    /// a public countdown that is lowered by frame time, and a private Track copy of its starting
    /// length; the first stage whose countdown is still positive runs, so exactly one stage runs
    /// per frame. The lerp fraction (Track minus remaining) divided by Track goes from 0 toward 1:
    /// with a 3 second stage, after 0.75 s the remaining time is 2.25 and the fraction is 0.25. The
    /// script moves its own game object as the camera rig, and also moves CutsceneCamera and the
    /// actors. Pressing Enter jumps to the end state.
    /// </summary>
    public class Lvl1CutsceneManager : MonoBehaviour
    {
        //objects to access
        public GameObject CutsceneCamera = null;
        public GameObject PlayerCamera = null;
        public GameObject DrHollow = null;
        public GameObject Rat = null;
        public GameObject Door = null;
        public GameObject ExitDoor = null;
        public GameObject RatToHide = null;
        public ThirdPersonController TPC = null;
        public GameObject HUD = null;
        public GameObject Sub1 = null;
        public GameObject Sub2 = null;

        //fade in, fade out variables
        public SpriteRenderer CutSceneFade;
        /// <summary>
        /// Seconds each half of a fade takes, from clear to black and from black to clear.
        /// </summary>
        public float fadeTime = 0.5f;
        /// <summary>
        /// Seconds the screen is held fully black between the two halves.
        /// </summary>
        public float hangTime = 0.5f;
        private float fadeTimer = 0f;
        private float hangTimer = 0f;
        private bool isFading = false;
        private bool isFadeIn = true;
        
        public float rotCamera01Time = 3f;
        /// <summary>
        /// Start copies each public duration into its Track field but never restores the public
        /// fields, so after the cutscene has run they stay at or below zero.
        /// </summary>
        private float rotCamera01TimeTrack = 3f;
        /// <summary>
        /// Target local rotation of the rig for the first stage, treated as Euler angles and lerped
        /// component by component.
        /// </summary>
        public Vector3 rotCamera01 = new Vector3(-75.47f, -67.21f, 79.30f);
        public Vector3 moveEndCamera01 = new Vector3(51.7f, -171.49f, -233.24f);

        /// <summary>
        /// The rig's local rotation captured in Start; it is where the first stage's rotation
        /// starts.
        /// </summary>
        private Vector3 startRot;
        public float zoomCamera02Time = 2f;
        private float zoomCamera02TimeTrack = 2f;
        /// <summary>
        /// In the second stage the rig is pinned here with MgrRotation02 while the camera slides
        /// from the rig's local origin out to CameraFinalPosition02.
        /// </summary>
        public Vector3 MgrPosition02 = new Vector3(93.03f, 5.51f, -528.83f);
        public Vector3 MgrRotation02 = new Vector3(-17.80f, -90.0f, 4.21f);
        public Vector3 CameraRotation02 = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 CameraFinalPosition02 = new Vector3(0.0f, 0.0f, -9.61f);

        //moving camera when looking at Hollow and Rat variables
        private Vector3 moveStartCamera01;

        //Dr. Hollow moving variables
        public float DrHollowWalkTime01 = 2f;
        private float DrHollowWalkTimeTrack01 = 2f;
        /// <summary>
        /// End of Dr. Hollow's first walk and start of his second.
        /// </summary>
        public Vector3 DrHollowMidPos = new Vector3(0f, 0f, 0f);
        private Vector3 DrHollowStartPos;

        //opening door rotation variables
        public float DoorRotateTime01 = 0.5f;
        private float DoorRotateTimeTrack01 = 0.5f;
        /// <summary>
        /// Open pose of the door; the opening stage lerps to it and the closing stage lerps back to
        /// the pose captured in Start.
        /// </summary>
        public Vector3 DoorRot = new Vector3(0f, 0f, 0f);
        public Vector3 DoorPos = new Vector3(163.36f, -11.1f, -534.88f);
        private Vector3 DoorStartRot;
        private Vector3 DoorStartPos;

        //second Dr. Hollow moving variables
        public float DrHollowWalkTime02 = 2f;
        private float DrHollowWalkTimeTrack02 = 2f;
        public Vector3 DrHollowEndPos = new Vector3(0f, 0f, 0f);

        //closing door rotation variables
        public float DoorRotateTime02 = 0.5f;
        private float DoorRotateTimeTrack02 = 0.5f;

        //second Rat moving variables
        public float RatWalkTime01 = 2f;
        private float RatWalkTimeTrack01 = 2f;
        /// <summary>
        /// End of the rat's first walk; shot 8A starts the rat from here again.
        /// </summary>
        public Vector3 RatEndPos = new Vector3(0f, 0f, 0f);
        private Vector3 RatStartPos;

        //camera panning move from Hollow to Guard
        public float panCamera03Time = 12f;
        /// <summary>
        /// The pan stage only turns the rig from MgrRotation03 to MgrFinalRotation03; the rig and
        /// camera positions are fixed for the whole stage.
        /// </summary>
        private float panCamera03TimeTrack = 12f;
        public Vector3 MgrPosition03 = new Vector3(204.23f, -1.56f, -527.10f);
        public Vector3 MgrRotation03 = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 MgrFinalRotation03 = new Vector3(0.0f, -179f, 0.0f);
        public Vector3 CameraRotation03 = new Vector3(-28.2f, 39.4f, 0f);
        public Vector3 CameraPosition03 = new Vector3(6.15f, 19.9f, 26.34f);

        //voice lines
        public AudioClip voiceline1;
        public AudioClip voiceline2;
        public AudioClip voiceline3;
        public AudioClip voiceline4;
        public AudioSource audioSource = null;
        /// <summary>
        /// Counts down only during the pan stage, and voice line two waits for it to drop below
        /// zero. With the defaults the pan lasts 12 s, this reaches about -3, and line two starts
        /// on the first frame of the next stage. A pan shorter than this value would leave it
        /// positive, and line two would not play.
        /// </summary>
        public float voiceline1Time = 9f;
        /// <summary>
        /// Start also resets this to 6; nothing in Update reads it.
        /// </summary>
        public float voiceline3Time = 6f;
        /// <summary>
        /// One-shot guards, so that each voice line is started once even though its stage runs for
        /// many frames.
        /// </summary>
        private bool PlayedVoiceLine01 = false;
        private bool PlayedVoiceLine02 = false;
        private bool PlayedVoiceLine03 = false;



        public float zoomCamera04Time = 6f;
        private float zoomCamera04TimeTrack = 6f;
        public Vector3 MgrPosition04 = new Vector3(233.83f, 27.74f, -525.8f);
        /// <summary>
        /// Fixed rig rotation for the fourth stage, while the camera slides out from the rig's
        /// origin as in the second stage.
        /// </summary>
        public Vector3 MgrRotation04 = new Vector3(0.0f, 90.0f, 27.7f); //0 90 27.7
        public Vector3 CameraRotation04 = new Vector3(0.0f, 0.0f, 0.0f);
        public Vector3 CameraFinalPosition04 = new Vector3(0.0f, 0.0f, -9.61f);

        /// <summary>
        /// Guards the one-time setup of shot 7 on its first frame.
        /// </summary>
        private bool startedShot07 = false;
        public Vector3 S07DrHollowDir = new Vector3(0f, 180f, 0f);
        public Vector3 S07DrHollowPosMid = new Vector3(205.7f, -11.1f, -544f);
        public Vector3 S07DrHollowPosEnd = new Vector3(205.7f, -11.1f, -570f);

        private Vector3 S07DrHollowStartPos;
        /// <summary>
        /// Captured from the exit door in Start; the rotation is captured again when shot 7 begins.
        /// </summary>
        private Vector3 S07ExitDoorStartRot = new Vector3(0f, 0f, 0f);
        private Vector3 S07ExitDoorStartPos = new Vector3(0f, 0f, 0f);
        public Vector3 S07ExitDoorEndRot = new Vector3(0f, 0f, 0f);
        public Vector3 S07ExitDoorEndPos = new Vector3(193f, -11.1f, -559f);

        public Vector3 S07CameraShotPos = new Vector3(185.6f, 25.3f, -495.3f);
        public Vector3 S07CameraShotAngle = new Vector3(-31, -35.3f, -496);
        public float Shot07MidTimer = 1f;
        /// <summary>
        /// Duration of Dr. Hollow's walk to S07DrHollowPosMid; the exit door opens after it and
        /// closes after the second walk.
        /// </summary>
        private float Shot07MidTimerTrack = 1f;

        public float S07ExitDoorRotateTime = 0.5f;
        private float S07ExitDoorRotateTimeTrack = 0.5f;
        public float S07ExitDoorCloseRotateTime = 0.5f;
        private float S07ExitDoorCloseRotateTimeTrack = 0.5f;

        public float Shot07EndTimer = 1f;
        private float Shot07EndTimerTrack = 1f;

        public float Shot08ATimer = 4f;
        /// <summary>
        /// Shot 8A moves the rat from RatEndPos to S08ARatEndPos under a fixed rig pose.
        /// </summary>
        private float Shot08ATimerTrack = 4f;
        public Vector3 S08ACameraShotPos = new Vector3(110f, 74f, -453.6f);
        public Vector3 S08ACameraShotPAngle = new Vector3(-50f, 0f, 0f);
        public Vector3 S08ARatEndPos = new Vector3(91.34f, -6.04f, -527.66f);
        private Vector3 S08ARatStartPos;

        /// <summary>
        /// The transition stages call StartFade and move the rig between shots while the screen
        /// darkens.
        /// </summary>
        public float Shot08AtoBTimer = 0.5f;
        private float Shot08AtoBTimerTrack = 0.5f;

        public float Shot08BTimer = 4f;
        private float Shot08BTimerTrack = 4f;
        public Vector3 S08BCameraShotPos = new Vector3(-13.4f, 70.4f, -436.4f);
        public Vector3 S08BCameraShotPAngle = new Vector3(-34.5f, 0f, 0f);
        /// <summary>
        /// Shot 8B starts the rat from this fixed point rather than from where shot 8A left it.
        /// </summary>
        public Vector3 S08BRatStartPos = new Vector3(36.86f, 10.57f, -536.86f);
        public Vector3 S08BRatEndPos = new Vector3(-59.2f, 10.57f, -536.86f);

        public float Shot08BtoCTimer = 0.5f;
        private float Shot08BtoCTimerTrack = 0.5f;

        public float Shot08CTimer = 4f;
        private float Shot08CTimerTrack = 4f;
        public Vector3 S08CCameraShotPos = new Vector3(-13.4f, 55.8f, -328.3f);
        public Vector3 S08CCameraShotPAngle = new Vector3(-34.5f, 0f, 0f);
        /// <summary>
        /// Start point of the rat in shot 8C; its local rotation is set to S08CRatRot on every
        /// frame of that shot.
        /// </summary>
        public Vector3 S08CRatStartPos = new Vector3(-13.4f, 55.8f, -328.3f);
        public Vector3 S08CRatEndPos = new Vector3(-16.19f, -6.86f, -426.44f);
        public Vector3 S08CRatRot = new Vector3(0f, 0f, 0f);



        public float Shot09Timer = 2f;
        /// <summary>
        /// The last timed shot moves the rig sideways at a fixed rotation with the subtitles shown.
        /// </summary>
        private float Shot09TimerTrack = 2f;
        public Vector3 S09CameraStartShotPos = new Vector3(182.1f, 12.8f, -523.4f);
        public Vector3 S09CameraEndShotPos = new Vector3(189f, 8.9f, -523.4f);
        public Vector3 S09CameraShotRot = new Vector3(-17.5f, -87.1f, 0f);



        /// <summary>
        /// Once true, every later Update runs the end-of-cutscene branch instead of the stages.
        /// </summary>
        private bool skipFunct = false;

        // Start is called before the first frame update
        public override void Start()
        {
            // Player movement and the HUD stay off until the end branch of Update turns them back
            // on.
            GlobalSettings.IsPlayerMovementDisable = true;
            HUD.SetActive(false);

            //voice lines
            PlayedVoiceLine01 = false;
            PlayedVoiceLine02 = false;
            PlayedVoiceLine03 = false;
            // Values set on the component are overwritten with 9 and 6 here.
            voiceline1Time = 9f;
            voiceline3Time = 6f;



             // Each Track copy keeps the full duration as the lerp denominator while the public
             // field counts down.
             zoomCamera04TimeTrack = zoomCamera04Time;
             panCamera03TimeTrack = panCamera03Time;
             rotCamera01TimeTrack = rotCamera01Time;
             zoomCamera02TimeTrack = zoomCamera02Time;
 
             DrHollowWalkTimeTrack01 = DrHollowWalkTime01;
             DoorRotateTimeTrack01 = DoorRotateTime01;
 
             DrHollowWalkTimeTrack02 = DrHollowWalkTime02;
             DoorRotateTimeTrack02 = DoorRotateTime02;
 
           
 
             RatWalkTimeTrack01 = RatWalkTime01;
             
             // Start poses are copied component by component, and the stages lerp from them.
             DrHollowStartPos = new Vector3(DrHollow.transform.localPosition.x, DrHollow.transform.localPosition.y, DrHollow.transform.localPosition.z);
             RatStartPos = new Vector3(Rat.transform.localPosition.x, Rat.transform.localPosition.y, Rat.transform.localPosition.z);
             DoorStartRot = new Vector3(Door.transform.localRotation.x, Door.transform.localRotation.y, Door.transform.localRotation.z);
             DoorStartPos = new Vector3(Door.transform.localPosition.x, Door.transform.localPosition.y, Door.transform.localPosition.z);

             // The rig's starting rotation, used as the first stage's lerp start.
             startRot = new Vector3(gameObject.transform.localRotation.x, gameObject.transform.localRotation.y, gameObject.transform.localRotation.z);

            isFading = false;
            isFadeIn = true;
            fadeTimer = 0f;
            hangTimer = 0f;

             startedShot07 = false;
             S07ExitDoorRotateTimeTrack = S07ExitDoorRotateTime;
             S07ExitDoorCloseRotateTimeTrack = S07ExitDoorCloseRotateTime;
             // The exit door's pose before it opens, used again when it closes.
             S07ExitDoorStartRot = new Vector3(ExitDoor.transform.localRotation.x, ExitDoor.transform.localRotation.y, ExitDoor.transform.localRotation.z);
             S07ExitDoorStartPos = new Vector3(ExitDoor.transform.localPosition.x, ExitDoor.transform.localPosition.y, ExitDoor.transform.localPosition.z);
 
             Shot07MidTimerTrack = Shot07MidTimer;
             Shot07EndTimerTrack = Shot07EndTimer;
 
             Shot08ATimerTrack = Shot08ATimer;
             Shot08BTimerTrack = Shot08BTimer;
             Shot08CTimerTrack = Shot08CTimer;
             Shot08AtoBTimerTrack = Shot08AtoBTimer;
             Shot08BtoCTimerTrack = Shot08BtoCTimer;
             moveStartCamera01 = gameObject.transform.localPosition;
 
             Shot09TimerTrack = Shot09Timer;
 
             skipFunct = false;

            // This rat stays hidden until the end branch shows it.
            RatToHide.SetActive(false);
        }

        // Update is called once per frame
        public override void Update()
        {
            // The fade advances every frame before any stage logic, so a fade that has started
            // keeps going whatever stage is running.
            Fade();
            // Enter only sets the flag; nothing in Update clears it again.
            if (Input.GetKeyDown(KeyCode.Enter))
            {
                if (!skipFunct)
                {
                    skipFunct = true;
                }
            }

            if (skipFunct == false)
            {
                // A stage's last frame runs with a small time still remaining, so its fraction
                // stays below 1: a 3 s stage at 60 fps ends near 0.994, and whatever it moved
                // stays there unless a later stage sets that object again. A stage whose duration
                // is zero or less is skipped entirely, so its division by Track is never reached.
                if (rotCamera01Time > 0f)
                {

                    // Rotation and position share the same fraction, so the rig turns and moves in
                    // step.
                    gameObject.transform.localRotation = Vector3.Lerp(startRot, rotCamera01, (rotCamera01TimeTrack - rotCamera01Time) / rotCamera01TimeTrack);
                    gameObject.transform.localPosition = Vector3.Lerp(moveStartCamera01, moveEndCamera01, (rotCamera01TimeTrack - rotCamera01Time) / rotCamera01TimeTrack);

                    rotCamera01Time -= Time.deltaTime;
                }
                else if (zoomCamera02Time > 0f)
                {

                    // Rig pose and camera rotation are set again on every frame; only the camera's
                    // local position changes through the stage.
                    gameObject.transform.localPosition = MgrPosition02;
                    gameObject.transform.localRotation = MgrRotation02;
                    CutsceneCamera.transform.localRotation = new Vector3(0.0f, 0.0f, 0.0f);

                    CutsceneCamera.transform.localPosition = Vector3.Lerp(new Vector3(0.0f, 0.0f, 0.0f), CameraFinalPosition02, (zoomCamera02TimeTrack - zoomCamera02Time) / zoomCamera02TimeTrack);


                    zoomCamera02Time -= Time.deltaTime;

                }
                else if (DrHollowWalkTime01 > 0f)
                {
                    // Dr. Hollow walks from his Start position to the midpoint.
                    DrHollow.transform.localPosition = Vector3.Lerp(DrHollowStartPos, DrHollowMidPos, (DrHollowWalkTimeTrack01 - DrHollowWalkTime01) / DrHollowWalkTimeTrack01);
                    DrHollowWalkTime01 -= Time.deltaTime;
                }
                else if (DoorRotateTime01 > 0f)
                {
                    // The door's rotation and position are lerped together, so it swings and
                    // shifts in one motion.
                    Door.transform.localRotation = Vector3.Lerp(DoorStartRot, DoorRot, (DoorRotateTimeTrack01 - DoorRotateTime01) / DoorRotateTimeTrack01);
                    Door.transform.localPosition = Vector3.Lerp(DoorStartPos, DoorPos, (DoorRotateTimeTrack01 - DoorRotateTime01) / DoorRotateTimeTrack01);
                    DoorRotateTime01 -= Time.deltaTime;
                }
                else if (DrHollowWalkTime02 > 0f)
                {
                    DrHollow.transform.localPosition = Vector3.Lerp(DrHollowMidPos, DrHollowEndPos, (DrHollowWalkTimeTrack02 - DrHollowWalkTime02) / DrHollowWalkTimeTrack02);
                    DrHollowWalkTime02 -= Time.deltaTime;
                }
                else if (DoorRotateTime02 > 0f)
                {
                    // The reverse lerp returns the door to the pose captured in Start.
                    Door.transform.localRotation = Vector3.Lerp(DoorRot, DoorStartRot, (DoorRotateTimeTrack02 - DoorRotateTime02) / DoorRotateTimeTrack02);
                    Door.transform.localPosition = Vector3.Lerp(DoorPos, DoorStartPos, (DoorRotateTimeTrack02 - DoorRotateTime02) / DoorRotateTimeTrack02);
                    DoorRotateTime02 -= Time.deltaTime;
                }
                else if (RatWalkTime01 > 0f)
                {
                    // The rat walks from its Start position to RatEndPos.
                    Rat.transform.localPosition = Vector3.Lerp(RatStartPos, RatEndPos, (RatWalkTimeTrack01 - RatWalkTime01) / RatWalkTimeTrack01);
                    RatWalkTime01 -= Time.deltaTime;
                }
                else if (panCamera03Time > 0f)
                {
                    // Voice line one starts on the first frame of the pan.
                    if (PlayedVoiceLine01 == false)
                    {
                        PlayedVoiceLine01 = true;
                        audioSource.PlayOneShot(voiceline1);
                    }

                    // Only the rig rotation changes here; voiceline1Time counts down alongside it.
                    gameObject.transform.localPosition = MgrPosition03;
                    CutsceneCamera.transform.localPosition = CameraPosition03;
                    CutsceneCamera.transform.localRotation = CameraRotation03;

                    gameObject.transform.localRotation = Vector3.Lerp(MgrRotation03, MgrFinalRotation03, (panCamera03TimeTrack - panCamera03Time) / panCamera03TimeTrack);

                    panCamera03Time -= Time.deltaTime;

                    voiceline1Time -= Time.deltaTime;
                }
                else if (zoomCamera04Time > 0f)
                {
                    // The check runs on every frame of this stage, so line two starts on the first
                    // frame at which voiceline1Time is below zero.
                    if (voiceline1Time < 0 && PlayedVoiceLine02 == false)
                    {
                        PlayedVoiceLine02 = true;
                        audioSource.PlayOneShot(voiceline2);
                    }

                    // The rig is placed and rotated at a fixed pose while the camera slides out
                    // from its local origin.
                    gameObject.transform.localPosition = MgrPosition04;
                    CutsceneCamera.transform.localPosition = Vector3.Lerp(new Vector3(0.0f, 0.0f, 0.0f), CameraFinalPosition04, (zoomCamera04TimeTrack - zoomCamera04Time) / zoomCamera04TimeTrack);

                    CutsceneCamera.transform.localRotation = CameraRotation04;
                    gameObject.transform.localRotation = MgrRotation04;

                    zoomCamera04Time -= Time.deltaTime;

 


                }
                else if (Shot07MidTimer > 0f)
                {
                     // Shot four was placed and zoomed in the stage before; this one starts
                     // voice line three once.
                     if (PlayedVoiceLine03 == false)
                     {
                         PlayedVoiceLine03 = true;
                         audioSource.PlayOneShot(voiceline3);
                     }
                    // The one-time setup places the rig, captures the exit door's rotation and Dr.
                    // Hollow's current position as start points, turns him to S07DrHollowDir and
                    // resets the camera to the rig's origin.
                    if (startedShot07 == false)
                    {
                        gameObject.transform.localPosition = S07CameraShotPos;
                        gameObject.transform.localRotation = S07CameraShotAngle;
                        S07ExitDoorStartRot = ExitDoor.transform.localRotation;
                        S07DrHollowStartPos = DrHollow.transform.localPosition;
                        DrHollow.transform.localRotation = S07DrHollowDir;

                        CutsceneCamera.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        CutsceneCamera.transform.localRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        startedShot07 = true;
                    }

                    // First leg of his walk, from wherever the earlier stages left him to the
                    // midpoint.
                    DrHollow.transform.localPosition = Vector3.Lerp(S07DrHollowStartPos, S07DrHollowPosMid, (Shot07MidTimerTrack - Shot07MidTimer) / Shot07MidTimerTrack);
                    Shot07MidTimer -= Time.deltaTime;
                }
                else if (S07ExitDoorRotateTime > 0)
                {
                    // The exit door opens from the pose captured in Start.
                    ExitDoor.transform.localPosition = Vector3.Lerp(S07ExitDoorStartPos, S07ExitDoorEndPos, (S07ExitDoorRotateTimeTrack - S07ExitDoorRotateTime) / S07ExitDoorRotateTimeTrack);
                    ExitDoor.transform.localRotation = Vector3.Lerp(S07ExitDoorStartRot, S07ExitDoorEndRot, (S07ExitDoorRotateTimeTrack - S07ExitDoorRotateTime) / S07ExitDoorRotateTimeTrack);
                    S07ExitDoorRotateTime -= Time.deltaTime;
                }
                else if (Shot07EndTimer > 0f)
                {
                    // Second leg of his walk, from the midpoint to the end.
                    DrHollow.transform.localPosition = Vector3.Lerp(S07DrHollowPosMid, S07DrHollowPosEnd, (Shot07EndTimerTrack - Shot07EndTimer) / Shot07EndTimerTrack);
                    Shot07EndTimer -= Time.deltaTime;
                }
                else if (S07ExitDoorCloseRotateTime > 0f)
                {
                    // The exit door closes back to its starting pose.
                    ExitDoor.transform.localPosition = Vector3.Lerp(S07ExitDoorEndPos, S07ExitDoorStartPos, (S07ExitDoorCloseRotateTimeTrack - S07ExitDoorCloseRotateTime) / S07ExitDoorCloseRotateTimeTrack);
                    ExitDoor.transform.localRotation = Vector3.Lerp(S07ExitDoorEndRot, S07ExitDoorStartRot, (S07ExitDoorCloseRotateTimeTrack - S07ExitDoorCloseRotateTime) / S07ExitDoorCloseRotateTimeTrack);
                    S07ExitDoorCloseRotateTime -= Time.deltaTime;
                }
                else if (Shot08ATimer > 0f)
                {
                    // Rig pose is fixed while the rat moves from RatEndPos to S08ARatEndPos.
                    gameObject.transform.localPosition = S08ACameraShotPos;
                    gameObject.transform.localRotation = S08ACameraShotPAngle;
                    Rat.transform.localPosition = Vector3.Lerp(RatEndPos, S08ARatEndPos, (Shot08ATimerTrack - Shot08ATimer) / Shot08ATimerTrack);
                    Shot08ATimer -= Time.deltaTime;
                }
                else if (Shot08AtoBTimer > 0f)
                {
                    // StartFade is called on every frame of this stage but ignores calls while a
                    // fade is running, so only one fade starts. With fadeTime 0.5 and hangTime 0.5
                    // the screen is black at 0.5 s, held until 1.0 s and clear at 1.5 s, which
                    // covers this 0.5 s rig move.
                    StartFade();
                    gameObject.transform.localPosition = Vector3.Lerp(S08ACameraShotPos, S08BCameraShotPos, (Shot08AtoBTimerTrack - Shot08AtoBTimer) / Shot08AtoBTimerTrack);
                    gameObject.transform.localRotation = Vector3.Lerp(S08ACameraShotPAngle, S08BCameraShotPAngle, (Shot08AtoBTimerTrack - Shot08AtoBTimer) / Shot08AtoBTimerTrack);
                    Shot08AtoBTimer -= Time.deltaTime;
                }
                else if (Shot08BTimer > 0f)
                {
                    // The rat jumps to S08BRatStartPos and walks to S08BRatEndPos.
                    Rat.transform.localPosition = Vector3.Lerp(S08BRatStartPos, S08BRatEndPos, (Shot08BTimerTrack - Shot08BTimer) / Shot08BTimerTrack);
                    Shot08BTimer -= Time.deltaTime;
                    
                }
                else if (Shot08BtoCTimer > 0f)
                {
                    // The earlier fade lasts about 1.5 s with the defaults and has finished during
                    // the 4 s shot 8B, so this call starts a fresh fade.
                    StartFade();
                    gameObject.transform.localPosition = Vector3.Lerp(S08BCameraShotPos, S08CCameraShotPos, (Shot08BtoCTimerTrack - Shot08BtoCTimer) / Shot08BtoCTimerTrack);
                    gameObject.transform.localRotation = Vector3.Lerp(S08BCameraShotPAngle, S08CCameraShotPAngle, (Shot08BtoCTimerTrack - Shot08BtoCTimer) / Shot08BtoCTimerTrack);
                    Shot08BtoCTimer -= Time.deltaTime;
                }
                else if (Shot08CTimer > 0f)
                {
                    // The rat's rotation is pinned each frame while it moves between the shot 8C
                    // points.
                    Rat.transform.localRotation = S08CRatRot;
                    Rat.transform.localPosition = Vector3.Lerp(S08CRatStartPos, S08CRatEndPos, (Shot08CTimerTrack - Shot08CTimer) / Shot08CTimerTrack);
                    Shot08CTimer -= Time.deltaTime;
                }
                else if (Shot09Timer > 0f)
                {
                    // The subtitles are switched on for each frame of the last shot.
                    Sub1.SetActive(true);
                    Sub2.SetActive(true);
                    gameObject.transform.localRotation = S09CameraShotRot;
                    gameObject.transform.localPosition = Vector3.Lerp(S09CameraStartShotPos, S09CameraEndShotPos, (Shot09TimerTrack - Shot09Timer) / Shot09TimerTrack);
                    Shot09Timer -= Time.deltaTime;
                }
                else
                {
                    // Reached on every Update that gets past all expired timers. It hands the view
                    // to PlayerCamera, deactivates the rig and the actors, shows RatToHide,
                    // restores movement and the HUD, and hides the subtitles.
                    audioSource.PlayOneShot(voiceline4);
                    SceneManager.SetMainCamera(PlayerCamera);
                    gameObject.activeSelf = false;
                    DrHollow.activeSelf = false;
                    Door.activeSelf = false;
                    Rat.activeSelf = false;

                    RatToHide.activeSelf = true;

                    GlobalSettings.IsPlayerMovementDisable = false;
                    HUD.activeSelf = true;
                    Sub1.activeSelf = false;
                    Sub2.activeSelf = false;
                }
            }
            else
            {
                // The skip path repeats the end branch step for step, so a change to one must be
                // copied to the other.
                audioSource.PlayOneShot(voiceline4);
                SceneManager.SetMainCamera(PlayerCamera);
                gameObject.activeSelf = false;
                DrHollow.activeSelf = false;
                Door.activeSelf = false;
                Rat.activeSelf = false;

                RatToHide.activeSelf = true;

                GlobalSettings.IsPlayerMovementDisable = false;
                HUD.activeSelf = true;
                Sub1.activeSelf = false;
                Sub2.activeSelf = false;
            }
        }
        /// <summary>
        /// Two-phase fade on CutSceneFade: alpha rises from 0 to 1 over fadeTime, holds black for
        /// hangTime, then falls back to 0 over fadeTime. With fadeTime 0.5, a timer of 0.25 gives
        /// alpha 0.5. Clamp01 bounds alpha because the last frame overshoots.
        /// </summary>
        void Fade()
        {
            // See if we are fading
            if (!isFading)
            {
                return;
            }
            if (isFadeIn)
            {
                // Increment Fade Time
                fadeTimer += Time.deltaTime;

                // Calculate percentage that is done
                float perc = fadeTimer / fadeTime;

                // Change the fade color
                CutSceneFade.color = new Color(0, 0, 0, Mathf.Clamp01(perc));

                // Check if done
                if (perc >= 1f)
                {
                    // Fade Out
                    isFadeIn = false;
                    fadeTimer = 0f;
                    // Switching to the fade-out phase arms the black hold.
                    hangTimer = hangTime;
                }
            }
            else
            {
                // Add in Hang Timer
                if (hangTimer > 0f)
                {
                    // The fade timer does not advance while the hold counts down.
                    hangTimer -= Time.deltaTime;
                    return;
                }

                // Increment Fade Time
                fadeTimer += Time.deltaTime;

                // Calculate percentage that is done
                float perc = fadeTimer / fadeTime;

                // Change the fade color
                CutSceneFade.color = new Color(0, 0, 0, 1 - Mathf.Clamp01(perc));

                // Check if done
                if (perc >= 1f)
                {
                    // Reset Variables
                    isFading = false;
                    // Resetting to the fade-in phase lets the next StartFade begin from clear.
                    fadeTimer = 0f;
                    isFadeIn = true;
                }
            }
        }
        /// <summary>
        /// Calls made while a fade is running are ignored, so calling this every frame starts only
        /// one fade.
        /// </summary>
        public void StartFade()
        {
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
