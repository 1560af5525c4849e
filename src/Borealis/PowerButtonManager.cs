namespace Borealis
{
    /// <summary>
    /// PowerButtonManager.cs
    /// 
    /// This script manages the power buttons in a level, tracking their state, 
    /// triggering sequences or events when all buttons are pressed, and managing 
    /// post-completion actions such as playing audio, activating objects, 
    /// and animating the scene. 
    /// 
    /// It integrates tightly with the Level 3 puzzle mechanics and ensures 
    /// that visual/audio cues match the player's progression.
    /// </summary>
    public class PowerButtonManager : MonoBehaviour
    {
        /// <summary>
        /// Called once when the script is initialized. 
        /// Stores the original positions of key objects (Lid, Crystal) 
        /// so they can be animated later during the final sequence.
        /// </summary>
        public override void Start()
        {
            LidOriginalPosition = new Vector3(
                Lid.transform.position.x,
                Lid.transform.position.y,
                Lid.transform.position.z);

            CrystalOriginalPosition = new Vector3(
                Crystal.transform.position.x,
                Crystal.transform.position.y,
                Crystal.transform.position.z);

            ButtonsAllPressed = false;
        }

        /// <summary>
        /// Returns whether all power buttons have been pressed.
        /// </summary>
        /// <returns>True if all buttons are pressed, false otherwise.</returns>
        public static bool AreButtonsPressed()
        {
            return ButtonsAllPressed;
        }

        /// <summary>
        /// Called once per frame. 
        /// Checks the state of all power buttons, updates puzzle completion,
        /// handles timing for SFX and object animations.
        /// </summary>
        public override void Update()
        {
            //Check whether all power buttons are pressed
            if (button1.hasItTriggered &&
                button2.hasItTriggered &&
                button3.hasItTriggered &&
                button4.hasItTriggered)
            {
                // Static, so it is shared by every instance and stays true after this object is
                // gone; other code can read it through AreButtonsPressed.
                ButtonsAllPressed = true;
                // These three assignments repeat every frame once all four buttons are pressed,
                // because nothing in this class ever resets the buttons.
                FinalSeq.SetActive(true);
                isPuzzleCompleted = true;

                // Delay before running final sequence
                if (DelayTime <= 0f)
                {
                    // One-shot sound effect trigger
                    if (isDonePlayingonce)
                    {
                        // This plays only on the first frame after the delay, because the flag is
                        // cleared right after.
                        sfxManager.PlaySFX(correctFeedbackClip);
                        isDonePlayingonce = false;
                    }

                    // Assigning activeSelf is repeated every frame of the final sequence, not only
                    // once.
                    Chains.activeSelf = false;

                    // Step 1: Lerp and open the box after timer 1
                    if (Lerp01 > 0f)
                    {
                        if (!AudioPlayed)
                        {
                            sfxManager.PlaySFX(boxOpen);
                            AudioPlayed = true;
                        }

                        // Lerp01 starts at 3 and drops at twice the frame time, so it reaches zero
                        // in about 1.5 seconds.
                        Lerp01 -= Time.deltaTime * 2f;
                        if (Lerp01 < 0f)
                            Lerp01 = 0f;

                        // Move Lid up to 15 on the Y axis
                        Vector3 newPos = Vector3.Lerp(LidOriginalPosition, new Vector3(
                            LidOriginalPosition.x,
                            15.0f,
                            LidOriginalPosition.z), 1f - (Lerp01 / 3f));

                        // The blend factor is 1 - Lerp01 / 3, so it runs from 0 to 1 as Lerp01
                        // falls from 3 to 0. For example, Lerp01 = 1.5 puts the lid halfway to Y =
                        // 15.
                        Lid.transform.position = newPos;
                    }

                    //Second Lerp to move the crystal up after the box opens
                    if(Lerp01 == 0f)
                    {
                        // The crystal rises only after the lid has fully opened. Lerp01 is clamped
                        // to exactly 0, so this equality test does become true.
                        if(Lerp02 > 0f)
                        {
                            // At 1.5 per second, each crystal stage lasts 2 seconds (3 / 1.5).
                            Lerp02 -= Time.deltaTime * 1.5f;
                            if (Lerp02 < 0f)
                                Lerp02 = 0f;

                            Vector3 newPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(
                                CrystalOriginalPosition.x, 
                                10.0f,
                                CrystalOriginalPosition.z), 1f - (Lerp02 / 3f));

                            Crystal.transform.position = newPos;
                            
                            if(Lerp02 == 0f)
                            {
                                // The end position is stored as the new start position, so the
                                // next stage blends from where this stage stopped. The Y change
                                // made here is kept.
                                CrystalOriginalPosition = newPos;
                            }
                        }
                    }

                    //Third Lerp to move the Crystal Forward
                    if (Lerp02 == 0f)
                    {
                        // This stage waits for the rise to finish. It is checked in the same
                        // frame, so it can begin right after Lerp02 reaches 0.
                        if (Lerp03 > 0f)
                        {
                            Lerp03 -= Time.deltaTime * 1.5f;

                            if (Lerp03 < 0f)
                                Lerp03 = 0f;

                            // Only X changes here, moving toward -37.66 while the Y reached in the
                            // rise stage is kept.
                            Vector3 newPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(
                                -37.66f,
                                CrystalOriginalPosition.y,
                                CrystalOriginalPosition.z), 1f - (Lerp03 / 3f));

                            Crystal.transform.position = newPos;

                            if(Lerp03 == 0f)
                            {
                                CrystalOriginalPosition = newPos;
                            }
                        }
                    }

                    //Fouth and final Lerp to drop the crystal down to the platform
                    if (Lerp03 == 0f)
                    {
                        if (Lerp04 > 0f)
                        {
                            Lerp04 -= Time.deltaTime * 1.5f;

                            if (Lerp04 < 0f)
                                Lerp04 = 0f;

                            // The final drop blends Y toward -1 from the position left by the
                            // forward stage.
                            Vector3 newPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(
                                CrystalOriginalPosition.x,
                                -1f,
                                CrystalOriginalPosition.z), 1f - (Lerp04 / 3f));

                            Crystal.transform.position = newPos;

                            if(Lerp04 == 0f)
                            {
                                CrystalOriginalPosition = newPos;
                                // This sits inside the Lerp04 > 0 branch, so the sound plays only
                                // on the one frame where Lerp04 is clamped to 0.
                                sfxManager.PlaySFX(LevelComplete);
                            }
                        }
                    }
                }
                // The delay only counts down while all buttons are pressed. At 6 seconds it
                // reaches zero after about 6 seconds of frames, and the final sequence starts on
                // the next frame.
                DelayTime -= Time.deltaTime;
            }

            //Count down the normal button press timer
            if (Timer01 > 0f)
            {
                // Timer01 starts at 0 and nothing in this class sets it higher, so this branch
                // runs only if something else sets it.
                Timer01 -= Time.deltaTime * 1.5f;
                if (Timer01 < 0f)
                    Timer01 = 0f;
            }
        }

        [Header("OtherObjects")]
        public GameObject Lid;
        public GameObject Crystal;
        public GameObject Chains;
        public GameObject ExitDoor;

        [Header("Power Button Reference")]
        public global::PowerButton button1;
        public global::PowerButton button2;
        public global::PowerButton button3;
        public global::PowerButton button4;

        [Header("Final Sequence")]
        public GameObject FinalSeq;
        /// <summary>
        /// This is the time in seconds between all four buttons being pressed and the chest
        /// sequence starting.
        /// </summary>
        private float DelayTime = 6.0f;

        //Puzzle Bool Check
        private bool isPuzzleCompleted = false;
        private bool isLevelCompleted = true;

        //Timer for the Normal Button Press
        private float Timer01 = 0f;

        //Last Movement Vector3 Floats
        private Vector3 LidOriginalPosition;
        /// <summary>
        /// This starts as the crystal's position in the scene and is overwritten at the end of each
        /// crystal stage.
        /// </summary>
        private Vector3 CrystalOriginalPosition;

        //Lerp Timers subtration
        private float Lerp01 = 3f;
        /// <summary>
        /// All stage timers start at 3, matching the divisor of 3 in each blend factor, so every
        /// blend runs fully from 0 to 1.
        /// </summary>
        private float Lerp02 = 3f;
        private float Lerp03 = 3f;
        private float Lerp04 = 3f;

        //If there is a check if it was done playing once
        private bool isDonePlayingonce = true;

        //Set once all buttons are pressed
        private static bool ButtonsAllPressed;

        //Audio check, if played once, don't play again
        private bool AudioPlayed = false;

        [Header("Audio")]
        public AudioClip correctFeedbackClip;
        public AudioClip incorrectFeedbackClip;
        public AudioClip LevelComplete;
        public AudioClip boxOpen;
        public SFXManager sfxManager;
    }

    /// <summary>
    /// Lvl3PickUpObjects.cs
    /// 
    /// This script extends the PickUpObjects system for Level 3 only. It detects 
    /// interactable objects in the scene using a raycast from the player's perspective 
    /// and determines whether the object can be grabbed or if the player is blocked.
    /// 
    /// It provides specific Level 3 objective prompts, handles object highlighting,
    /// and prevents interaction if the player is holding an item.
    /// </summary>
    public class Lvl3PickUpObjects : MonoBehaviour
    {
        /// <summary>
        /// Called once per frame. Sets the objective text and checks whether 
        /// any interactable object is in range, unless a temporary message is being shown.
        /// </summary>
        public override void Update()
        {
            // The Level Three objective text is set again every frame.
            pickUp.SetObjectivePrompts(ObjectivePrompt.LevelThree_Objective_YoullNeverStopMeAuroraTheCrystalIsMineMuwhahahahaha);
            // Detection is skipped while a temporary message is shown, so the in-range state is
            // not changed then.
            if (!pickUp.GetTempOffMsg()) pickUp.SetObjInRange(DetectObjectInRange());
        }

        [Header("Player Reference")]
        public PickUpObjects pickUp;
        public Inventory inventorySystem;

        [SerializeField]
        public Transform playerModel;

        /// <summary>
        /// Performs a raycast from the player origin to detect whether there's an object 
        /// in front that can be interacted with.
        /// Updates prompts, highlights the object, and toggles state based on detection results.
        /// </summary>
        /// <returns>True if a valid interactable object is in range and not blocked.</returns>
        private bool DetectObjectInRange()
        {
            // Adjust the origin point for raycast
            Vector3 origin = pickUp.GetRayOrigin() + new Vector3(0f, 0.5f, 0f);
            //use the reverse of the player model's forward direction
            Vector3 direction = -playerModel.transform.forward;

            if (inventorySystem.GetCurrentSlotItem() != null)
            {
                // When an item is held, the ray is cast 1 unit higher, for 1.5 units above the ray
                // origin in total.
                origin += new Vector3(0f, 1f, 0f);
            }

            //check if it is a block and can it interact with the block (if the player is holding an item)
            if (Physics.Raycast(origin, direction, out RaycastHit defaultHit, pickUp.interactionDistance, pickUp.defaultLayerMask))
            {
                // This check holds for any object that was hit, so any hit on the default layer
                // while holding an item shows CannotDrop.
                if (defaultHit.transform.gameObject.HasComponent<Transform>())
                {
                    if (inventorySystem.GetCurrentSlotItem() != null)
                    {
                        pickUp.SetIsHoldingItemInRange(true);
                        pickUp.SetPrompts(MessagePrompt.CannotDrop);
                        return true;
                    }
                }
            }

            // Raycast to check for GrabObject
            if (Physics.Raycast(origin, direction, out RaycastHit hit, pickUp.interactionDistance, pickUp.pickUpLayerMask))
            {
                //if the player is interacting with a grabble object btw not a block
                if (hit.transform.gameObject.HasComponent<GrabObject>())
                {
                    if (hit.transform.gameObject.HasComponent<ObjectAbilities>())
                    {
                        if (inventorySystem.GetCurrentSlotItem() == null)
                        {
                            ObjectAbilities objAbilities = hit.transform.gameObject.GetComponent<ObjectAbilities>();

                            // Big blocks cannot be grabbed. When the ray hits one, control falls
                            // through to the checks below.
                            if (objAbilities.objectTag != "BigBlock")
                            {

                                GrabObject grabObject = hit.transform.gameObject.GetComponent<GrabObject>();
                                // Highlight the object if last hit is null
                                if (pickUp.GetLastDetectedObject() == null)
                                {
                                    pickUp.HighlightObject(grabObject.gameObject);
                                    pickUp.SetLastHighlightedObject(grabObject.gameObject);
                                }
                                // Remove highlight if hitting a different object
                                else if (pickUp.GetLastDetectedObject() != grabObject)
                                {
                                    // Only the highlight is removed here. The last highlighted
                                    // object is not changed, so the new object gets no highlight
                                    // on this frame.
                                    pickUp.RemoveHighlight();
                                }

                                // Update prompt to "Grab" if a new object is detected
                                if (pickUp.GetGrabObject() == null || pickUp.GetGrabObject() != grabObject)
                                {
                                    pickUp.SetGrabObject(grabObject);
                                    pickUp.SetPrompts(MessagePrompt.Grab);
                                }

                                pickUp.SetIsHoldingItemInRange(true);
                                return true; // Success for grabbable object
                            }
                        }
                    }
                    //if the player is interacting with a normal grabble object and it is not a blocked
                    else
                    {
                        if (inventorySystem.GetCurrentSlotItem() == null)
                        {
                            GrabObject grabObject = hit.transform.gameObject.GetComponent<GrabObject>();

                            // Highlight the object if last hit is null
                            if (pickUp.GetLastDetectedObject() == null && inventorySystem.GetCurrentSlotItem() == null)
                            {
                                pickUp.HighlightObject(grabObject.gameObject);
                                pickUp.SetLastHighlightedObject(grabObject.gameObject);
                            }
                            // Remove highlight if hitting a different object
                            else if (pickUp.GetLastDetectedObject() != grabObject)
                            {
                                pickUp.RemoveHighlight();
                            }

                            // Update prompt to "Grab" if a new object is detected
                            if ((pickUp.GetGrabObject() == null || pickUp.GetGrabObject() != grabObject) && (inventorySystem.GetCurrentSlotItem() == null))
                            {
                                pickUp.SetGrabObject(grabObject);
                                pickUp.SetPrompts(MessagePrompt.Grab);
                            }

                            pickUp.SetIsHoldingItemInRange(true);
                            return true; // Success for grabbable object
                        }
                    }

                    //if the hit is block
                    if (hit.transform.gameObject.HasComponent<ObjectAbilities>())
                    {
                        //show player is holding something that they cant interact with them
                        if (inventorySystem.GetCurrentSlotItem() != null)
                        {
                            // Stop further processing if holding an item
                            pickUp.SetIsHoldingItemInRange(true);
                            // This CannotDrop result applies only while an item is held. Otherwise
                            // execution drops through to the clear-state path below.
                            pickUp.SetPrompts(MessagePrompt.CannotDrop);
                            return true;
                        }
                    }
                    //if the player is holding an item and it is not a block
                    else
                    {
                        // Stop further processing if holding an item
                        pickUp.SetIsHoldingItemInRange(true);
                        // This path is reached only when an item is held and the hit object has no
                        // ObjectAbilities.
                        pickUp.SetPrompts(MessagePrompt.CannotDrop);
                        return true;
                    }

                }
            }



            // Clear state if no object is hit
            pickUp.SetGrabObject(null);
            // Grab state is cleared whenever no earlier branch returned, which includes a big
            // block hit with empty hands.
            pickUp.SetIsHoldingItemInRange(false);

            // Re-enable mesh renderer if moving away
            if (pickUp.GetLastDetectedObject() != null)
            {
                pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                pickUp.SetLastDetectedObject(null);
            }

            pickUp.RemoveHighlight();

            return false; // Nothing in range
        }
    }

    /// <summary>
    /// TVObjectiveTrigger.cs
    /// 
    /// This script disables the TV subtitle scripts when the player enters a 
    /// specific trigger zone. It ensures that the player won't see/hear the TV 
    /// subtitle after they have entered a certain area indicating level progression.
    /// 
    /// Used in Level 3's cinematic/environmental triggers to avoid redundant 
    /// information prompts.
    /// </summary>
    public class TVObjectiveTrigger : MonoBehaviour
    {
        /// <summary>
        /// Triggered when the player's collider enters the trigger area.
        /// Disables the TV subtitle scripts to prevent further prompts.
        /// </summary>
        /// <param name="other">The collider that entered the trigger.</param>
        public override void OnTriggerEnter(Collider other)
        {
            // The collider is matched to the player by instance ID, not by tag.
            if (other.InstanceID == Player.InstanceID)
            {
                tvNum1.DisableTV();
                tvNum2.DisableTV();
            }
        }

        // Reference to the first TV subtitle script
        public TVSubtitle tvNum1;
        // Reference to the second TV subtitle script
        public TVSubtitle tvNum2;
        // Reference to the player object
        public GameObject Player;
    }


    /// <summary>
    /// TVAudioTrigger.cs
    /// 
    /// Triggers and controls TV voiceline audio playback when the player 
    /// enters a defined area. Handles pausing/resuming playback based on 
    /// global pause state.
    /// </summary>
    public class TVAudioTrigger : MonoBehaviour
    {

        /// <summary>
        /// Manages TV audio logic based on pause state.
        /// Prevents audio from playing during gameplay pause and resumes afterward.
        /// </summary>
        public override void Update()
        {
            //If player was within the trigger and is on, then pause was toggles, stop playback
            if (wasOn && GlobalSettings.pauseOn)
            {
                // Stop runs on every paused frame while the player is in range. wasOnInit marks
                // that the clip must be replayed.
                audioSource.Stop();
                wasOnInit = true;
            }

            //If was already in trigger and in game already and resumed the game, then play audio again
            if (wasOn && !GlobalSettings.pauseOn && wasOnInit)
            {
                wasOnInit = false;
                // On resume the clip restarts from the beginning, because it was stopped and not
                // paused.
                audioSource.PlayOneShot(TVVoiceline1);
            }
        }

        /// <summary>
        /// Triggered when the player enters the trigger zone.
        /// Starts playing the TV voiceline.
        /// </summary>
        /// <param name="other">The collider that's entering the area</param>
        public override void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                // Entering the zone again plays another copy of the clip. PlayOneShot does not
                // stop a copy that is already playing.
                audioSource.PlayOneShot(TVVoiceline1);
                wasOn = true;
            }
        }

        /// <summary>
        /// Triggered when the player exits the trigger zone.
        /// Stops the voice line audio from further play.
        /// </summary>
        /// <param name="other">The collider that's exiting the area</param>
        public override void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                audioSource.Stop();
                wasOn = false;
            }
        }

        [Header("Audio Settings")]
        public AudioSource audioSource;
        public AudioClip TVVoiceline1;
        private bool wasOn = false;
        private bool wasOnInit = false;
    }

    /// <summary>
    /// PuddleAudio.cs
    /// 
    /// Plays a one-shot puddle water audio clip when the object is initialized.
    /// Reinforces environmental sound design in level transitions.
    /// </summary>
    public class PuddleAudio : MonoBehaviour
    {
        /// <summary>
        /// Automatically plays puddle audio when the object is created.
        /// Adds an AudioSource if one is missing and reuses it.
        /// </summary>
        public override void Awake()
        {
            // This makes sure an AudioSource exists before GetComponent below, so audioSource is
            // never left unset.
            if (!gameObject.HasComponent<AudioSource>()) gameObject.AddComponent<AudioSource>();

            audioSource = gameObject.GetComponent<AudioSource>();

            // With no clip assigned, nothing plays and no error is raised.
            if (puddleClip != null) audioSource.PlayOneShot(puddleClip);
        }

        /// <summary>
        /// Updates per frame. Currently unused.
        /// </summary>
        public override void Update()
        {

        }

        public AudioSource audioSource;
        public AudioClip puddleClip;
    }

    /// <summary>
    /// LightManager.cs
    /// 
    /// This script manages the lighting in a level, toggling lights on or off based 
    /// on the state of the player and the level progress. It handles various light 
    /// sources such as ceiling lights, panel lights, and special effects like flickering 
    /// lights. Additionally, it handles the interaction with power buttons to activate 
    /// and deactivate lights, with a flickering effect for some objective lights.
    /// </summary>
    public class LightManager : MonoBehaviour
    {
        /// <summary>
        /// When the game starts, initialize the flickering lights and corresponding buttons.
        /// </summary>
        public override void Start()
        {
            // Array of lights to be controlled
            flickerLights = new GameObject[] { area1CeilingLight2, area2CeilingLight2, area3CeilingLight2, area4CeilingLight2 };
            // Each flicker light must sit at the same index as its button, because Update reads
            // both arrays with currentIndex.
            flickerButtons = new global::PowerButton[] { button1, button2, button3, button4 };
        }

        public override void Update()
        {
            // These area toggles run again every frame while a button stays pressed, so they keep
            // the lights in their final states.
            if (button1.hasItTriggered)
            {
                toggleArea0Lights();
                toggleArea1Lights();

                // Particle Effects
                particle1LED.SetActive(true);
            }

            if (button2.hasItTriggered)
            {
                toggleArea2Lights();

                // Particle Effects
                particle2LED.SetActive(true);
            }

            if (button3.hasItTriggered)
            {
                toggleArea3Lights();

                // Particle Effects
                particle3LED.SetActive(true);
            }

            if (button4.hasItTriggered)
            {
                toggleArea4Lights();

                // Particle Effects
                particle4LED.SetActive(true);
            }




            // Once all four flicker lights are done, the rest of Update stops running.
            if (currentIndex >= flickerLights.Length)
                return;

            global::PowerButton button = flickerButtons[currentIndex];
            GameObject light = flickerLights[currentIndex];

            // Only the button at currentIndex is checked, so the flicker moves through areas 1 to
            // 4 in order. A button pressed early is handled only when its turn comes.
            if (button.hasItTriggered)
            {
                light.SetActive(true);

                currentIndex++;
                // ResetFlicker clears isFlickering after it is set above, so the next light starts
                // its flicker through the else branch on a later frame.
                ResetFlicker();

                if (currentIndex < flickerLights.Length)
                {
                    isFlickering = true;
                }
            }
            else
            {
                if (!isFlickering)
                {
                    // This starts a new flicker cycle once the previous one has ended. As a
                    // result, the light waiting for its button keeps flickering until that button
                    // is pressed.
                    isFlickering = true;
                }

                UpdateFlicker(light);
            }
        }

        /// <summary>
        /// Toggles the lights in Area 0, turning on ceiling lights, panel lights, 
        /// and turning off special effects in that area.
        /// </summary>
        private void toggleArea0Lights()
        {
            //Turn On
            area0CeilingLight1.SetActive(true);
            area0CeilingLight2.SetActive(true);
            area0PanelLight1.SetActive(true);
            area0PanelLight2.SetActive(true);

            //Turn Off
            area0PanelOff1.SetActive(false);
            area0PanelOff2.SetActive(false);
            area0TVLight1.SetActive(false);
            area0TVLight2.SetActive(false);
            area0ChestLight1.SetActive(false);
            area0ChestLight2.SetActive(false);
        }

        /// <summary>
        /// Toggles the lights in Area 1, turning on ceiling lights, panel lights, 
        /// and adjusting other light objects.
        /// </summary>
        private void toggleArea1Lights()
        {
            //Turn On
            area1CeilingLight1.SetActive(true);
            area1CeilingLight2.SetActive(true);
            area1PanelLight1.SetActive(true);
            area1PanelLight2.SetActive(true);

            //Turn Off
            area1PanelOff1.SetActive(false);
            area1PanelOff2.SetActive(false);
            area1TVLight1.SetActive(false);
            area1ObjectiveLight1.SetActive(false);
            button1LED.SetActive(true);

            //Turn On Next Area
            area2ObjectiveLight1.SetActive(true);
        }

        /// <summary>
        /// Toggles the lights in Area 2, turning on ceiling lights, panel lights, 
        /// and adjusting other light objects.
        /// </summary>
        private void toggleArea2Lights()
        {
            //Turn On
            area2CeilingLight1.SetActive(true);
            area2CeilingLight2.SetActive(true);
            area2CeilingLight3.SetActive(true);
            area2PanelLight1.SetActive(true);
            area2PanelLight2.SetActive(true);
            area2PanelLight3.SetActive(true);

            //Turn Off
            area2PanelOff1.SetActive(false);
            area2PanelOff2.SetActive(false);
            area2PanelOff3.SetActive(false);
            area2ObjectiveLight1.SetActive(false);
            button2LED.SetActive(true);

            //Turn On Next Area
            area3TVLight1.SetActive(true);
            area3ObjectiveLight1.SetActive(true);
        }

        /// <summary>
        /// Toggles the lights in Area 3, turning on ceiling lights, panel lights, 
        /// and adjusting other light objects.
        /// </summary>
        private void toggleArea3Lights()
        {
            //Turn On
            area3CeilingLight1.SetActive(true);
            area3CeilingLight2.SetActive(true);
            area3PanelLight1.SetActive(true);
            area3PanelLight2.SetActive(true);

            //Turn Off
            area3PanelOff1.SetActive(false);
            area3PanelOff2.SetActive(false);
            area3ObjectiveLight1.SetActive(false);
            button3LED.SetActive(true);

            //Turn On Next Area
            area4ObjectiveLight1.SetActive(true);
        }

        /// <summary>
        /// Toggles the lights in Area 4, turning on ceiling lights and panel lights,
        /// and turns off objective lights.
        /// </summary>
        private void toggleArea4Lights()
        {
            //Turn On
            area4CeilingLight1.SetActive(true);
            area4CeilingLight2.SetActive(true);
            area4PanelLight1.SetActive(true);
            area4PanelLight2.SetActive(true);

            //Turn Off
            area4PanelOff1.SetActive(false);
            area4PanelOff2.SetActive(false);
            area4ObjectiveLight1.SetActive(false);
            button4LED.SetActive(true);
        }

        /// <summary>
        /// Resets the flickering state to allow new flickering effects.
        /// </summary>
        private void ResetFlicker()
        {
            isFlickering = false;
            flickerTimer = 0f;
            totalFlickerTime = 0f;
        }

        /// <summary>
        /// Updates the flickering effect on a light object.
        /// </summary>
        /// <param name="light">The light object to update</param>
        private void UpdateFlicker(GameObject light)
        {
            if (!isFlickering) return;

            flickerTimer += Time.deltaTime;
            totalFlickerTime += Time.deltaTime;

            // With a 1.2 second duration and a 0.1 second interval, each burst gives about 12
            // random on/off toggles and then leaves the light on.
            if (totalFlickerTime >= flickerDuration)
            {
                isFlickering = false;
                light.SetActive(true);
                ResetFlicker();
            }
            else if (flickerTimer >= flickerInterval)
            {
                flickerTimer = 0f;
                // Each toggle shows the light with a 50% chance.
                bool showLight = RandomFloat(0f, 1f) > 0.5f;
                light.SetActive(showLight);
            }
        }

        /// <summary>
        /// Method to decide whether to show or flicker the light object from object panel
        /// </summary>
        /// <param name="min">min value of float</param>
        /// <param name="max">max value of float</param>
        /// <returns>A random float between min and max</returns>
        private float RandomFloat(float min, float max)
        {
            return (float)(rng.NextDouble() * (max - min) + min);
        }



        [Header("AREA 0")]
        public GameObject area0CeilingLight1;
        public GameObject area0CeilingLight2;

        public GameObject area0TVLight1;
        public GameObject area0TVLight2;

        public GameObject area0ChestLight1;
        public GameObject area0ChestLight2;

        [Header("AREA 0 Light Panels")]
        public GameObject area0PanelLight1;
        public GameObject area0PanelLight2;

        [Header("AREA 0 Light-Off Panels")]
        public GameObject area0PanelOff1;
        public GameObject area0PanelOff2;

        [Header("AREA 1")]
        public GameObject area1CeilingLight1;
        public GameObject area1CeilingLight2;

        public GameObject area1TVLight1;
        public GameObject area1ObjectiveLight1;


        [Header("AREA 1 Light Panels")]
        public GameObject area1PanelLight1;
        public GameObject area1PanelLight2;

        [Header("AREA 1 Light-Off Panels")]
        public GameObject area1PanelOff1;
        public GameObject area1PanelOff2;


        [Header("AREA 2")]
        public GameObject area2CeilingLight1;
        public GameObject area2CeilingLight2;
        public GameObject area2CeilingLight3;

        public GameObject area2ObjectiveLight1;

        [Header("AREA 2 Light Panels")]
        public GameObject area2PanelLight1;
        public GameObject area2PanelLight2;
        public GameObject area2PanelLight3;

        [Header("AREA 2 Light-Off Panels")]
        public GameObject area2PanelOff1;
        public GameObject area2PanelOff2;
        public GameObject area2PanelOff3;


        [Header("AREA 3")]
        public GameObject area3CeilingLight1;
        public GameObject area3CeilingLight2;
        public GameObject area3TVLight1;


        public GameObject area3ObjectiveLight1;

        [Header("AREA 3 Light Panels")]
        public GameObject area3PanelLight1;
        public GameObject area3PanelLight2;

        [Header("AREA 3 Light-Off Panels")]
        public GameObject area3PanelOff1;
        public GameObject area3PanelOff2;

        [Header("AREA 4")]
        public GameObject area4CeilingLight1;
        public GameObject area4CeilingLight2;


        public GameObject area4ObjectiveLight1;

        [Header("AREA 4 Light Panels")]
        public GameObject area4PanelLight1;
        public GameObject area4PanelLight2;

        [Header("AREA 4 Light-Off Panels")]
        public GameObject area4PanelOff1;
        public GameObject area4PanelOff2;

        [Header("Power Button Reference")]
        public global::PowerButton button1;
        public global::PowerButton button2;
        public global::PowerButton button3;
        public global::PowerButton button4;

        [Header("Power Button LED")]
        public GameObject button1LED;
        public GameObject button2LED;
        public GameObject button3LED;
        public GameObject button4LED;

        [Header("Particle Button LED")]
        public GameObject particle1LED;
        public GameObject particle2LED;
        public GameObject particle3LED;
        public GameObject particle4LED;


        //Flickering Light Variables

        private GameObject[] flickerLights;
        private global::PowerButton[] flickerButtons;

        private int currentIndex = 0;
        private bool isFlickering = false;
        private float flickerTimer = 0f;
        private float totalFlickerTime = 0f;

        private float flickerInterval = 0.1f;
        private float flickerDuration = 1.2f;

        private System.Random rng = new System.Random();
    }

    /// <summary>
    /// DrHollowWalkingAudio.cs
    /// 
    /// Plays footstep sounds for Dr. Hollow when he's in a walking state. The current 
    /// surface, detected via trigger tags, is passed along with each footstep so the
    /// audio adapts when stepping into each section from level one to four, making 
    /// character audio feel more dynamic and realistic.
    ///
    /// Footsteps are timed here instead of through the animation to keep the
    /// audio consistent while the animation loops.
    /// </summary>

    public class DrHollowWalkingAudio : MonoBehaviour
    {
        /// <summary>
        /// Getting the audioSource component to play sounds attached on the gameObject.
        /// </summary>
        public override void Awake()
        {
            // This assumes an AudioSource is already on the object. Unlike PuddleAudio, none is
            // added here.
            audioSource = gameObject.GetComponent<AudioSource>();
        }

        public override void Update()
        {
            if (!isWalking)
                return;

            footstepTimer += Time.deltaTime;

            if(footstepTimer >= footstepInterval)
            {
                PlayFootstep();
                footstepTimer = 0f;
            }
        }

        /// <summary>
        /// Method to check is the character in the walking state provided by the messaging system
        /// </summary>
        public void StartWalking()
        {
            isWalking = true;

            // Starting the timer at the interval makes the first footstep play on the next Update,
            // not after a 0.5 second wait.
            footstepTimer = footstepInterval; //this way, it will automatically play the next footstep
        }

        /// <summary>
        /// Method to set walking states back to false, so that it will not play footstep afterward
        /// </summary>
        public void StopWalking()
        {
            isWalking = false;

            footstepTimer = 0f;
        }

        /// <summary>
        /// The footstep method is called and plays the footstep SFX for the current surface.
        /// </summary>
        private void PlayFootstep()
        {
            Debug.Log(currentSurfaceTag);

            //the surface value is passed as a list
            string[] tag = { currentSurfaceTag };

            //play the footstep with the current surface as the "Surface" parameter
            audioSource.PlayOneShot(grassStep, tag, new string[] { "Surface" });
        }


        /// <summary>
        /// When the Dr.Hollow walks to a different surface, then remember that surface for the footsteps
        /// </summary>
        /// <param name="other">The object that makes Dr.Hollow walks</param>
        public override void OnTriggerEnter(Collider other)
        {
            string tag = other.tag;

            // Only these three tags change the surface. Other triggers leave the current surface
            // as it is.
            if (tag == "Grass" || tag == "Wood" || tag == "Chemical")
            {
                currentSurfaceTag = tag;
            }
        }

        /// <summary>
        /// default surface context
        /// </summary>
        /// <param name="other">The object that makes Dr.Hollow walks</param>
        public override void OnTriggerExit(Collider other)
        {
            string tag = other.tag;
            if (tag == "Wood" || tag == "Chemical")
            {
                // Leaving a Wood or Chemical zone resets the surface to Grass, even if another
                // zone still overlaps.
                currentSurfaceTag = "Grass";
            }
        }

        private AudioSource audioSource;
        public AudioClip grassStep;

        private bool isWalking = false;
        //since the animation is 2 seconds, would need to play audio within the half
        private float footstepInterval = 0.5f; 
        private float footstepTimer = 0f;
        private string currentSurfaceTag = "Grass";
    }

    /// <summary>
    /// SplashScreen.cs
    /// 
    /// Plays a sequence of 3 splash screen logos that fade in, stay, and 
    /// fade out.
    /// </summary>
    public class SplashScreen : MonoBehaviour
    {
        /// <summary>
        /// Sets up splash screen logos transparent (at alpha 0) to prepare for fading-in sequence
        /// </summary>
        public override void Start()
        {
            SetAlpha(TeamLogo, 0);
            SetAlpha(MirerelLogo, 0);
            SetAlpha(FmodLogo, 0);
        }

        /// <summary>
        /// Handles timed animation routine for 3 splash screens. Each goes through 3 phase; fade-in,
        /// hold-on, then fade-out. 
        /// </summary>
        public override void Update()
        {
            stateTimer += Time.deltaTime;

            // Skip conditions
            if (Input.GetKeyDown(KeyCode.Space) ||
                Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetKeyDown(KeyCode.Return) ||
                Input.GetMouseDown(0) ||
                Input.GetKeyDown(KeyCode.Enter))
            {
                // Once set, skip is never cleared, so every later stage is shortened and the scene
                // change happens early.
                skip = true;
            }

            // The states run in the order Mirerel, FMOD, Team, which is not the order the enum
            // lists them.
            switch (currentState)
            {
                case SplashState.FadeInMirerel:
                    float mirerelFadeAlpha = stateTimer / fadeDuration;
                    // The alpha is clamped to 1 because stateTimer can run past fadeDuration on
                    // the last frame.
                    mirerelFadeAlpha = (mirerelFadeAlpha > 1f) ? 1f : mirerelFadeAlpha;

                    SetAlpha(MirerelLogo, mirerelFadeAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        ChangeState(SplashState.HoldMirerel);

                        // With skip set, the hold stage is left out and the logo goes straight to
                        // fading out.
                        if(skip)
                        {
                            ChangeState(SplashState.FadeOutMirerel);
                        }
                    }
                    break;

                case SplashState.HoldMirerel:
                    SetAlpha(MirerelLogo, 1f);

                    if(skip)
                    {
                        // Setting the timer to the hold length lets the check below change the
                        // state on this same frame.
                        stateTimer = holdDuration; //let the hold condition catch this and change state
                    }

                    if (stateTimer >= holdDuration)
                    {
                        ChangeState(SplashState.FadeOutMirerel);
                    }
                    break;

                case SplashState.FadeOutMirerel:
                    float mirerelFadeOutAlpha = stateTimer / fadeDuration;
                    mirerelFadeOutAlpha = (mirerelFadeOutAlpha > 1f) ? 1f : mirerelFadeOutAlpha;

                    SetAlpha(MirerelLogo, 1f - mirerelFadeOutAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        if(skip)
                        {
                            // With skip set, the start scene is loaded once a fade-out completes.
                            // ChangeState still runs right after this call.
                            SceneManager.SetActiveScene("startscene.sc");
                        }

                        ChangeState(SplashState.FadeInFMOD);
                    }
                    break;

                case SplashState.FadeInFMOD:
                    float fmodFadeAlpha = stateTimer / fadeDuration;
                    fmodFadeAlpha = (fmodFadeAlpha > 1f) ? 1f : fmodFadeAlpha;

                    SetAlpha(FmodLogo, fmodFadeAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        ChangeState(SplashState.HoldFMOD);
                        if (skip)
                        {
                            ChangeState(SplashState.FadeOutFMOD);
                        }
                    }
                    break;

                case SplashState.HoldFMOD:
                    SetAlpha(FmodLogo, 1f);

                    if (skip)
                    {
                        stateTimer = holdDuration; //let the hold condition catch this and change state
                    }

                    if (stateTimer >= holdDuration)
                    {
                        ChangeState(SplashState.FadeOutFMOD);
                    }
                    break;

                case SplashState.FadeOutFMOD:
                    float fmodFadeOutAlpha = stateTimer / fadeDuration;
                    fmodFadeOutAlpha = (fmodFadeOutAlpha > 1f) ? 1f : fmodFadeOutAlpha;

                    SetAlpha(FmodLogo, 1f - fmodFadeOutAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        if (skip)
                        {
                            SceneManager.SetActiveScene("startscene.sc");
                        }

                        ChangeState(SplashState.FadeInTeam);
                    }
                    break;

                case SplashState.FadeInTeam:
                    float teamFadeAlpha = stateTimer / fadeDuration;
                    teamFadeAlpha = (teamFadeAlpha > 1f) ? 1f : teamFadeAlpha;

                    SetAlpha(TeamLogo, teamFadeAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        ChangeState(SplashState.HoldTeam);
                        if(skip)
                        {
                            ChangeState(SplashState.FadeOutTeam);
                        }
                    }
                    break;

                case SplashState.HoldTeam:
                    SetAlpha(TeamLogo, 1f);

                    if (skip)
                    {
                        stateTimer = holdDuration; //let the holdTeam condition catch this and change state
                    }

                    if (stateTimer >= holdDuration)
                    {
                        ChangeState(SplashState.FadeOutTeam);
                    }
                    break;

                case SplashState.FadeOutTeam:
                    float teamFadeOutAlpha = stateTimer / fadeDuration;
                    teamFadeOutAlpha = (teamFadeOutAlpha > 1f) ? 1f : teamFadeOutAlpha;

                    SetAlpha(TeamLogo, 1f - teamFadeOutAlpha);

                    if (stateTimer >= fadeDuration)
                    {
                        // This runs on every frame once the timer reaches the fade length, because
                        // the state is never changed after it.
                        SceneManager.SetActiveScene("startscene.sc");
                    }
                    break;
            }
        }

        private bool skip = false;
        public float fadeDuration = 1.0f;
        public float holdDuration = 2.5f;

        /// <summary>
        /// enumerated the state where the machine is in various phases
        /// </summary>
        enum SplashState
        {
            FadeInTeam,
            HoldTeam,
            FadeOutTeam,
            FadeInMirerel,
            HoldMirerel,
            FadeOutMirerel,
            FadeInFMOD,
            FadeOutFMOD,
            HoldFMOD,
        }
        /// <summary>
        /// The sequence begins with the Mirerel logo, not with the first enum value.
        /// </summary>
        SplashState currentState = SplashState.FadeInMirerel;

        private float stateTimer = 0;
        /// <summary>
        /// Move to next state condition
        /// </summary>
        /// <param name="newState">The state to move to</param>
        private void ChangeState(SplashState newState)
        {
            currentState = newState;
            // Each state measures its own time from zero.
            stateTimer = 0;
        }

        /// <summary>
        /// Helper function for setting the current alpha value 
        /// so that logo appears progressively smooth.
        /// </summary>
        /// <param name="obj">Object / texture to adjust alpha</param>
        /// <param name="alpha">Percentage of visibility</param>
        private void SetAlpha(GameObject obj, float alpha)
        {
            SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
            Color col = sr.color;
            col.a = alpha;
            sr.color = col;
        }

        public GameObject TeamLogo;
        public GameObject MirerelLogo;
        public GameObject FmodLogo;
    }

    /// <summary>
    /// FadeinScreen.cs
    /// 
    /// Handles the initial fade-in effect from a black overlay when the game 
    /// scene first loads. This is done by reducing the alpha (transparency)
    /// of an overlay sprite over a fixed duration.
    /// </summary>
    public class FadeinScreen : MonoBehaviour
    {
        /// <summary>
        /// Initializes the fade overlay and sets it to fully opaque (black).
        /// </summary>
        public override void Start()
        {
            fading = Overlay.GetComponent<SpriteRenderer>();
            // Alpha here is on a 0 to 255 scale. SetAlpha converts it to 0 to 1.
            SetAlpha(255);
        }

        /// <summary>
        /// Gradually reduces the overlay alpha per frame to simulate a fade-in effect.
        /// Runs only during the beginning of the scene.
        /// </summary>
        public override void Update()
        {
            timer += Time.deltaTime;

            float fadeAlpha = timer / fadeDuration;
            fadeAlpha = (fadeAlpha > 1) ? 1 : fadeAlpha;

            // For example, halfway through a 1 second fade the alpha is 127.5 / 255, which is 0.5.
            float alpha = 255 * (1 - fadeAlpha);

            // This keeps running after the fade ends and sets alpha to 0 on every frame.
            SetAlpha(alpha);
        }

        /// <summary>
        /// Helper function for setting the current alpha value 
        /// so that fade-in effect appears progressively smooth.
        /// </summary>
        /// <param name="alpha">value between 0-255.</param>
        private void SetAlpha(float alpha)
        {
            Color col = fading.color;
            col.a = alpha / 255;
            fading.color = col;
        }

        public float fadeDuration = 1f;
        public GameObject Overlay;

        private float timer = 0;
        private SpriteRenderer fading;
    }

    /// <summary>
    /// GlassParticleEffect.cs
    /// 
    /// This script handles the activation of a glass particle effect when triggered. 
    /// It adjusts the position of the glass particle effect to match the position of 
    /// its parent object, then triggers the particle system by starting its playback.
    ///
    /// Attached with GlassFence.cs
    /// 
    /// Thus, this script is part of the scripting for the object glass.
    /// </summary>
    public class GlassParticleEffect : MonoBehaviour
    {
        /// <summary>
        /// Called when the script needs to play the glass particle effect.
        /// This method will position the glass particle effect and start its particle system.
        /// </summary>
        public void PlayParticleEffect()
        {
            // Only the local position is copied, so the particle lines up only if both objects
            // share a parent space.
            glassParticle.GetComponent<Transform>().localPosition = gameObject.GetComponent<Transform>().localPosition;
            glassParticle.GetComponent<ParticleSystem>().Start();
        }

        [Header("Glass Particle Effect")]
        public GameObject glassParticle;
    }

    /// <summary>
    /// BlockParticles.cs
    /// 
    /// This script handles the playback of particle effects when a block undergoes scaling changes.
    /// It manages both the "happy" and "sad" particles based on whether the block has changed size 
    /// to a larger or smaller state. Additionally, it supports drop particles when a block lands 
    /// after a scaling event, with separate effects for small and large blocks.
    /// </summary>
    public class BlockParticles : MonoBehaviour
    {
        /// <summary>
        /// Initialization method to stop any active particle systems at the start of the game.
        /// If the drop particles are available, it disables all particle effects initially.
        /// </summary>
        public override void Start()
        {
            // Only smallDropParticles is checked for null, yet all four systems are used inside
            // this block.
            if (smallDropParticles != null)
            {
                happyParticles.GetComponent<ParticleSystem>().Stop();
                sadParticles.GetComponent<ParticleSystem>().Stop();
                smallDropParticles.GetComponent<ParticleSystem>().Stop();
                bigDropParticles.GetComponent<ParticleSystem>().Stop();
            }
        }

        /// <summary>
        /// This method updates the playback of particles based on the block's state.
        /// It checks whether the block has changed to a "big" or "small" state, triggers
        /// the corresponding particles, and handles the drop particle effect when the block lands.
        /// </summary>
        public override void Update()
        {
            // Check if the block has changed to a large state
            if (block.GetComponent<ObjectAbilities>().blockChangeToBig)
            {
                //Set the position of the particle underneath it
                Vector3 elevation = new Vector3(block.transform.localPosition.x, block.transform.localPosition.y - 5f, block.transform.localPosition.z);
                //Move the particle to that position
                happyParticles.transform.localPosition = elevation;
                //Set the radius of the particle effect based on the block scale
                happyParticles.GetComponent<ParticleSystem>().radius = 0.8f * block.transform.localScale.x;
                //Start the happy particle effect
                happyParticles.GetComponent<ParticleSystem>().Start();
                //Reset the flag so that it is only play once
                block.GetComponent<ObjectAbilities>().blockChangeToBig = false;
            }
            // Check if the block has changed to a small state
            else if (block.GetComponent<ObjectAbilities>().blockChangeToSmall)
            {
                //Move the particle to the same position as the block
                sadParticles.transform.localPosition = block.transform.localPosition;
                //Set the radius of the particle effect based on the block scale
                sadParticles.GetComponent<ParticleSystem>().radius = 0.8f * block.transform.localScale.x;
                //Start the sad particle effect
                sadParticles.GetComponent<ParticleSystem>().Start();
                //Reset the flag so that it is only play once
                block.GetComponent<ObjectAbilities>().blockChangeToSmall = false;
            }

            // Check for landing particles if small drop particles are available
            if (smallDropParticles != null)
            {
                // Check if the block has landed
                if (block.GetComponent<ObjectAbilities>().hasLandedFromScale)
                {
                    // Check for the small block's landing
                    if (block.GetComponent<ObjectAbilities>().objectTag == "SmallBlock")
                    {
                        // The small block's landing particles start smallHeight, 1.5 by default,
                        // below the block's local position.
                        Vector3 elevation = new Vector3(block.transform.localPosition.x, block.transform.localPosition.y - smallHeight, block.transform.localPosition.z);
                        smallDropParticles.transform.localPosition = elevation;
                        smallDropParticles.GetComponent<ParticleSystem>().Start();
                        block.GetComponent<ObjectAbilities>().hasLandedFromScale = false;
                    }
                    // Check for the big block's landing
                    if (block.GetComponent<ObjectAbilities>().objectTag == "BigBlock")
                    {
                        // The big block's landing particles start bigHeight, 6 by default, below
                        // the block's local position.
                        Vector3 elevation = new Vector3(block.transform.localPosition.x, block.transform.localPosition.y - bigHeight, block.transform.localPosition.z);
                        bigDropParticles.transform.localPosition = elevation;
                        bigDropParticles.GetComponent<ParticleSystem>().Start();
                        block.GetComponent<ObjectAbilities>().hasLandedFromScale = false;
                    }
                }
            }
        }

        [Header("Refernce to block")]
        public GameObject block;
        [Header("Particles")]
        public GameObject happyParticles;
        public GameObject sadParticles;
        public GameObject smallDropParticles;
        public GameObject bigDropParticles;
        [Header("Drop Particle Height")]
        public float smallHeight = 1.5f;
        public float bigHeight = 6.0f;
    }

}
