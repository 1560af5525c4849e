/*
 * Drives the player's handheld phone remote. Tab switches between third-person play and a
 * first-person aiming mode. In that mode, a ray from the camera picks objects carrying
 * ObjectAbilities, outlines them and shows their ability, and a left click performs the selected Q
 * or E ability. The phone's motion is a small state machine that animatePhone advances once per
 * Update. ToggleView and HandleRaycast only change currentState, and the return to third person
 * waits in pendingThirdPersonReturn until the put-away animation reaches CompleteClose. HUD
 * objects are switched every frame according to the mode, and pausing skips all of it.
 */
namespace Borealis
{
    public class RemoteContoller : MonoBehaviour
    {
        /// <summary>
        /// TakeOut, Open, Close and PutAway are animated by animatePhone; the remaining values are
        /// resting states in which animatePhone changes nothing.
        /// </summary>
        public enum PhoneAnimationState
        {
            IdleClose,
            IdleOpen,
            TakeOut,
            PutAway,
            Close,
            Open,
            CompleteOpen,
            CompleteClose,
            Idle
        }
        
        [Header("Camera Settings")] [SerializeField]
        private GameObject playerCamera;
        [SerializeField] private Transform firstPersonTransform; // Means the absolute position when the camera is in first person.
        [SerializeField] private GameObject playermodel;
        
        [Header("Ability UI")]
        [SerializeField] private SpriteRenderer qAbilityImage;
        [SerializeField] private Sprite qPressedSprite;
        [SerializeField] private Sprite qDefaultSprite;
        [SerializeField] private SpriteRenderer eAbilityImage;
        [SerializeField] private Sprite ePressedSprite;
        [SerializeField] private Sprite eDefaultSprite;
        [SerializeField] private GameObject Phone;
        [SerializeField] private GameObject Phonetop;
        [SerializeField] private GameObject CameraBorder;
        [SerializeField] private GameObject abilityText;
        [SerializeField] private Text abilityNameText;
        [SerializeField] private Text happyButtonText;
        [SerializeField] private Text sadButtonText;
        [SerializeField] private GameObject happyButtonSelector;
        [SerializeField] private GameObject sadButtonSelector;
        
        public GameObject panel;
        public GameObject tabHotkey;
        public GameObject tabIcon;
        public GameObject objective;
        public GameObject escIcon;
        public GameObject escHotkey;
        
        [Header("Audio Reference")]
        [SerializeField] private MoodSwitcherAudioManager audioManager;
        
        [Header("Layer Masks")]
        public LayerMask detectObjLayerMask;

        public ThirdPersonCamera thirdPersonCameraScript;
        public ThirdPersonController thirdPersonControllerScript;
        public CameraOcclusionHandler occlusionHandlerScript;
        public float remoteDistance = 25f;
        public float positionThreshold = 0.1f;
        public bool isFirstPerson = false; // Means the camera is seeying the whole scene. 
        private GameObject lastHighlightedObject = null;
        private int selectedButton = 0; // 0 = Happy, 1 = Sad
        private ObjectAbilities currentObjectAbilities = null;
        private bool isUIShown = false;
        public bool isObjAbilityNear = false;
        public bool isTabActive = true;

        /// <summary>
        /// Durations in seconds: taking out and opening take 0.5 s, while closing and putting away
        /// take 0.1 s.
        /// </summary>
        private float timeToAnimatePhoneOpen = 0.5f;
        private float timeToAnimatePhoneClose = 0.1f;
        /// <summary>
        /// Shared by every animated state and reset to 0 when a state finishes. If ToggleView
        /// switches state mid-animation, the new state begins with the time already accumulated.
        /// </summary>
        private float timePassed = 0;
        /// <summary>
        /// Starts in the resting state reached after putting the phone away, matching the hidden
        /// phone set up in Start.
        /// </summary>
        private PhoneAnimationState currentState = PhoneAnimationState.CompleteClose;
        /// <summary>
        /// Set by ToggleView when leaving first person. Update completes the switch once the phone
        /// reaches CompleteClose.
        /// </summary>
        private bool pendingThirdPersonReturn = false;

        public override void Start()
        {
            tabHotkey.SetActive(false);
            tabIcon.SetActive(false);
            // These local positions are the put-away and closed poses that the TakeOut and Open
            // animations start from.
            Phone.transform.localPosition = new Vector3(.7f, -.1f, 0);
            Phonetop.transform.localPosition = new Vector3(-.58f, 0, 0);
            Phone.SetActive(false);
            abilityText.SetActive(false);
            CameraBorder.SetActive(false);
            
            // Overrides any inspector value with the DetectObjects and Player layers;
            // HandleRaycast inverts this mask with ~.
            int combinedLayerMask = LayerMask.GetMask("DetectObjects", "Player");
            detectObjLayerMask = new LayerMask(combinedLayerMask);
        }

        public override void Update()
        {
            // Returning before animatePhone freezes the phone animation while paused.
            if (GlobalSettings.pauseOn)return;
            
            animatePhone();

            if (Input.GetKeyDown(KeyCode.Tab))
            {
                // The view toggles only when the current inventory slot is empty; an Inventory
                // component is expected on this object.
                Inventory inventory = this.gameObject.GetComponent<Inventory>();
                if (inventory.GetCurrentSlotItem() == null)
                {
                    Debug.Log("Toggling view");
                    ToggleView();
                }
            }

            // transition back into third person when the phone finished animation
            if(pendingThirdPersonReturn && currentState == PhoneAnimationState.CompleteClose)
            {
                // Moving to Idle, rather than staying in CompleteClose, makes this block run once
                // per return. isFirstPerson flips only here on the way back, so the first-person
                // branch below keeps running during the put-away animation.
                currentState = PhoneAnimationState.Idle;
                isFirstPerson = !isFirstPerson;
                thirdPersonControllerScript.DisablePlayerMovement(false);
                audioManager.StopFirstPersonAudio();
                RemoveHighlightObj();
                panel.SetActive(true);
                // SwapCameraView is also called when entering first person, so these calls stay
                // paired.
                occlusionHandlerScript.SwapCameraView();
                Phone.SetActive(false);
                CameraBorder.SetActive(false);
                pendingThirdPersonReturn = false;
            }

            // Only allow interaction when in first-person mode
            if (isFirstPerson)
            {
                // The text is hidden every frame first; HandleRaycast shows it again only while an
                // object with abilities is targeted.
                abilityText.SetActive(false);
                // Order matters: the raycast sets currentObjectAbilities and the selection updates
                // before a click is confirmed. HandleAbilityUI then receives whether the ability
                // succeeded.
                HandleRaycast();
                UpdateButtonSelection();
                
                bool check = false;
                if (Input.GetKeyDown(KeyCode.Mouse0) && currentObjectAbilities != null)
                {
                    check = ConfirmSelection();
                }

                HandleAbilityUI(check);
                
                tabHotkey.SetActive(false);
                tabIcon.SetActive(false);
                escIcon.SetActive(false);
                escHotkey.SetActive(false);
                objective.SetActive(false);
                Phone.SetActive(true);
                CameraBorder.SetActive(true);
            }
            else
            {
                // The Tab prompt appears only while other code reports an ability object nearby.
                if (isObjAbilityNear)
                {
                    tabHotkey.SetActive(true);
                    tabIcon.SetActive(true);
                    isTabActive = true;
                }
                else
                {
                    tabHotkey.SetActive(false);
                    tabIcon.SetActive(false);
                }
                escIcon.SetActive(true);
                escHotkey.SetActive(true);
                objective.SetActive(true);
            }
        }

        // Toggle function to switch camera mode
        public void ToggleView()
        {
            // Entering is immediate: movement stops and isFirstPerson flips now, while TakeOut
            // slides the phone in over later frames.
            if (!isFirstPerson) // Third person -> first person
            {
                thirdPersonControllerScript.DisablePlayerMovement(true);
                //Play audio
                Debug.Log("playing Audio Clip");
                audioManager.StartFirstPersonAudio();
                panel.SetActive(false);
                
                currentState = PhoneAnimationState.TakeOut;
                occlusionHandlerScript.SwapCameraView();
                isFirstPerson = !isFirstPerson;
            }
            else // First person -> Third person
            {
                // Further Tab presses are ignored while a return is already pending.
                if (!pendingThirdPersonReturn)
                {
                    // If the top is already closed, the phone goes straight to PutAway. Otherwise
                    // Close runs first, and animatePhone chains it to PutAway because
                    // pendingThirdPersonReturn is set.
                    if (currentState == PhoneAnimationState.IdleClose || currentState == PhoneAnimationState.CompleteOpen)
                    {
                       currentState = PhoneAnimationState.PutAway;
                    }
                    else
                    {
                        currentState = PhoneAnimationState.Close;
                    }
                    pendingThirdPersonReturn = true;
                }
            }
        }

        private void HandleRaycast()
        {
            Ray ray = new Ray(playerCamera.transform.position, playerCamera.transform.forward);
            RaycastHit hit;

            // Shoots a raycast and passes through all the objects except DetectObjects items. A hit
            // on an object without abilities clears the target like a miss.
            if (Physics.Raycast(ray, out hit, remoteDistance, ~detectObjLayerMask) && hit.collider.gameObject.HasComponent<ObjectAbilities>()) 
            {
                if (hit.collider.gameObject.HasComponent<ObjectAbilities>())
                {
                    ObjectAbilities objectAbilities = hit.collider.gameObject.GetComponent<ObjectAbilities>();
                    if (objectAbilities != null)
                    {
                        // Clearing the previous outline before replacing lastHighlightedObject
                        // keeps one object outlined. Aiming at the same object turns its outline
                        // off and on again each frame.
                        RemoveHighlightObj(); // the outline leaves the object aimed at before
                        lastHighlightedObject = hit.transform.gameObject;
                        // isUIShown makes the show and hide sounds play only on a change, not
                        // every frame.
                        if (!isUIShown)
                        {
                            audioManager.PlayUIShowSound();
                            isUIShown = true;
                        }
                        // The top opens only from closed resting states, so an animation already
                        // in progress is not restarted.
                        if (currentState == PhoneAnimationState.IdleClose || currentState == PhoneAnimationState.CompleteOpen)
                        {
                            currentState = PhoneAnimationState.Open;
                        }

                        abilityText.SetActive(true);
                        currentObjectAbilities = objectAbilities;
                        UpdateAbilityInfo(objectAbilities);
                        HighlightObj(lastHighlightedObject);
                    }
                    else 
                    {
                        if (isUIShown)
                        {
                            audioManager.PlayUIHideSound();
                            isUIShown = false;
                        }
                        if (currentState == PhoneAnimationState.IdleOpen)
                        {
                            currentState = PhoneAnimationState.Close;
                        }

                        abilityText.SetActive(false);
                        ClearAbilityInfo();
                        RemoveHighlightObj();
                    }   
                }
            }
            else
            {
                if (isUIShown)
                {
                    audioManager.PlayUIHideSound();
                    isUIShown = false;
                }
                if (currentState == PhoneAnimationState.IdleOpen)
                {
                    currentState = PhoneAnimationState.Close;
                }

                abilityText.SetActive(false);
                RemoveHighlightObj();
                // Clearing this on a miss stops a click with nothing targeted from reaching
                // ConfirmSelection.
                if (currentObjectAbilities != null) currentObjectAbilities = null;
                ClearAbilityInfo();
            }
        }

        private void HandleAbilityUI(bool check)
        {
            // Handle input for button press feedback
            if (Input.GetKeyDown(KeyCode.Mouse0)) // Left mouse button
            {
                Debug.Log(check);
                // check is false when no object was targeted or PerformAbility failed, so either
                // case gives the reject sound. Otherwise the selected button shows its pressed
                // sprite.
                if (!isUIShown || !check) audioManager.PlayRejectSound();
                else
                {
                    if (selectedButton == 0)
                    {
                        qAbilityImage.sprite = qPressedSprite;
                    }
                    else if (selectedButton == 1)
                    {
                        eAbilityImage.sprite = ePressedSprite;
                    }
                }
            }

            if (Input.GetKeyUp(KeyCode.Mouse0)) // Left mouse button release
            {
                // The sprite restored on release is chosen by the button selected at release time.
                if (selectedButton == 0)
                {
                    qAbilityImage.sprite = qDefaultSprite;
                }
                else if (selectedButton == 1)
                {
                    eAbilityImage.sprite = eDefaultSprite;
                }
            }
        }

        private void UpdateAbilityInfo(ObjectAbilities objectAbilities)
        {
            // Update the feature/ability info based on the ObjectAbilities object

            switch (objectAbilities.objectTag)
            {
                case "SmallBlock":
                    abilityNameText.text = "Scale";
                    happyButtonText.text = "Up";
                    sadButtonText.text = "Down";
                    break;
                case "BigBlock":
                    abilityNameText.text = "Scale";
                    happyButtonText.text = "Up";
                    sadButtonText.text = "Down";
                    break;
                case "BigBalloon":
                    abilityNameText.text = "Scale";
                    happyButtonText.text = "Up";
                    sadButtonText.text = "Down";
                    break;
                case "SmallBalloon":
                    abilityNameText.text = "Scale";
                    happyButtonText.text = "Up";
                    sadButtonText.text = "Down";
                    break;
                case "Brittle":
                    abilityNameText.text = "Glass";
                    happyButtonText.text = "Make";
                    sadButtonText.text = "Break";
                    break;
                default:
                    abilityNameText.text = "Unknown";
                    happyButtonText.text = "Unknown";
                    sadButtonText.text = "Unknown";
                    break;
            }

        }

        private void ClearAbilityInfo()
        {
            // Feature/ability info
            abilityNameText.text = "";
            happyButtonText.text = ""; // e.g., cooker heat up
            sadButtonText.text = ""; // e.g., cooker cool down
        }

        private void UpdateButtonSelection()
        {
            // Buttons switch with Q [left button] and E [right button]

            // Q key switches to happy button (left)
            if (Input.GetKeyDown(KeyCode.Q) && selectedButton != 0)
            {
                selectedButton = 0;
                if (isUIShown) audioManager.PlayScrollSound();
            }

            // E key switches to sad button (right)
            if (Input.GetKeyDown(KeyCode.E) && selectedButton != 1)
            {
                selectedButton = 1;
                if (isUIShown) audioManager.PlayScrollSound();
            }     

            // Selector visibility is refreshed every frame from selectedButton.
            happyButtonSelector.SetActive(selectedButton == 0);
            sadButtonSelector.SetActive(selectedButton == 1);
        }

        // Feature/ability activation handling; clicking on the button = invoking object feature/ability
        private bool ConfirmSelection()
        {
            // Button 0 maps to "Q" and button 1 to "E", the ability keys passed to PerformAbility.
            string ability = selectedButton == 0 ? "Q" : "E";

            if (currentObjectAbilities.PerformAbility(ability, false))
            {
                audioManager.PlaySelectSound();
                return true;
            }
            Debug.Log("CS return false");
            return false;
        }

        /// <summary>
        /// Called right after lastHighlightedObject is set to obj; the target must have an OutLine
        /// component.
        /// </summary>
        private void HighlightObj(GameObject obj)
        {
            if (lastHighlightedObject != null)
            {
                obj.GetComponent<OutLine>().enabled = true;
            }
        }

        private void RemoveHighlightObj()
        {
            if (lastHighlightedObject != null)
            {
                lastHighlightedObject.GetComponent<OutLine>().enabled = false;
            }
        }

        /// <summary>
        /// Lets other code check whether first-person remote mode is active.
        /// </summary>
        public bool isControllerActive()
        {
            return this.isFirstPerson;
        }

        public void animatePhone()
        {
            switch (currentState)
            {
                case PhoneAnimationState.TakeOut:
                    // t is timePassed / duration and is taken before timePassed advances. For
                    // example, 0.25 s into TakeOut gives t = 0.25 / 0.5 = 0.5. The frame that ends
                    // the state is drawn with the previous t.
                    Phone.transform.localPosition = Vector3.LogErp(new Vector3(.7f, -.1f, 0), new Vector3(.3f, -.1f, 0),
                        timePassed / timeToAnimatePhoneOpen);
                    timePassed += Time.deltaTime;
                    if (timePassed >= timeToAnimatePhoneOpen)
                    {
                        currentState = PhoneAnimationState.CompleteOpen;
                        timePassed = 0;
                    }
                    break;
                case PhoneAnimationState.Open:
                    Phonetop.transform.localPosition = Vector3.LogErp(new Vector3(-.58f, 0, 0),
                        new Vector3(-.58f, .44f, 0),
                        timePassed / timeToAnimatePhoneOpen);
                    timePassed += Time.deltaTime;
                    if (timePassed >= timeToAnimatePhoneOpen)
                    {
                        currentState = PhoneAnimationState.IdleOpen;
                        timePassed = 0;
                    }
                    break;
                case PhoneAnimationState.Close:
                    // Closing hides the ability text at once instead of waiting for the animation
                    // to finish.
                    abilityText.SetActive(false);
                    Phonetop.transform.localPosition = Vector3.LogErp(new Vector3(-.58f, .44f, 0), new Vector3(-.58f, 0, 0),
                        timePassed / timeToAnimatePhoneClose);
                    timePassed += Time.deltaTime;
                    if (timePassed >= timeToAnimatePhoneClose)
                    {
                        // During a return to third person, Close hands over to PutAway; otherwise
                        // the phone rests closed in IdleClose.
                        if (pendingThirdPersonReturn)
                        {
                            currentState = PhoneAnimationState.PutAway;
                        }
                        else
                        {
                            currentState = PhoneAnimationState.IdleClose;
                        }
                        timePassed = 0;
                    }

                    break;
                case PhoneAnimationState.PutAway:
                    Phone.transform.localPosition = Vector3.LogErp(new Vector3(.3f, -.1f, 0), new Vector3(.7f, -.1f, 0),
                        timePassed / timeToAnimatePhoneClose);
                    timePassed += Time.deltaTime;
                    if (timePassed >= timeToAnimatePhoneClose)
                    {
                        // Reaching CompleteClose is what lets Update finish a pending return to
                        // third person.
                        currentState = PhoneAnimationState.CompleteClose;
                        timePassed = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Thin wrappers so other code can trigger mood sounds through this component.
        /// </summary>
        public void playHappySound()
        {
            audioManager.PlayHappySound();
        }

        public void playSadSound()
        {
            audioManager.PlaySadSound();
        }
    }
}
