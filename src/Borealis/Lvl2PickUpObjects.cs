/*
 * Runs level two's interaction loop each frame. F1 to F4 move the four power button objects to
 * fixed spots, and each button's first trigger adds a progression message. The objective prompt
 * follows the active power count and the crystal state. DetectObjectInRange then casts one ray
 * against three layer masks in turn, sets the target, prompt and in-range flags on the shared
 * PickUpObjects instance, and collects the crystal on E. Start must run before Update, because the
 * button references come from the cheat objects.
 */
namespace Borealis
{
    public class Lvl2PickUpObjects : MonoBehaviour
    {
        [Header("Player Reference")]
        public PickUpObjects pickUp;
        public Inventory inventorySystem;
        [SerializeField]
        public Transform playerModel;

        [Header("Ending Door")]
        public GameObject level2Door;

        [Header("CHEATS (Puzzle)")]
        public GameObject cheat_btn1, cheat_btn2, cheat_btn3, cheat_btn4;

        /// <summary>
        /// Set only when Crystal_Right is collected here. Once four powers are active, it decides
        /// between the exit prompt and the crystal prompt.
        /// </summary>
        public bool hasCrystalBeenCollected = false;

        /// <summary>
        /// PowerButton components from the four cheat button objects, fetched in Start. Update
        /// polls their hasItTriggered flags.
        /// </summary>
        private global::PowerButton ButtonReference1;
        private global::PowerButton ButtonReference2;
        private global::PowerButton ButtonReference3;
        private global::PowerButton ButtonReference4;

        //Cheat Position
        private Vector3 CheatPos_btn1 = new Vector3(-16.74f, -3.6f, 166.68f);
        private Vector3 CheatPos_btn2 = new Vector3(-38.92f, -3.6f, 166.68f);
        private Vector3 CheatPos_btn3 = new Vector3(-50.36f, -3.6f, 166.68f);
        private Vector3 CheatPos_btn4 = new Vector3(-27.85f, -3.6f, 166.68f);

        //Control power button
        private bool setOnce1 = true;
        /// <summary>
        /// Each setOnce flag starts true and is cleared the first time its button reports
        /// triggered, so each button sends one progression message.
        /// </summary>
        private bool setOnce2 = true;
        private bool setOnce3 = true;
        private bool setOnce4 = true;

        //Control prompt
        private bool displayProgressText = false;

        public override void Start()
        {
            // A cheat object without a PowerButton leaves its reference unset, and Update reads
            // every reference each frame.
            ButtonReference1 = cheat_btn1.GetComponent<global::PowerButton>();
            ButtonReference2 = cheat_btn2.GetComponent<global::PowerButton>();
            ButtonReference3 = cheat_btn3.GetComponent<global::PowerButton>();
            ButtonReference4 = cheat_btn4.GetComponent<global::PowerButton>();
        }
        public override void Update()
        {

            //Cheats
            if (Input.GetKeyDown(KeyCode.F1))
            {
                cheat_btn1.transform.localPosition = CheatPos_btn1;
            }
            if (Input.GetKeyDown(KeyCode.F2))
            {
                cheat_btn2.transform.localPosition = CheatPos_btn2;
            }
            if (Input.GetKeyDown(KeyCode.F3))
            {
                cheat_btn3.transform.localPosition = CheatPos_btn3;
            }
            if (Input.GetKeyDown(KeyCode.F4))
            {
                cheat_btn4.transform.localPosition = CheatPos_btn4;
            }

            // On the first frame button 1 reports triggered, progression is shown with a 1-second
            // timer and 1 as the last argument. Buttons 2 to 4 below work the same way, so
            // triggering buttons 1 and 3 gives exactly two calls.
            if (ButtonReference1.hasItTriggered && setOnce1)
            {
                displayProgressText = true;
                pickUp.PowerProgression(displayProgressText, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
                pickUp.SetDisplayerProgressionTimer(1f);
                setOnce1 = false;
            }

            if (ButtonReference2.hasItTriggered && setOnce2)
            {
                displayProgressText = true;
                pickUp.PowerProgression(displayProgressText, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
                pickUp.SetDisplayerProgressionTimer(1f);
                setOnce2 = false;
            }

            if (ButtonReference3.hasItTriggered && setOnce3)
            {
                displayProgressText = true;
                pickUp.PowerProgression(displayProgressText, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
                pickUp.SetDisplayerProgressionTimer(1f);
                setOnce3 = false;
            }

            if (ButtonReference4.hasItTriggered && setOnce4)
            {
                displayProgressText = true;
                pickUp.PowerProgression(displayProgressText, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
                pickUp.SetDisplayerProgressionTimer(1f);
                setOnce4 = false;
            }

            //Objective prompt
            if (pickUp.GetNumberOfPowerActive() == 4 && hasCrystalBeenCollected)
            {
                pickUp.SetObjectivePrompts(ObjectivePrompt.LevelTwo_Objective_Exit);
            }
            else if (pickUp.GetNumberOfPowerActive() == 4 && !hasCrystalBeenCollected)
            {
                pickUp.SetObjectivePrompts(ObjectivePrompt.Objective_ObtainCrystal);
            }
            else
            {
                pickUp.SetObjectivePrompts(ObjectivePrompt.LevelTwo_Objective_Power);
            }
            // Detection is skipped while GetTempOffMsg returns true, leaving the previous in-range
            // state as it was.
            if (!pickUp.GetTempOffMsg()) pickUp.SetObjInRange(DetectObjectInRange());
        }


        private bool DetectObjectInRange()
        {
            // The ray starts 1.5 units above the PickUpObjects origin, higher than level one's 0.5
            // and the same whether or not an item is held. It points opposite the player model's
            // forward axis.
            Vector3 rayOrigin = pickUp.GetRayOrigin() + new Vector3(0f, 1.5f, 0f); // Start from camera's position
            Vector3 rayDirection = -playerModel.transform.forward;

            // Detect buttons behind grabbable objects
            RaycastHit hit;
            // Holding an item while aiming at any default-layer object shows CannotDrop, with no
            // exception for blockPlacement, and skips the later checks.
            if (Physics.Raycast(rayOrigin, rayDirection, out hit, pickUp.interactionDistance, pickUp.defaultLayerMask))
            {
                if (hit.transform.gameObject.HasComponent<Transform>())
                {
                    if (inventorySystem.GetCurrentSlotItem() != null)
                    {
                        pickUp.SetIsHoldingItemInRange(true);
                        pickUp.SetPrompts(MessagePrompt.CannotDrop);
                        return true;
                    }
                }
            }

            // Check for GrabObject
            RaycastHit grabHit;
            // Same grab rules as level one: BigBlock-tagged objects are never grabbed, and other
            // GrabObject hits need an empty inventory slot.
            if (Physics.Raycast(rayOrigin, rayDirection, out grabHit, pickUp.interactionDistance, pickUp.pickUpLayerMask))
            {
                if (grabHit.transform.gameObject.HasComponent<GrabObject>())
                {
                    if (grabHit.transform.gameObject.HasComponent<ObjectAbilities>())
                    {
                        if (inventorySystem.GetCurrentSlotItem() == null)
                        {
                            ObjectAbilities objAbilityScript = grabHit.transform.gameObject.GetComponent<ObjectAbilities>();
                            if (objAbilityScript.objectTag != "BigBlock")
                            {
                                GrabObject grabObject = grabHit.transform.gameObject.GetComponent<GrabObject>();
                                // A highlight is added only when nothing was detected before. If
                                // another object was last detected, highlights are cleared, but
                                // this target is still selected.
                                if (pickUp.GetLastDetectedObject() == null) // Equivalent to IsNull
                                {
                                    pickUp.HighlightObject(grabObject.gameObject);
                                    pickUp.SetLastHighlightedObject(grabObject.gameObject);
                                }
                                else if (pickUp.GetLastDetectedObject() != grabObject)
                                {
                                    pickUp.RemoveHighlight();
                                }

                                // The target and the Grab prompt change only when the aimed object
                                // changes.
                                if (pickUp.GetGrabObject() == null || pickUp.GetGrabObject() != grabObject)
                                {
                                    pickUp.SetGrabObject(grabObject);
                                    pickUp.SetPrompts(MessagePrompt.Grab);
                                }

                                pickUp.SetIsHoldingItemInRange(true);
                                return true;
                            }
                        }
                    }
                    else
                    {
                        if (inventorySystem.GetCurrentSlotItem() == null)
                        {
                            GrabObject grabObject = grabHit.transform.gameObject.GetComponent<GrabObject>();
                            if (pickUp.GetLastDetectedObject() == null && inventorySystem.GetCurrentSlotItem() == null) // Equivalent to IsNull
                            {
                                pickUp.HighlightObject(grabObject.gameObject);
                                pickUp.SetLastHighlightedObject(grabObject.gameObject);
                            }
                            else if (pickUp.GetLastDetectedObject() != grabObject)
                            {
                                pickUp.RemoveHighlight();
                            }

                            if ((pickUp.GetGrabObject() == null || pickUp.GetGrabObject() != grabObject) && inventorySystem.GetCurrentSlotItem() == null)
                            {
                                pickUp.SetGrabObject(grabObject);
                                pickUp.SetPrompts(MessagePrompt.Grab);
                            }

                            pickUp.SetIsHoldingItemInRange(true);
                            return true;
                        }
                    }

                    // Reached when the hit wasn't grabbed above. Holding an item shows CannotDrop,
                    // and a BigBlock with empty hands falls through to the objective check.
                    if (grabHit.transform.gameObject.HasComponent<ObjectAbilities>())
                    {
                        if (inventorySystem.GetCurrentSlotItem() != null)
                        {
                            pickUp.SetIsHoldingItemInRange(true);
                            pickUp.SetPrompts(MessagePrompt.CannotDrop);
                            return true;
                        }
                    }
                    else
                    {
                        pickUp.SetIsHoldingItemInRange(true);
                        pickUp.SetPrompts(MessagePrompt.CannotDrop);
                        return true;
                    }
                }
            }

            // Check for ObjectiveEvent
            RaycastHit objectiveHit;
            // This level has no slot, trampoline, key, hint or trash checks. After the grab check,
            // only objective events remain.
            if (Physics.Raycast(rayOrigin, rayDirection, out objectiveHit, pickUp.interactionDistance, pickUp.objectiveLayerMask))
            {
                if (objectiveHit.transform.gameObject.HasComponent<ObjectiveEvent>())
                {
                    pickUp.SetObjEvent(objectiveHit.transform.gameObject.GetComponent<ObjectiveEvent>());

                    // Only Crystal_Right is handled. Pressing E collects it in the same frame,
                    // completes level two with its door and moves it to (-1000, -1000, -1000).
                    // Every other ObjectiveEvent hit still returns true with no prompt change.
                    if (pickUp.GetObjEvent().gameObject.name == "Crystal_Right")
                    {
                        pickUp.SetLastHighlightedObject(objectiveHit.transform.gameObject);
                        pickUp.HighlightObject(objectiveHit.transform.gameObject);

                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            hasCrystalBeenCollected = true;
                            pickUp.GetObjEvent().LevelTwoCompleted(level2Door);
                            pickUp.SetPrompts(MessagePrompt.Key);
                            pickUp.GetObjEvent().transform.position = new Vector3(-1000f, -1000f, -1000f);
                            return true;
                        }
                        else
                        {
                            pickUp.SetPrompts(MessagePrompt.KeyObtain);
                            return true;
                        }
                    }
                    return true;
                }
            }
            // Default case: Reset states and remove highlights
            pickUp.SetGrabObject(null);
            // Only the grab target, holding flag, last detected object and highlights are reset
            // here. The other in-range flags stay as they were.
            pickUp.SetIsHoldingItemInRange(false);
            // The last detected object's mesh renderer is hidden before the reference is cleared.
            if (pickUp.GetLastDetectedObject() != null)
            {
                pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                pickUp.SetLastDetectedObject(null);
            }
            pickUp.RemoveHighlight();

            return false;
        }

    }
}
