/*
 * Plays a scripted light sequence. Start locks player movement and pausing, shows the letterbox,
 * hides the HUD, shows each light's off object and switches to the sequence camera. Update then
 * runs three phases on one shared countdown, lightTimer: lights 1 to 4 come on one per lightDelay,
 * all four blink blinkDelay apart, and they stay on for finalHoldTime. After that the sequence
 * camera is posed at CameraPos for moodDisplayTimer seconds. Finally every change made in Start is
 * undone, and lightsStarted is cleared so later Update calls do nothing.
 */
using UnityEngine;
using Borealis;
using Chobitsu.Managers.Scenes;
using Chobitsu.Audio;
using Chobitsu.Utilities;
namespace Borealis
{
    public class Level2FinalSequence : MonoBehaviour
    {
        public GameObject PlayerCamera;
        public GameObject Light1On;
        public GameObject Light2On;
        public GameObject Light3On;
        public GameObject Light4On;
        public GameObject Light1Off;
        public GameObject Light2Off;
        public GameObject Light3Off;
        public GameObject Light4Off;

        public GameObject MainCamera;
        public GameObject SequenceCamera;

        public GameObject BlackBoarder;
        public GameObject HUD;

        public GameObject RatToOff;

        public AudioClip DingSound;

        public Vector3 CameraPos = new Vector3(-55f, 13.4f, 100f);
        public Vector3 CameraRot = new Vector3(-10f, -133.3f, 0f);

        // Timing Settings
        public float lightDelay = 0.5f;
        public float blinkDelay = 0.3f;
        public float finalHoldTime = 1.5f;
        /// <summary>
        /// Seconds the camera is held at CameraPos and CameraRot after the final hold. This value
        /// is never refilled, so the mood view runs once.
        /// </summary>
        private float moodDisplayTimer = 8f;


        // Internal timers and phase tracking
        private float lightTimer;
        private int lightStage = 0;
        private bool lightsStarted = false;
        private bool lightsEnded = false;
        private bool blinking = false;
        private int blinkCount = 0;
        private bool holdingFinal = false;

        // Flags to prevent repeat sound
        private bool light1WasOn = false;
        private bool light2WasOn = false;
        private bool light3WasOn = false;
        private bool light4WasOn = false;
        private bool allLightsDinged = false;

        public override void Start()
        {
            // The listener moves to this object for the sequence and is handed back to
            // PlayerCamera at the end.
            gameObject.GetComponent<AudioListener>().SetListener();
            lightTimer = lightDelay;

            // Disable player movement and pause
            GlobalSettings.IsPlayerMovementDisable = true;
            GlobalSettings.canPause = false;

            // Disable HUD and enable letterbox
            BlackBoarder.SetActive(true);
            HUD.SetActive(false);

            // Set all lights to off initially
            Light1On.SetActive(false);
            Light2On.SetActive(false);
            Light3On.SetActive(false);
            Light4On.SetActive(false);

            Light1Off.SetActive(true);
            Light2Off.SetActive(true);
            Light3Off.SetActive(true);
            Light4Off.SetActive(true);

            // Each On light gets an AudioSource here because the dings later fetch one with
            // GetComponent on these objects.
            Light1On.AddComponent<AudioSource>();
            Light2On.AddComponent<AudioSource>();
            Light3On.AddComponent<AudioSource>();
            Light4On.AddComponent<AudioSource>();

            RatToOff.SetActive(false);

            // Set camera sequence on
            SceneManager.SetMainCamera(SequenceCamera);

            // lightTimer already holds lightDelay. With the defaults, the lights come on at about
            // 0.5, 1.0, 1.5 and 2.0 s, and eight blink toggles follow 0.3 s apart, ending near 4.4
            // s. The hold then runs to about 5.9 s and the mood view to about 13.9 s, with frame
            // length adding a little to each step.
            lightsStarted = true;
        }

        public override void Update()
        {
            if (!lightsStarted) return;

            // Wait for final hold timer, then show the mood view before restoring gameplay
            if (holdingFinal)
            {
                if (lightTimer > 0f)
                {
                    lightTimer -= Time.deltaTime;
                }
                else if (moodDisplayTimer > 0f)
                {
                    // The pose is reapplied on every frame of the mood view.
                    SequenceCamera.transform.localPosition = CameraPos;
                    SequenceCamera.transform.localRotation = Quaternion.Euler(CameraRot);
                    moodDisplayTimer -= Time.deltaTime;
                }
                else
                {
                    PlayerCamera.GetComponent<AudioListener>().SetListener();

                    RatToOff.SetActive(true);

                    // Clearing lightsStarted makes the early return at the top of Update catch
                    // every later frame, so this restore runs only once.
                    lightsStarted = false;
                    lightsEnded = true;

                    // Restart gameplay
                    GlobalSettings.IsPlayerMovementDisable = false;
                    GlobalSettings.canPause = true;

                    // Disable letterbox and enable HUD
                    BlackBoarder.SetActive(false);
                    HUD.SetActive(true);

                    SceneManager.SetMainCamera(MainCamera);
                }
                return;
            }

            // Blink logic
            if (blinking)
            {
                if (lightTimer > 0f)
                {
                    lightTimer -= Time.deltaTime;
                }
                else
                {
                    // Even counts show the on objects and odd counts show the off objects. All
                    // four lights are already on when blinking starts, so count 0 keeps them on.
                    // The dings on counts 0, 2, 4 and 6 come from lights 2 and 3 together.
                    bool showOn = (blinkCount % 2 == 0);

                    Light1On.SetActive(showOn);
                    Light2On.SetActive(showOn);
                    Light3On.SetActive(showOn);
                    Light4On.SetActive(showOn);

                    Light1Off.SetActive(!showOn);
                    Light2Off.SetActive(!showOn);
                    Light3Off.SetActive(!showOn);
                    Light4Off.SetActive(!showOn);



                    if (showOn)
                    {
                        Light2On.GetComponent<AudioSource>().PlayOneShot(DingSound);
                        Light3On.GetComponent<AudioSource>().PlayOneShot(DingSound);
                    }
                    blinkCount++;
                    lightTimer = blinkDelay;

                    // After the eighth toggle, which is count 7 and an off state, the lights are
                    // forced on with one last double ding.
                    if (blinkCount >= 8) // 4 blinks (off/on x4)
                    {
                        blinking = false;

                        // End in fixed "on" state
                        Light1On.SetActive(true);
                        Light2On.SetActive(true);
                        Light3On.SetActive(true);
                        Light4On.SetActive(true);

                        Light1Off.SetActive(false);
                        Light2Off.SetActive(false);
                        Light3Off.SetActive(false);
                        Light4Off.SetActive(false);

                        if (!allLightsDinged)
                        {
                            Light2On.GetComponent<AudioSource>().PlayOneShot(DingSound);
                            Light3On.GetComponent<AudioSource>().PlayOneShot(DingSound);
                            allLightsDinged = true;
                        }
                        holdingFinal = true;
                        lightTimer = finalHoldTime;
                    }
                }
                return;
            }

            // Light sequence stages
            if (lightTimer > 0f)
            {
                lightTimer -= Time.deltaTime;
                return;
            }

            switch (lightStage)
            {
                case 0:
                    SetLight(Light1On, Light1Off, ref light1WasOn);
                    break;
                case 1:
                    SetLight(Light2On, Light2Off, ref light2WasOn);
                    break;
                case 2:
                    SetLight(Light3On, Light3Off, ref light3WasOn);
                    break;
                case 3:
                    SetLight(Light4On, Light4Off, ref light4WasOn);
                    // Stage 3 returns before lightStage++, so lightStage stays 3 and the blinking
                    // flag sends later frames to the blink branch.
                    blinking = true;
                    blinkCount = 0;
                    lightTimer = blinkDelay;
                    return;
            }

            lightStage++;
            lightTimer = lightDelay;
        }

        private void SetLight(GameObject onObj, GameObject offObj, ref bool wasOn)
        {
            // The wasOn flag plays the ding only the first time each light is switched on through
            // SetLight.
            offObj.SetActive(false);
            onObj.SetActive(true);

            if (!wasOn)
            {
                onObj.GetComponent<AudioSource>().PlayOneShot(DingSound);
                wasOn = true;
            }
        }
    }
}
