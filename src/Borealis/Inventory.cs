using UnityEngine;

namespace Borealis
{
    /// <summary>
    /// Three slots of picked-up GameObjects with one slot selected. The selection drives the border
    /// highlight, the icons, the held object and a shrink/expand scale animation.
    /// </summary>
    public class Inventory : Borealis.MonoBehaviour
    {
        private Vector3 expandTarget_Change;

        /// <summary>
        /// Shrinking scales the old item to shrinkTarget over duration and then hides it. Expanding
        /// grows the new item from there to its full size.
        /// </summary>
        private enum AnimationState { None, Shrinking, Expanding }
        private AnimationState animationState = AnimationState.None;
        private float timePassed = 0.0f;
        private float duration = 0.5f; // Adjust the duration as needed
        private GameObject oldObjectToHide = null;
        private GameObject newObjectToShow = null;
        /// <summary>
        /// The old item is hidden at this scale, and the new item starts growing from it.
        /// </summary>
        private Vector3 shrinkTarget = new Vector3(0.01f, 0.01f, 0.01f); // Set the target scale for shrinking objects
        /// <summary>
        /// Items whose name contains "Puzzle" expand to expandTarget_Puzzle; all other items expand
        /// to this.
        /// </summary>
        private Vector3 expandTarget_Block = new Vector3(4f, 4f, 4f); // Set the target scale for expanding objects
        private Vector3 expandTarget_Puzzle = new Vector3(1f, 1f, 1f);

        [Header("Player Values")]
        public Transform playerTransform;
        public PickUpObjects pickUpObjects;

        [Header("UI Slot")]
        public SpriteRenderer uiSlot1;
        public SpriteRenderer uiSlot2;
        public SpriteRenderer uiSlot3;
        private SpriteRenderer[] uiSlots;

        [Header("UI Boarder")]
        public SpriteRenderer border1;
        public SpriteRenderer border2;
        public SpriteRenderer border3;
        private SpriteRenderer[] borders;


        [Header("UI Object Icon")]
        public SpriteRenderer icon1;
        public SpriteRenderer icon2;
        public SpriteRenderer icon3;
        private SpriteRenderer[] icons;

        [Header("Key Item UI References SPRITES")]
        public Sprite blockout_figurine_2_Sprite;
        public Sprite blockout_key_Sprite;
        public Sprite key_Sprite_Door;
        public Sprite key_Sprite_Vault;

        // Objects to store in slot represented by prefabs for now
        private GameObject[] inventorySlots;

        private GrabObject grabObject;
        private RemoteContoller rc;

        private int currentSlotIndex = 0;
        private bool objectIsActive = false;
        private KeyItem keyItem = null;

        // Default UI sprites for empty slots
        private Sprite[] defaultUISprites;

        // Saved inventory state
        private bool isSlot_1_Filled;
        private bool isSlot_2_Filled;
        private bool isSlot_3_Filled;
        private int saved_index;
        private GameObject slotRef1;
        private GameObject slotRef2;
        private GameObject slotRef3;
        private bool isObjectActiveAfterLoading;

        private bool didItemSlotSwitch = false;
        /// <summary>
        /// The borders array is only built inside UpdateUISlots. Calling it here means SwitchToSlot
        /// can index borders from the first key press.
        /// </summary>
        public override void Start()
        {
            inventorySlots = new GameObject[3];
            defaultUISprites = new Sprite[3];

            defaultUISprites[0] = uiSlot1.sprite;
            defaultUISprites[1] = uiSlot2.sprite;
            defaultUISprites[2] = uiSlot3.sprite;
            icons = new SpriteRenderer[] { icon1, icon2, icon3 };
            UpdateUISlots();
            if(gameObject.HasComponent<RemoteContoller>())
                rc = gameObject.GetComponent<RemoteContoller>();

        }

        public override void Update()
        {
            HandleInput();
            AnimateSwitch();
        }

        // This functiono is to store a key item; one key is held at a time, named after its object
        public bool StoreKey(GameObject keyObject)
        {
            if (keyItem != null)
                return false;
            keyItem = new KeyItem(keyObject.name);
            UpdateObjectiveUIImage(keyItem.keyName);
            return true;
        }

        // Check if inventory has a specific key
        public bool HasKey(string keyName)
        {
            return keyItem != null && keyItem.keyName == keyName;
        }

        public void UseKey()
        {
            keyItem = null;
            ResetObjectiveUIImage(); // Call to uopdate image
        }

        private void ResetObjectiveUIImage()
        {
        }

        private void UpdateObjectiveUIImage(string keyName)
        {
        }

        private void HandleInput()
        {
            // Slot keys are read only while the remote controller reports itself inactive.
            if(!rc.isControllerActive())
            {
                if (Input.GetKeyDown(KeyCode.Alpha1))
                    SwitchToSlot(0);
                if (Input.GetKeyDown(KeyCode.Alpha2))
                    SwitchToSlot(1);
                if (Input.GetKeyDown(KeyCode.Alpha3))
                    SwitchToSlot(2);
            }
            
        }

        /// <summary>
        /// This is set on every slot key press, even for the slot already selected. Only
        /// SetItemSlotSwitch clears it.
        /// </summary>
        public bool DidItemSlotSwitch()
        {
            return didItemSlotSwitch;
        }

        // Allows setting errors elsewhere like on gameover
        public void SetItemSlotSwitch(bool set)
        {
            didItemSlotSwitch = set;
        }

        // Finish early if slot is the same as before
        // In this function we are wanting to switch to a certain store when press a key 1 2 or 3 
        // We first need to check if we are already on slot and if so we dont do anything
        // Lets say we are on slot 1 when press 1 do nothing
        // If we press 2 then switch to slot 2
        private void SwitchToSlot(int slotIndex)
        {
            // This is set before the same-slot check, so pressing the current slot's key still
            // counts as a switch.
            didItemSlotSwitch = true;

            if (currentSlotIndex == slotIndex)
                return;

                       // Save old and new objects to progress on their scale change

            // An item still shrinking from the last switch is hidden now, and the new animation
            // starts from the beginning.
            if (oldObjectToHide != null && animationState == AnimationState.Shrinking)
                oldObjectToHide.SetActive(false);
            timePassed = 0;

            oldObjectToHide = inventorySlots[currentSlotIndex];
            newObjectToShow = inventorySlots[slotIndex];


            // The old border is hidden before the index moves and the new one is shown afterward,
            // so only one border is lit.
            borders[currentSlotIndex].gameObject.SetActive(false);

            currentSlotIndex = slotIndex;

            // Animation logic
            if (oldObjectToHide == null && newObjectToShow != null)
            {
                // When switching from the empty slot to an existing item.
                animationState = AnimationState.Expanding;
            }
            else
            {
                // When switching from one item to another or deselecting an item.
                animationState = AnimationState.Shrinking;
            }

            // Check to see if an object is in the current slot and is not null
            if (inventorySlots[currentSlotIndex] != null)
            {

                // objectIsActive mirrors whether the newly selected slot holds an object.
                objectIsActive = true;
                // Initialize grabObject only if script exists on game object and if slot has a game object
                grabObject = inventorySlots[currentSlotIndex].GetComponent<GrabObject>();
                // PickUpObjects is told about the new grab object, which is null for a
                // GrabObject-less or empty slot.
                pickUpObjects.SetGrabObject(grabObject);
            }
            // Reset to defult states. No objects in current slot and no object in slot
            else
            {
                grabObject = null;
                objectIsActive = false;
                pickUpObjects.SetGrabObject(grabObject);
            }

            borders[currentSlotIndex].gameObject.SetActive(true);

            UpdateUISlots();
        }

        // FYI, inventory should be SET to NOT ACTIVE before calling this function
        // Store the picked up object and set it live
        public bool StoreObject(GameObject pickedUpObject, GrabObject grabObject)
        {
            // Check if the selected slot is empty
            if (inventorySlots[currentSlotIndex] == null)
            {
                // Set the picked-up object to this slot
                inventorySlots[currentSlotIndex] = pickedUpObject;


                // The parameter shadows the field, so this.grabObject is needed to keep it.
                this.grabObject = grabObject;

                // Set object to active before positioned on player
                inventorySlots[currentSlotIndex].SetActive(true);
                objectIsActive = true;

                // The object is made active first, then placed at the grab point with the player's
                // rotation.
                PositionObjectInFrontOfPlayer(pickedUpObject);

                UpdateUISlots();

                return true;
            }
            // Inventory slot is full, and cannot store another object
            else
            {
                return false;
            }
        }


        // Drop Active Object Logic
        public void TryDropActiveObject()
        {
            // Check if player has an item picked up and there is an object in the current slot
            if (objectIsActive && inventorySlots[currentSlotIndex] != null)
            {
                // Alert the grabbable object that has been dropped
                if (grabObject != null)
                {
                    grabObject.Drop();
                }

                //Nulls the object from slot dropped off
                inventorySlots[currentSlotIndex] = null;

                // Set grabObject to null to show that player isnt currently holding anything
                grabObject = null;

                // Sets so that player doesnt hold an object in active slot
                objectIsActive = false;

                UpdateUISlots();
            }
        }

        /// <summary>
        /// This snapshots the selected index and slot references for RestoreInventory.
        /// isSlot_N_Filled is set true when that slot holds an object. An empty slot clears its
        /// slotRef, so nothing dropped since an earlier snapshot is restored.
        /// </summary>
        public void CheckStateOfSlots()
        {
            saved_index = currentSlotIndex;


            if (inventorySlots[0] != null)
            {
                isSlot_1_Filled = true;
                slotRef1 = inventorySlots[0];
            }
            else
            {
                isSlot_1_Filled = false;
                slotRef1 = null;
            }
            if (inventorySlots[1] != null)
            {
                isSlot_2_Filled = true;
                slotRef2 = inventorySlots[1];
            }
            else
            {
                isSlot_2_Filled = false;
                slotRef2 = null;
            }
            if (inventorySlots[2] != null)
            {
                isSlot_3_Filled = true;
                slotRef3 = inventorySlots[2];
            }
            else
            {
                isSlot_3_Filled = false;
                slotRef3 = null;
            }

        }

        /// <summary>
        /// Only objects carrying GrabObject are dropped and cleared; other objects stay in their
        /// slot. Scale is reset to full size because the item may be mid-shrink.
        /// </summary>
        public void DropAllObject()
        {


            for (int i = 0; i < inventorySlots.Length; i++)
            {
                if (inventorySlots[i] != null)
                {
                    // We should not have any null objects in there
                    if (inventorySlots[i].HasComponent<GrabObject>())
                    {
                        // The collider is enabled before Drop, so the dropped object collides
                        // again.
                        inventorySlots[i].GetComponent<Collider>().enabled = true;
                        inventorySlots[i].GetComponent<GrabObject>().Drop();
                        // edit puzzle blocks

                        if (inventorySlots[i].name.Contains("PuzzleBlock"))
                        {
                            inventorySlots[i].transform.localScale = new Vector3(1f, 1f, 1f);
                            UI ui = gameObject.GetComponent<UI>();
                            // Each dropped puzzle block adds 1 to the UI puzzle count.
                            // RestoreInventory subtracts 1 for each puzzle block it puts back.
                            ui.SubtractNumOfPuzzle(1);
                        }
                        else
                        {
                            inventorySlots[i].transform.localScale = new Vector3(4f, 4f, 4f);
                        }
                        inventorySlots[i].SetActive(true);
                        inventorySlots[i] = null;

                    }
                }
            }
            objectIsActive = false;
            grabObject = null;
            // Clearing the animation targets keeps AnimateSwitch from rescaling objects that are
            // now in the world.
            oldObjectToHide = null;
            newObjectToShow = null;
            UpdateUISlots();
        }

        /// <summary>
        /// This puts back the snapshot from CheckStateOfSlots. Every restored object is deactivated
        /// and parented under the player, and only the selected one is reactivated and positioned.
        /// </summary>
        public void RestoreInventory()
        {
            borders[currentSlotIndex].gameObject.SetActive(false);
            currentSlotIndex = saved_index;
            // just need to put things back
            UI uiobj = gameObject.GetComponent<UI>();


            if (slotRef1 != null)
            {
                inventorySlots[0] = slotRef1;
                inventorySlots[0].SetActive(false);
                inventorySlots[0].GetComponent<Rigidbody>().isKinematic = false;
                inventorySlots[0].transform.parent = playerTransform.gameObject;
                if (inventorySlots[0].name.Contains("PuzzleBlock"))
                {
                    // This undoes the +1 that DropAllObject added for this puzzle block.
                    uiobj.SubtractNumOfPuzzle(-1);
                }
                
            }
            if (slotRef2 != null)
            {
                inventorySlots[1] = slotRef2;
                inventorySlots[1].SetActive(false);
                inventorySlots[1].GetComponent<Rigidbody>().isKinematic = false;
                inventorySlots[1].transform.parent = playerTransform.gameObject;
                if (inventorySlots[1].name.Contains("PuzzleBlock"))
                {
                    uiobj.SubtractNumOfPuzzle(-1);
                }
            }
            if (slotRef3 != null)
            {
                inventorySlots[2] = slotRef3;
                inventorySlots[2].SetActive(false);
                inventorySlots[2].GetComponent<Rigidbody>().isKinematic = false;
                inventorySlots[2].transform.parent = playerTransform.gameObject;
                if (inventorySlots[2].name.Contains("PuzzleBlock"))
                {
                    uiobj.SubtractNumOfPuzzle(-1);
                }
            }

            if (inventorySlots[currentSlotIndex] != null)
            {
                // Initialize grabObject only if script exists on game object and if slot has a game object
                grabObject = inventorySlots[currentSlotIndex].GetComponent<GrabObject>();
                pickUpObjects.SetGrabObject(grabObject);
                // Set object to active before positioned on player
                inventorySlots[currentSlotIndex].SetActive(true);
                objectIsActive = true;

                PositionObjectInFrontOfPlayer(inventorySlots[currentSlotIndex]);
            }
            // The border is re-lit for the restored index, since the old one was hidden above.
            borders[currentSlotIndex].gameObject.SetActive(true);
            UpdateUISlots();
            
            

        }
        /// <summary>
        /// This rebuilds all three arrays on every call. An icon is shown only when the slot's
        /// object yields a sprite; otherwise it is hidden.
        /// </summary>
        private void UpdateUISlots()
        {
            uiSlots = new SpriteRenderer[] { uiSlot1, uiSlot2, uiSlot3 };
            borders = new SpriteRenderer[] { border1, border2, border3 };
            icons = new SpriteRenderer[] { icon1, icon2, icon3 };

            for (int i = 0; i < uiSlots.Length; i++)
            {
                // There is an object in the current slot
                if (inventorySlots[i] != null)
                {
                    if (inventorySlots[i].HasComponent<GrabObject>())
                    {
                        GrabObject grabObject = inventorySlots[i].GetComponent<GrabObject>();
                        if (grabObject.objectUISprite != null)
                        {
                            icons[i].sprite = grabObject.objectUISprite;
                            icons[i].gameObject.SetActive(true);
                        }
                        // If there is no image leave blank
                        else
                        {
                            icons[i].gameObject.SetActive(false);
                        }
                    }
                    else // random assignments
                    {
                        // An object without GrabObject takes its icon from its own
                        // RandomizeMaterial, and the icon is hidden if it has none or no sprite.
                        RandomizeMaterial randomizeMaterial = inventorySlots[i].GetComponent<RandomizeMaterial>();
                        if (randomizeMaterial != null && randomizeMaterial.objectUISprite != null)
                        {
                            Debug.Log("Setting Balloon");
                            icons[i].sprite = randomizeMaterial.objectUISprite;
                            icons[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            icons[i].gameObject.SetActive(false);
                        }
                    }

                }
                // No object yet in inventory slot
                else
                {
                    icons[i].gameObject.SetActive(false);
                }
            }
        }

        // After picking up object and setting it to true. We need to position the object in front of the player to mimic picking up the object
        private void PositionObjectInFrontOfPlayer(GameObject obj)
        {
            Transform playerHandTransform = pickUpObjects.getGrabPointTranform();
            obj.transform.position = playerHandTransform.position;
            obj.transform.rotation = playerTransform.rotation; // Match player's rotation
        }

        // Get the item in the current slot
        public GameObject GetCurrentSlotItem()
        {
            if (inventorySlots[currentSlotIndex] == null)
            {
                return null;
            }
            else
                return inventorySlots[currentSlotIndex];
        }

        public void SetCurrentGrabObject(GrabObject newGrabObject)
        {
            grabObject = newGrabObject;
        }

        /// <summary>
        /// This runs every frame. The interpolation factor is timePassed / duration, e.g. 0.25 s
        /// into 0.5 s gives 0.5. It is computed before timePassed grows, so the first frame uses 0.
        /// </summary>
        private void AnimateSwitch()
        {
            if (oldObjectToHide != null || newObjectToShow != null)
            {
                if (animationState == AnimationState.Shrinking)
                {
                    // Animate the shrinking of this old object.
                    if (oldObjectToHide != null)
                    {
                        

                        oldObjectToHide.transform.localScale = Vector3.LogErp(oldObjectToHide.transform.localScale, shrinkTarget, timePassed / duration);

                        timePassed += Time.deltaTime;

                        // Once shrinking completes, the old item is hidden, the timer restarts,
                        // and the new item begins from shrinkTarget.
                        if (timePassed >= duration)
                        {
                            // Hide the shrunk object.
                            oldObjectToHide.SetActive(false);

                            // Begin the expanding animation for the next item.
                            animationState = newObjectToShow != null ? AnimationState.Expanding : AnimationState.None;

                            // Reset the timer for the expanding animation.
                            timePassed = 0;

                            // Start the new object from the shrunk scale.
                            if (newObjectToShow != null)
                            {
                                newObjectToShow.transform.localScale = shrinkTarget;
                                animationState = AnimationState.Expanding;
                            }
                        }
                    }
                }
                else if (animationState == AnimationState.Expanding)
                {
                    // Animate the expanding of this new object.
                    if (newObjectToShow != null)
                    {
                        // The item is repositioned each frame while expanding, so it stays at the
                        // grab point.
                        PositionObjectInFrontOfPlayer(newObjectToShow);
                        newObjectToShow.SetActive(true);

                        expandTarget_Change = newObjectToShow.name.Contains("Puzzle") ? expandTarget_Puzzle : expandTarget_Block;

                        newObjectToShow.transform.localScale = Vector3.LogErp(newObjectToShow.transform.localScale, expandTarget_Change, timePassed / duration);

                        timePassed += Time.deltaTime;

                        // Clearing both references ends the animation until the next slot switch.
                        if (timePassed >= duration)
                        {
                            // Animation complete for this item.
                            animationState = AnimationState.None;
                            newObjectToShow = null;
                            oldObjectToHide = null;
                            timePassed = 0;
                        }
                    }
                }
            }
        }
    }
}
