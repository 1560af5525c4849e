using BorealisScript;
using UnityEngine;
using UnityEngine.UI;
namespace Borealis
{
    /*Object Used to Play a Cutscene for the Start of Level 3*/
    public class Level3Cutscene : MonoBehaviour
    {
        public GameObject countdown; //Countdown Timer object
        public GameObject mainCamera; //Game Camera
        public GameObject TextUI; //Ingame UI
        public GameObject HUD; //In game UI shager text
        public GameObject Sandy; //Sandy Model
        public GameObject DrHollow; //Dr Hollow SceneAsset
        public GameObject PointingSandy; //Pointing Sandy
        public GameObject Camera; //001 Camera
        public GameObject Gate01; //Gate asset that swings outwards
        public GameObject Gate02; //Gate asset that swings outwards
        public GameObject GateLock; //Gate that needs to be shut
        public GameObject RedLights; //Level 3's Red Lights
        public GameObject BlueLights; //Level 3's Blue Lights
        public GameObject PlayerModel; //Playermodel(s)
        public PlayerFootsteps footsteps; //plyr footsteps
        public Text subtitle; //Subtitle text asset

        //Shot01
        private Vector3 SandyStartPos01; //Sandys starting position
        public Vector3 SandyEndPos01; //Target Sandy Position

        //Shot02
        public Vector3 CameraPos02; //Camera Position during close-up
        public Vector3 CameraRot02; //Camera Rotation during close-up

        //Shot03
        private Vector3 GateLockStartPos03; //GateLock Starting Position
        public Vector3 GateLockEndPos03; //GateLock End position
        public Vector3 GateLockEndRot03; //GateLock End Rotation

        //Shot04
        public Vector3 CameraPos03; //Camera Position to Dr.Hollow
        public Vector3 CameraRot03; //Camera Rotation to Dr. Hollow

        //Shot05
        public Vector3 CameraPos04; //Camera Position to Background shot

        //Shot06
        public Vector3 CameraPos05; //Camera Position to Hollow's shot

        //Shot07
        public Vector3 CameraPos06; //Camera Position to final camera position
        public Vector3 CameraRot06; //Camera rotation to final camera position

        //Shot08
        public Animation SandyIdling; //Sandy Idling Animation


        //Audio
        private AudioSource ASource; //audio source of this object
        public AudioClip Sandy01; //Sandy speech 01 Clip
        public AudioClip Hollow02; //Hollow speech 02 Clip
        public AudioClip Hollow03; //Hollow speech 03 Clip
        public AudioClip Sandy04; //Sandy speech 04 Clip
        public AudioSource DoorAudioSource; //Audio source of the doors
        public AudioClip lvl3voiceline; //"go stop the animals"

        public AudioClip DoorClosing; //Door closing
        public AudioClip DoorClosed; //Door closed
        public AudioClip LockClosing; //Lock closing
        public AudioClip LockClosed; //Lock closed
        public AudioClip SwooshForward; //Camera moving forwards
        public AudioClip SwooshBackward; //Camera moving backwards


        //Shot04Time variables to set the timespeed
        public float Shot01Time = 3; //3 seconds
        private float Shot01TimeFixed = 3; //3 seconds ref
        public float Shot02Time = 3; //3 seconds
        private float Shot02TimeFixed = 3; //3 seconds ref
        public float Shot03Time = 3; //3 seconds
        private float Shot03TimeFixed = 3; //3 seconds ref
        public float Shot04Time = 6; //6 seconds
        private float Shot04TimeFixed = 6; //6 seconds ref
        private float Shot04RTime = 0.5f; //0.5f seconds
        private float Shot04RTimeFixed = 0.5f; //0.5f seconds ref
        public float Shot05Time = 3; //3 seconds
        private float Shot05TimeFixed = 3; //3 seconds ref
        public float Shot06Time = 3; //3 seconds
        private float Shot06TimeFixed = 3; //3 seconds ref
        public float Shot07Time = 3; //3 seconds (pause)
        private float Shot07TimeFixed = 3; //3 seconds ref
        public float Shot08Time = 3; //3 seconds
        private float Shot08TimeFixed = 3; //3 seconds ref

        //playback state checks
        private bool skip = false;
        private bool skipInit = false;
        private bool SoundPlayed1 = false;
        private bool SoundPlayed2 = false;
        private bool SoundPlayed3 = false;
        private bool SoundAlarm = false;
        private bool SoundPlayed4 = false;
        private bool DoorClosingPlayed = false;
        private bool LockClosingPlayed = false;
        private bool SwooshForwardPlayed = false;
        private bool SwooshBackwardPlayed = false;

        //Easing Function used to assist with Lerping (linear, counting the time down). Used assist the Lerps in Update
        private float CalculateLerpAmt(ref float CurrentTime, float FixedTime)
        {
            if (CurrentTime < 0) return 1; //we are finished so return 1 no matter what
            // The fraction comes before this frame's subtraction, so the last call returns just
            // under 1. Callers snap to the end value when the time goes negative.
            float t = FixedTime - CurrentTime; //get time between (s)
            CurrentTime = CurrentTime - Time.deltaTime; //subtract the amount of time rendered per frame from current time
            return t / FixedTime; //return the elapsed fraction (0 - 1)
        }


        //add audio listener to camera
        public override void Awake()
        {
            // The cutscene camera gets the listener so dialogue is heard until the switch to
            // mainCamera.
            Camera.AddComponent<AudioListener>();
            Camera.GetComponent<AudioListener>().SetListener();
        }

        public override void Start()
        {
            // Clearing canPause also stalls BombTimer and keeps CountdownTimer waiting until the
            // countdown object is turned on at the end.
            GlobalSettings.canPause = false; //Dissallow the user pausing

            // The editor values become each shot's length. The public fields are then used up as
            // remaining time.
            Shot01TimeFixed = Shot01Time; //Set Fixed Time to shot01 time initially
            Shot02TimeFixed = Shot02Time; //Set Fixed Time to shot02 time initially
            Shot03TimeFixed = Shot03Time; //Set Fixed Time to shot03 time initially
            Shot04TimeFixed = Shot04Time; //Set Fixed Time to shot04 time initially
            Shot05TimeFixed = Shot05Time; //Set Fixed Time to shot05 time initially
            Shot06TimeFixed = Shot06Time; //Set Fixed Time to shot06 time initially
            Shot07TimeFixed = Shot07Time; //Set Fixed Time to shot07 time initially
            Shot08TimeFixed = Shot08Time; //Set Fixed Time to shot08 time initially

            GlobalSettings.IsPlayerMovementDisable = true; //Disable player movement
            PlayerModel.activeSelf = false; //Disable the player model
            HUD.activeSelf = false; //Disable the HUD
            TextUI.activeSelf = false; //Disable the Level3 Text UI
            // Start positions are captured at Start, so the lerps begin from where the scene
            // placed the objects.
            SandyStartPos01 = new Vector3(Sandy.transform.localPosition); //Store Sandys Position
            GateLockStartPos03 = new Vector3(GateLock.transform.localPosition); //Store Gate lock Position
            ASource = gameObject.GetComponent<AudioSource>(); //Assign AudioSource
        }

        //"Pulls" like a Timeline
        public override void Update()
        {
            // Enter sets skip, which jumps straight to the final setup block below, so that setup
            // must leave the scene as a full play-through would.
            if (!skip) //if its not skipping continue
            {
                 if(Input.GetKeyDown(KeyCode.ENTER) && !skip) //you press enter before the cutscene completes
                {
                    skip = true; //skip the cutscene
                }

                //Run Update Functions Until Complete --- Wouldve done this the easier way but it seems like the more complex you are the less likely something like that would work
                if (Shot01Time > 0) //this time is currently above zero begin lerping
                {

                    float LerpAmt = CalculateLerpAmt(ref Shot01Time, Shot01TimeFixed); //get the amount to lerp (gets a value from 0 to 1 depending on the shot01Time and shot01FixedTime
                    Sandy.transform.localPosition = Vector3.Lerp(SandyStartPos01, SandyEndPos01, LerpAmt); //Lerp between the start and end position (0 - 1)
                    // CalculateLerpAmt returns a fraction below 1 on the last frame, so the end
                    // position is set directly.
                    if (Shot01Time < 0) //no time left
                    {
                        Sandy.transform.localPosition = Vector3.Lerp(SandyStartPos01, SandyEndPos01, 1); //Set to the final Position - if we use the calculate function we can end up glitching out
                    }
                    footsteps.AudioUpdate();

                }
                else if (Shot02Time > 0) //repeat the above pattern for all the other functions -- Shot02
                {
                    // Each speech line plays once per cutscene; these flags are never cleared.
                    if (!SoundPlayed1)
                    {
                        ASource.PlayOneShot(Sandy01); //play sound
                        SoundPlayed1 = true;
                    }

                    subtitle.text = "I've got the Mood Crystal, and I'm here to stop you, Dr. Hollow!";
                    Sandy.GetComponent<Animator>().currentAnimation = SandyIdling; //Set Sandy to idle



                    Camera.transform.localPosition = new Vector3(CameraPos02); //Move camera
                    Camera.transform.localRotation = new Vector3(CameraRot02);
                    float LerpAmt = CalculateLerpAmt(ref Shot02Time, Shot02TimeFixed); //shot02 lerp


                    // Played once, like the speech clips.
                    if (!DoorClosingPlayed)
                    {
                        DoorAudioSource.PlayOneShot(DoorClosing); //play door closing
                        DoorClosingPlayed = true;
                    }

                    //lerp both grids to shut 
                    Gate01.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, 90.4f), new Vector3(0, 0, -0.4f), LerpAmt);
                    Gate02.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, -90.4f), new Vector3(0, 0, 0.4f), LerpAmt);




                    if(Shot02Time < 0)
                    {
                        DoorAudioSource.PlayOneShot(DoorClosed);

                        //Set to the end position (dont use Lerp)
                        Gate01.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, 90.4f), new Vector3(0, 0, -0.4f), 1);
                        Gate02.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, -90.4f), new Vector3(0, 0, 0.4f), 1);
                    }
                }
                else if (Shot03Time > 0) //repeat the above pattern for all the other functions -- Shot03
                {
                    float LerpAmt = CalculateLerpAmt(ref Shot03Time, Shot03TimeFixed); //shot03 lerp

                    //set to the end rotation and position using the calcualte lerp amount
                    GateLock.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, 0), GateLockEndRot03, LerpAmt);
                    GateLock.transform.localPosition = Vector3.Lerp(GateLockStartPos03, GateLockEndPos03, LerpAmt);
                    if (!LockClosingPlayed)
                    {
                        DoorAudioSource.PlayOneShot(LockClosing);
                        LockClosingPlayed = true;
                    }


                    if(Shot03Time < 0)
                    {
                        DoorAudioSource.PlayOneShot(LockClosed);

                        //Set to the end position (dont use Lerp)
                        GateLock.transform.localRotation = Vector3.Lerp(new Vector3(0, 0, 0), GateLockEndRot03, 1);
                        GateLock.transform.localPosition = Vector3.Lerp(GateLockStartPos03, GateLockEndPos03, 1);
                    }
                }
                else if (Shot04Time > 0) //repeat the above pattern for all the other functions -- Shot04
                {
                    if (!SoundPlayed2)
                    {
                        ASource.PlayOneShot(Hollow02); //Hollow speech
                        SoundPlayed2 = true;
                    }
                    subtitle.text = "Hah! You think the crystal can stop me?";
                    float LerpAmt = CalculateLerpAmt(ref Shot04Time, Shot04TimeFixed); //CamShot03 Lerp Amt
                    // Rotation uses its own 0.5 second timer, so the camera turns fast while the
                    // move takes the whole shot.
                    float LerpAmtR = CalculateLerpAmt(ref Shot04RTime, Shot04RTimeFixed); //rotation lerp amt
                    Camera.transform.localPosition = Vector3.LogErp(CameraPos02, CameraPos03, LerpAmt); //perform lerps towards dr. hollow
                    Camera.transform.localRotation = Vector3.Lerp(CameraRot02, CameraRot03, LerpAmtR);

                    //set to lerped position before setting to final position so no odd bugs occur
                    if (Shot04Time < 0)
                    {
                        Camera.transform.localPosition = Vector3.LogErp(CameraPos02, CameraPos03, 1); //set to end
                    }
                    if (Shot04RTime < 0)
                    {
                        Camera.transform.localRotation = Vector3.Lerp(CameraRot02, CameraRot03, 1f); //set to end
                    }
                    // Played once in this shot.
                    if (!SwooshForwardPlayed)
                    {
                        ASource.PlayOneShot(SwooshForward); //add swoosh
                        SwooshForwardPlayed = true;
                    }
                }
                else if (Shot05Time > 0) //repeat the above pattern for all the other functions -- Shot05 -- Pan Camera to the background shot
                {
                    if (!SoundPlayed3)
                    {
                        ASource.PlayOneShot(Hollow03); //Hollow speech
                        SoundPlayed3 = true;
                    }

                    subtitle.text = "Too late, Sandy! I've set bombs everywhere and you'll never make it in time!";
                    float LerpAmt = CalculateLerpAmt(ref Shot05Time, Shot05TimeFixed); //shot05 lerp

                    //perform Lerps to background shot
                    Camera.transform.localPosition = Vector3.Lerp(CameraPos03, CameraPos04, LerpAmt);


                    //set camera to end values
                    if (Shot05Time < 0)
                    {
                        Camera.transform.localPosition = Vector3.Lerp(CameraPos03, CameraPos04, 1);
                    }

                }
                else if (Shot06Time > 0) //repeat the above pattern for all the other functions -- Shot06 - Lerp to Hollows Shot
                {
                    float LerpAmt = CalculateLerpAmt(ref Shot06Time, Shot06TimeFixed); //lerp amt

                    //lerp to back to hollow
                    Camera.transform.localPosition = Vector3.LogErp(CameraPos04, CameraPos05, LerpAmt);
                    // The lights switch to red once, when the shot is past 30 percent.
                    if(LerpAmt > 0.3f && !SoundAlarm) //at a certain point play the alarm
                    {
                        BlueLights.activeSelf = false; //Turn off Blue lights
                        RedLights.activeSelf = true; //Turn on Red Lights
                        SoundAlarm = true;
                    }



                    //change the camera to the end values
                    if (Shot06Time < 0)
                    {
                        Camera.transform.localPosition = Vector3.LogErp(CameraPos04, CameraPos05, 1);
                    }
                    if (!SwooshBackwardPlayed)
                    {
                        ASource.PlayOneShot(SwooshBackward); //Play Swoosh Backward
                        SwooshBackwardPlayed = true;
                    }
                }
                else if (Shot07Time > 0) //repeat the above pattern for all the other functions -- Shot07
                {
                    // Just burns three seconds as a pause; the result is unused.
                    CalculateLerpAmt(ref Shot07Time, Shot07TimeFixed); //not important
                }
                else if (Shot08Time > 0) //repeat the above pattern for all the other functions -- Shot08
                {
                    PointingSandy.activeSelf = true; //turn on pointing sandy
                    Sandy.activeSelf = false; //turn off this sandy
                    if (!SoundPlayed4)
                    {
                        ASource.PlayOneShot(Sandy04); //play sandy speech
                        SoundPlayed4 = true;
                    }

                    subtitle.text = "I won't let you take away emotions, Dr Hollow.";
                    CalculateLerpAmt(ref Shot08Time, Shot08TimeFixed); //although not used, Calculate anyway
                    Camera.transform.localPosition = CameraPos06; //locations of end camera position
                    Camera.transform.localRotation = CameraRot06;
                }
                else //all the shots are complete
                {
                    // Sends the next frame into the final setup block, the same path as skipping
                    // with Enter.
                    skip = true; //run the next statement
                }
            }
            else //"for this block will run once then cease to exist"
            {
                // skipInit makes this run only once, and both a finished cutscene and a skip end
                // here.
                if (!skipInit)
                {
                    subtitle.text = ""; //disable the subtitle
                    // Stops any clip still playing after a skip before the level voice line below.
                    ASource.Stop(); //Stop ASource sounds
                    TextUI.activeSelf = true; //Turn on Level 3's UI asset
                    PlayerModel.activeSelf = true; //Turn on the player
                    Sandy.activeSelf = false; //turn off the remaining sandy (makes sure its turned off
                    PointingSandy.activeSelf = false; //turn off the pointing sandy
                    skipInit = true; //we are done
                    // Set here too, because a skip can come before shot 6 turned the red lights
                    // on.
                    BlueLights.activeSelf = false; //Turn off Blue lights
                    RedLights.activeSelf = true; //Turn on Red Lights

                    //reset the gates before we go (ensures pretty consistancy when crossing
                    Gate01.transform.localRotation = new Vector3(0, 0, -0.4f);
                    Gate02.transform.localRotation = new Vector3(0, 0, 0.4f);
                    GateLock.transform.localPosition = new Vector3(GateLockEndPos03);
                    GateLock.transform.localRotation = new Vector3(GateLockEndRot03);

                    SceneManager.SetMainCamera(mainCamera); //change camera
                    mainCamera.GetComponent<AudioListener>().SetListener(); //ensure we can still hear
                    // Turning the countdown on starts its ticks, since canPause is still false at
                    // this point.
                    countdown.activeSelf = true; //Turn on the countdown timer
                    ASource.PlayOneShot(lvl3voiceline); //play lvl3voiceline
                }
            }


        }
    }
}
