/*
 * Drives level one's interaction loop each frame. F1 to F4 move puzzle objects and this object to
 * fixed spots, and the objective prompt is chosen from the crystal and block puzzle state.
 * DetectObjectInRange then tries a ray and three slot distances in a fixed order, stores the
 * target, prompt and in-range flags on the shared PickUpObjects instance, and returns at the first
 * case it handles. When E is pressed, PerformPlacement uses that stored state to drop the held
 * item into a slot and pass it to the block or balloon puzzle.
 */
namespace Borealis
{
    public class Lvl1PickUpObjects : MonoBehaviour
    {
        [Header("Player Reference")]
        public PickUpObjects pickUp;
        public Inventory inventorySystem;
        /// <summary>
        /// Only its forward axis is used, negated, as the direction of every detection ray.
        /// </summary>
        [SerializeField] public Transform playerModel;

        [Header("LEVEL 1 SCRIPTS")]
        public BlockPuzzle blockPuzzle;
        public BalloonPuzzle balloonPuzzle;

        [Header("Placing position [LEVEL 1]")]
        public GameObject PlaceArea1, PlaceArea2, PlaceArea3;

        [Header("RigidBody Of object [LEVEL 1]")]
        public Rigidbody rb_block1, rb_block2, rb_block3;

        [Header("Door Completion [LEVEL 1]")]
        public GameObject level1Door;

        [Header("CHEATS (Puzzle)")]
        public GameObject cheat_pb1, cheat_pb2, cheat_pb3;

        /// <summary>
        /// Flags 1 to 3 are set when a puzzle block is locked into blockSlot1, blockSlot2 or
        /// blockSlot3. A set flag removes that slot from the proximity checks until a failed
        /// attempt clears it.
        /// </summary>
        private bool hasBlockBeenPlaced_1 = false;
        private bool hasBlockBeenPlaced_2 = false;
        private bool hasBlockBeenPlaced_3 = false;
        private bool hasBlockBeenPlaced_4 = false;

        /// <summary>
        /// Counts the blocks placed in the current attempt. Reaching 3 while the puzzle is unsolved
        /// clears the slot flags and this count so the player can try again.
        /// </summary>
        private int blockCount = 0;
        private int puzzleNumber = 0;

        /// <summary>
        /// Set once the crystal is collected in DetectObjectInRange. Together with the puzzle
        /// result, it chooses the objective prompt.
        /// </summary>
        private bool cyrstalObtainLvl1 = false;

        //Cheat Position
        private Vector3 CheatPos_puzzle1 = new Vector3(180f, 0f, -537f);
        private Vector3 CheatPos_puzzle2 = new Vector3(186f, 0f, -537f);
        private Vector3 CheatPos_puzzle3 = new Vector3(192f, 0f, -537f);

        public override void Start()
        {
        }
        public override void Update()
        {
            //Cheats
            if (Input.GetKeyDown(KeyCode.F1))
            {
                // Moves the first cheat object to its stored spot. F2 and F3 below do the same for
                // the second and third, which sit six units apart along x.
                cheat_pb1.transform.localPosition = CheatPos_puzzle1;
            }
            if (Input.GetKeyDown(KeyCode.F2))
            {
                cheat_pb2.transform.localPosition = CheatPos_puzzle2;
            }
            if (Input.GetKeyDown(KeyCode.F3))
            {
                cheat_pb3.transform.localPosition = CheatPos_puzzle3;
            }
            if (Input.GetKeyDown(KeyCode.F4))
            {
                // F4 moves this component's own object, not a cheat object, to a fixed local
                // position.
                gameObject.transform.localPosition = new Vector3(189.41f, -6.56f, -527.97f);
            }

            //Objective prompt
            if (cyrstalObtainLvl1 && blockPuzzle.CheckIfPuzzleCompleted())
            {
                // Order matters. A solved puzzle gives the exit prompt if the crystal is held and
                // the crystal prompt if not. An unsolved puzzle with three pieces asks for
                // unlocking, and anything else asks for pieces. The prompt is set again every
                // frame.
                pickUp.SetObjectivePrompts(ObjectivePrompt.LevelOne_Objective_Exit);
            }
            else if (!cyrstalObtainLvl1 && blockPuzzle.CheckIfPuzzleCompleted())
            {
                pickUp.SetObjectivePrompts(ObjectivePrompt.Objective_ObtainCrystal);
            }
            else if (pickUp.GetNumberOfPuzzlePiece() == 3 && !blockPuzzle.CheckIfPuzzleCompleted())
            {
                // Needs exactly three counted pieces, so any other count falls through to the
                // collect prompt.
                pickUp.SetObjectivePrompts(ObjectivePrompt.LevelOne_Objective_UnlockPuzzle);
            }
            else
            {
                pickUp.SetObjectivePrompts(ObjectivePrompt.LevelOne_Objective_ObtainPuzzle);
            }

            // While GetTempOffMsg returns true, detection is skipped entirely, so the in-range
            // flags from the last detected frame stay in place.
            if (!pickUp.GetTempOffMsg()) pickUp.SetObjInRange(DetectObjectInRange());

            // Runs after detection because it relies on the place-in-range flag that detection
            // sets this frame.
            if (pickUp.GetPlaceInRange() && Input.GetKeyDown(KeyCode.E))
            {
                PerformPlacement();
            }

            // A click on the aimed brittle cube makes it brittle; the player's next step on it
            // breaks it through its BrittleBlockTrigger.
            if (pickUp.GetInRangeToBreak() && Input.GetMouseDown(0))
            {
                pickUp.GetBrittleCube().isBrittle = true;
            }
        }

        /// <summary>
        /// Casts one ray against several layer masks in sequence and returns true at the first case
        /// it handles. Returning false means nothing matched, and the in-range flags, grab target,
        /// last detected object and highlights have been cleared.
        /// </summary>
        private bool DetectObjectInRange()
        {
            // The ray starts half a unit above the origin supplied by PickUpObjects and points
            // opposite the player model's forward axis.
            Vector3 rayOrigin = pickUp.GetRayOrigin() + new Vector3(0f, 0.5f, 0f); // Start from camera's position
            Vector3 rayDirection = -playerModel.transform.forward;

            if (inventorySystem.GetCurrentSlotItem() != null)//casting from the body
            {
                // While an item is held, the ray is raised one more unit, to 1.5 above the origin.
                rayOrigin += new Vector3(0f, 1f, 0f);
            }

            RaycastHit hit;
            // Detect buttons behind grabbable objects
            if (Physics.Raycast(rayOrigin, rayDirection, out hit, pickUp.interactionDistance, pickUp.defaultLayerMask))
            {
                if (hit.transform.gameObject.HasComponent<Transform>())
                {
                    // Holding an item while aiming at any default-layer object except one named
                    // blockPlacement shows CannotDrop and skips every later check. With empty
                    // hands this case falls through.
                    if (hit.transform.gameObject.name != "blockPlacement")
                    {
                        if (inventorySystem.GetCurrentSlotItem() != null)
                        {
                            pickUp.SetIsHoldingItemInRange(true);
                            pickUp.SetPrompts(MessagePrompt.CannotDrop);
                            return true;
                        }
                    }
                }
            }
            // Check for GrabObject
            RaycastHit grabHit;
            // Grab check: BigBlock-tagged objects are never offered for grabbing, and every other
            // GrabObject hit needs an empty inventory slot.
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
                                // another object was last detected, highlights are cleared
                                // instead, but this target is still selected below.
                                if (pickUp.GetLastDetectedObject() == null) // Equivalent to IsNull
                                {
                                    pickUp.HighlightObject(grabObject.gameObject);
                                    pickUp.SetLastHighlightedObject(grabObject.gameObject);
                                }
                                else if (pickUp.GetLastDetectedObject() != grabObject)
                                {
                                    pickUp.RemoveHighlight();
                                }

                                // The target and the Grab prompt are reassigned only when the
                                // aimed object changes, not on every frame spent aiming at it.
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
                        // Objects without ObjectAbilities take the same path, without the BigBlock
                        // filter.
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

                    // Reached only when the hit wasn't grabbed above: either an item is held, or
                    // the object is a BigBlock. A BigBlock with empty hands falls through to the
                    // later checks, and holding anything shows CannotDrop.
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
            // Check for trampoline
            RaycastHit trampolineHit;
            // Any PushAndPull hit on the trampoline mask becomes the drag target with the Drag
            // prompt, whatever is held.
            if (Physics.Raycast(rayOrigin, rayDirection, out trampolineHit, pickUp.interactionDistance, pickUp.trampolineLayerMask))
            {
                if (trampolineHit.transform.gameObject.HasComponent<PushAndPull>())
                {
                    pickUp.SetDragObject(trampolineHit.transform.gameObject.GetComponent<PushAndPull>());
                    pickUp.HighlightObject(trampolineHit.transform.gameObject);
                    pickUp.SetLastHighlightedObject(trampolineHit.transform.gameObject);
                    pickUp.SetPrompts(MessagePrompt.Drag);
                    pickUp.SetDragObjInRange(true);
                    return true;
                }
            }

            // Check for Exclamation point
            if (Vector3.Distance(PlaceArea1.transform.position, transform.position) < 4.5f &&
                !hasBlockBeenPlaced_1)
            {
                // Within 4.5 units of an unfilled slot, the slot becomes the last detected object.
                // On first arrival, the previous object's mesh renderer is hidden and highlights
                // are cleared.
                if (pickUp.GetLastDetectedObject() == null || pickUp.GetLastDetectedObject() != PlaceArea1)
                {
                    if (pickUp.GetLastDetectedObject() != null)
                    {
                        pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                    }
                    pickUp.RemoveHighlight();
                    pickUp.SetLastDetectedObject(PlaceArea1);
                }

                // With an item held, the slot becomes the place target and is shown, highlighted
                // and flagged so that E places. With empty hands, only Place_NoObj appears and
                // placement is off. Both branches return, so the first near slot in order 1, 2, 3
                // wins and the ray checks below are skipped.
                if (inventorySystem.GetCurrentSlotItem() != null)
                {
                    pickUp.SetPlaceObject(PlaceArea1.GetComponent<PlaceableArea>());
                    pickUp.HighlightObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.SetLastHighlightedObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.ToggleMeshRenderer(PlaceArea1, true);
                    pickUp.SetPrompts(MessagePrompt.Place);
                    pickUp.SetPlaceInRange(true);
                    return true;
                }
                else
                {
                    pickUp.SetPrompts(MessagePrompt.Place_NoObj);
                    pickUp.SetPlaceInRange(false);
                    return true;
                }
            }

            // Same handling as the first slot, for PlaceArea2 and its placed flag.
            if (Vector3.Distance(PlaceArea2.transform.position, transform.position) < 4.5f &&
                !hasBlockBeenPlaced_2 )
            {
                if (pickUp.GetLastDetectedObject() == null || pickUp.GetLastDetectedObject() != PlaceArea2)
                {
                    if (pickUp.GetLastDetectedObject() != null)
                    {
                        pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                    }
                    pickUp.RemoveHighlight();
                    pickUp.SetLastDetectedObject(PlaceArea2);
                }

                if (inventorySystem.GetCurrentSlotItem() != null)
                {
                    pickUp.SetPlaceObject(PlaceArea2.GetComponent<PlaceableArea>());
                    pickUp.HighlightObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.SetLastHighlightedObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.ToggleMeshRenderer(PlaceArea2, true);
                    pickUp.SetPrompts(MessagePrompt.Place);
                    pickUp.SetPlaceInRange(true);
                    return true;
                }
                else
                {
                    pickUp.SetPrompts(MessagePrompt.Place_NoObj);
                    pickUp.SetPlaceInRange(false);
                    return true;
                }
            }

            // Same handling again, for PlaceArea3 and its placed flag.
            if (Vector3.Distance(PlaceArea3.transform.position, transform.position) < 4.5f &&
                !hasBlockBeenPlaced_3 )
            {
                if (pickUp.GetLastDetectedObject() == null || pickUp.GetLastDetectedObject() != PlaceArea3)
                {
                    if (pickUp.GetLastDetectedObject() != null)
                    {
                        pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                    }
                    pickUp.RemoveHighlight();
                    pickUp.SetLastDetectedObject(PlaceArea3);
                }

                if (inventorySystem.GetCurrentSlotItem() != null)
                {
                    pickUp.SetPlaceObject(PlaceArea3.GetComponent<PlaceableArea>());
                    pickUp.HighlightObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.SetLastHighlightedObject(pickUp.GetPlaceObject().transform.gameObject);
                    pickUp.ToggleMeshRenderer(PlaceArea3, true);
                    pickUp.SetPrompts(MessagePrompt.Place);
                    pickUp.SetPlaceInRange(true);
                    return true;
                }
                else
                {
                    pickUp.SetPrompts(MessagePrompt.Place_NoObj);
                    pickUp.SetPlaceInRange(false);
                    return true;
                }
            }
            // Check for ObjectiveEvent
            RaycastHit objectiveHit;
            if (Physics.Raycast(rayOrigin, rayDirection, out objectiveHit, pickUp.interactionDistance, pickUp.objectiveLayerMask))
            {
                if (objectiveHit.transform.gameObject.HasComponent<ObjectiveEvent>())
                {
                    pickUp.SetObjEvent(objectiveHit.transform.gameObject.GetComponent<ObjectiveEvent>());
                    // Only a required key named PurpleKey gets the ObjYes prompt and the
                    // objective-in-range flag. Other held keys change nothing here.
                    if (inventorySystem.HasKey(pickUp.GetObjEvent().requiredKeyName))
                    {
                        if (pickUp.GetObjEvent().requiredKeyName == "PurpleKey")
                        {
                            pickUp.SetLastHighlightedObject(objectiveHit.transform.gameObject);
                            pickUp.HighlightObject(objectiveHit.transform.gameObject);
                            pickUp.SetPrompts(MessagePrompt.ObjYes);
                            pickUp.SetIsObjectiveInRange(true);
                        }
                    }

                    // The crystal named Crystal_BtmLeft is collected on E in the same frame it is
                    // aimed at. It completes level one with the door, moves to (-1000, -1000,
                    // -1000) and marks the crystal as obtained for the objective prompt.
                    if (pickUp.GetObjEvent().gameObject.name == "Crystal_BtmLeft")
                    {
                        pickUp.SetLastHighlightedObject(objectiveHit.transform.gameObject);
                        pickUp.HighlightObject(objectiveHit.transform.gameObject);

                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            pickUp.GetObjEvent().LevelOneCompleted(level1Door);
                            pickUp.SetPrompts(MessagePrompt.Key);
                            pickUp.GetObjEvent().transform.position = new Vector3(-1000f, -1000f, -1000f);
                            cyrstalObtainLvl1 = true;
                            return true;
                        }
                        else
                        {
                            pickUp.SetPrompts(MessagePrompt.KeyObtain);
                            return true;
                        }
                    }
                    // Any ObjectiveEvent hit returns true, even when no branch above applied,
                    // which skips the reset at the end.
                    return true;
                }
            }
            RaycastHit pickupKeyRaycast;
            if (Physics.Raycast(rayOrigin, rayDirection, out pickupKeyRaycast, pickUp.interactionDistance, pickUp.breakLayerMask))
            {
                // On the break layer, the object named PurpleKey is picked up and any other hit is
                // treated as a brittle cube.
                if (pickupKeyRaycast.transform.name == "PurpleKey")//pickup purple key
                {
                    pickUp.HighlightObject(pickupKeyRaycast.transform.gameObject);
                    pickUp.SetPrompts(MessagePrompt.KeyObtain);
                    pickUp.SetLastHighlightedObject(pickupKeyRaycast.transform.gameObject);
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        // If StoreKey returns false, nothing returns here and the method goes on
                        // to the hint and trash checks.
                        if (inventorySystem.StoreKey(pickupKeyRaycast.transform.gameObject))
                        {
                            pickUp.SetPrompts(MessagePrompt.Key);
                            pickupKeyRaycast.transform.position = new Vector3(-1000f, -1000f, -1000f);
                            return true;
                        }
                    }
                    else
                    {
                        pickUp.SetPrompts(MessagePrompt.KeyObtain);
                        return true;
                    }

                }
                else//pickup the cube which has the purple key inside
                {
                    // The cube is highlighted and marked breakable only when it has a BrittleCube
                    // component. Either way true is returned, which skips the reset below.
                    pickUp.SetBrittleCube(pickupKeyRaycast.transform.gameObject.GetComponent<BrittleCube>());
                    if (pickUp.GetBrittleCube() != null)
                    {
                        pickUp.SetLastHighlightedObject(pickUp.GetBrittleCube().gameObject);
                        pickUp.HighlightObject(pickUp.GetBrittleCube().gameObject);
                        pickUp.SetPrompts(MessagePrompt.Break);
                        pickUp.SetInRangeToBreak(true);
                    }
                    return true;
                }
            }
            RaycastHit hintHit;
            //Check for hint
            if (Physics.Raycast(rayOrigin, rayDirection, out hintHit, pickUp.interactionDistance, pickUp.hintLayerMask))
            {
                // Every hint-layer hit is handled as a hint: the Hint component is stored,
                // highlighted and its name logged.
                pickUp.SetHintObj(hintHit.transform.gameObject.GetComponent<Hint>());
                pickUp.HighlightObject(hintHit.transform.gameObject);
                pickUp.SetLastHighlightedObject(hintHit.transform.gameObject);
                pickUp.SetPrompts(MessagePrompt.Hint);
                Debug.Log("Hint Object Name: " + pickUp.GetHintObj().name);

                return true;
            }
            RaycastHit trashHit;
            // Detect anomaly
            if (Physics.Raycast(rayOrigin, rayDirection, out trashHit, pickUp.interactionDistance, pickUp.TrashLayerMask))
            {
                // Trash-layer hits are only highlighted, prompted and logged here. No state flag
                // is set.
                pickUp.SetLastHighlightedObject(trashHit.transform.gameObject);
                pickUp.HighlightObject(trashHit.transform.gameObject);
                pickUp.SetPrompts(MessagePrompt.Trash);
                Debug.Log("Trash Object Name: " + trashHit.transform.gameObject.name);

                return true;
            }
            // Default case: Reset states and remove highlights
            pickUp.SetIsObjectiveInRange(false);
            pickUp.SetPlaceInRange(false);
            pickUp.SetDragObjInRange(false);
            pickUp.SetInRangeToBreak(false);
            pickUp.SetIsHoldingItemInRange(false);
            pickUp.SetGrabObject(null);
            // The last detected slot's mesh renderer is hidden before it is forgotten, undoing the
            // show done while the slot was in range.
            if (pickUp.GetLastDetectedObject() != null)
            {
                pickUp.ToggleMeshRenderer(pickUp.GetLastDetectedObject(), false);
                pickUp.SetLastDetectedObject(null);
            }
            pickUp.RemoveHighlight();

            return false;
        }
        /// <summary>
        /// Runs on E while a slot is in range. A held item with GrabObject becomes the grab target.
        /// The item is then dropped, locked into the slot and routed by name to a puzzle. The grab
        /// target and in-range flag are cleared afterwards, so the next placement needs fresh
        /// detection.
        /// </summary>
        private void PerformPlacement()
        {
            // Needs a place target and either a grab target or a held item.
            if ((pickUp.GetGrabObject() != null || inventorySystem.GetCurrentSlotItem() != null) &&
                pickUp.GetPlaceObject() != null)
            {
                if (inventorySystem.GetCurrentSlotItem() != null)
                {
                    Debug.Log("INVENTORY SLOT ITEM IS NOT NULL");
                    if (inventorySystem.GetCurrentSlotItem().HasComponent<GrabObject>())
                    {
                        GrabObject grabScript = inventorySystem.GetCurrentSlotItem().GetComponent<GrabObject>();
                        pickUp.SetGrabObject(grabScript);
                    }
                }
                // Drops the item from the inventory first, then locks the grab target into the
                // slot.
                inventorySystem.TryDropActiveObject();
                pickUp.GetPlaceObject().LockObjectInPlace(pickUp.GetGrabObject().gameObject);
                pickUp.PlayPutDownSound();
                // Names containing PuzzleBlock go to the block puzzle and names containing Balloon
                // to the balloon puzzle. Anything else is only locked in place.
                if (pickUp.GetGrabObject().name.Contains("PuzzleBlock"))
                {
                    blockCount++;
                    // The slot's name picks which placed flag to set, which hides that slot from
                    // the proximity checks in DetectObjectInRange.
                    if (pickUp.GetPlaceObject().gameObject.name == "blockSlot1")
                    {
                        hasBlockBeenPlaced_1 = true;
                    }
                    else if (pickUp.GetPlaceObject().gameObject.name == "blockSlot2")
                    {
                        hasBlockBeenPlaced_2 = true;
                    }
                    else if (pickUp.GetPlaceObject().gameObject.name == "blockSlot3")
                    {
                        hasBlockBeenPlaced_3 = true;
                    }
                    if (pickUp.GetGrabObject().gameObject.name == "PuzzleBlock1")
                    {
                        rb_block1.isKinematic = false;
                    }
                    else if (pickUp.GetGrabObject().gameObject.name == "PuzzleBlock2")
                    {
                        rb_block2.isKinematic = false;
                    }
                    else if (pickUp.GetGrabObject().gameObject.name == "PuzzleBlock3")
                    {
                        rb_block3.isKinematic = false;
                    }
                    // The block puzzle is told about the placement before completion is checked,
                    // so the check sees this block.
                    blockPuzzle.PlaceBlock(pickUp.GetGrabObject().gameObject, pickUp.GetPlaceObject().gameObject);
                    if (!blockPuzzle.CheckIfPuzzleCompleted())
                    {
                        // Example: blocks placed in slots 1, 2 and 3 make blockCount 3. If the
                        // puzzle is still unsolved, all three slots reopen and PickUpObjects
                        // resets its piece count.
                        if (blockCount == 3)
                        {
                            hasBlockBeenPlaced_1 = false;
                            hasBlockBeenPlaced_2 = false;
                            hasBlockBeenPlaced_3 = false;

                            blockCount = 0;
                            pickUp.ResetNumberOfPuzzlePiece();
                        }

                    }
                }
                else if (pickUp.GetGrabObject().name.Contains("Balloon"))
                {
                    // Balloons never change blockCount or the slot flags.
                    balloonPuzzle.PlaceBalloon(pickUp.GetGrabObject().gameObject, pickUp.GetPlaceObject().gameObject);
                }
                pickUp.SetGrabObject(null);
                pickUp.SetPlaceInRange(false);
            }
        }
    }
}
