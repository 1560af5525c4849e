/*
 * Drives the player's picking up, dropping, dragging and hint interaction. The public setters fill
 * its state: grab, drag and placement targets, the objective event, hint, breakable, prompts and
 * in-range flags. Update combines that state with keyboard and mouse input to decide what E and
 * the left mouse button do. GrabAndDrop moves items between the scene, the player's hand and the
 * Inventory, switching colliders and timing a puzzle-piece progress message. A one-second
 * cooldown, started by inventory slot switches and pickups, gates dropping.
 */
using Borealis;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Borealis
{
    public class PickUpObjects : MonoBehaviour
    {
        [Header("Player Reference")]
        public ThirdPersonController pc;
        /// <summary>
        /// Update reads DidItemSlotSwitch on it every frame, so it must be assigned.
        /// </summary>
        public Inventory inventorySystem;
        public CharacterController playerObjCollider;
        public UI uiScript;
        public GameObject mainCamera = null;
        /// <summary>
        /// Update queries isFirstPerson and isControllerActive on it every frame, so it must be
        /// assigned.
        /// </summary>
        public RemoteContoller rc = null;

        [Header("Audio Reference")]
        public SFXManager sfxManager;
        public AudioSource dragAudioSource;

        [Header("References")]
        [SerializeField]
        public Transform playerTransform;

        [SerializeField]
        public Transform playerModel;

        [Header("Layer Masks")]
        public LayerMask pickUpLayerMask;
        public LayerMask interactableLayerMask;
        public LayerMask trampolineLayerMask;
        public LayerMask placeLayerMask;
        public LayerMask objectiveLayerMask;
        public LayerMask keyLayerMask;
        public LayerMask breakLayerMask;
        public LayerMask hintLayerMask;
        public LayerMask TrashLayerMask;
        public LayerMask defaultLayerMask;

        [Header("Audio Clips")]
        [SerializeField]
        private AudioClip pickupSound;

        [SerializeField]
        private AudioClip putDownSound;

        [SerializeField]
        private AudioClip dragObjectSound;

        // Cooldown Timer
        private float cooldownTimer = 0f;
        /// <summary>
        /// Seconds left before the puzzle-piece progress message is hidden. GrabAndDrop starts it
        /// at 1 only when it is 0, so repeated grabs during a countdown do not extend it.
        /// </summary>
        private float DisplayProgressTimer = 0f;

        [Header("CHEATS (TEMP)")]
        [SerializeField]
        private GameObject key1;

        [SerializeField]
        private GameObject key2;

        [SerializeField]
        public float interactionDistance = 1.0f;


        private RaycastHit pickUpHit;
        private RaycastHit interactableHit;
        /// <summary>
        /// Set on pickup: the item's grab point when the item comes from the inventory slot, or the
        /// item's own transform when it is taken from the scene. getGrabPointTranform returns it.
        /// </summary>
        private Transform objectGrabPointTransform;
        /// <summary>
        /// The item being picked up or held. It is set through SetGrabObject for a scene item, or
        /// from the current inventory slot inside GrabAndDrop, and cleared after a drop.
        /// </summary>
        private GrabObject grabObject;
        private PushAndPull dragObject;
        private PlaceableArea placeObject;
        private ObjectiveEvent objEvent;
        private Color originalColor;
        private GameObject lastDetectedObject = null;
        private GameObject dollHouseHighlightObject = null;
        /// <summary>
        /// The object whose OutLine RemoveHighlight turns off. Update clears it while the remote is
        /// in use.
        /// </summary>
        private GameObject lastHighlightedObject = null;
        private bool placeInRange = false;
        private bool isObjectiveInRange = false;
        /// <summary>
        /// Set when E has just been used on an objective, so the same press does not also run
        /// GrabAndDrop. The E handler clears it.
        /// </summary>
        private bool interact = false;
        private bool inRangeToBreak = false;
        private bool isDragging = false;
        /// <summary>
        /// While false, GrabAndDrop first tries to drop the current slot item. GetRayOrigin also
        /// reads it for two-handed items.
        /// </summary>
        private bool isHoldingItemInRange = false;
        private bool firstPerson = false;
        private bool dragObjInRange = false;
        private bool objectInRange = false;
        /// <summary>
        /// While true, Update clears the UI messages and returns before reading any input.
        /// </summary>
        private bool moodSwitchPhoneActive = false;

        [SerializeField]
        public float headOffset = 1f;

        private BrittleCube brittleCube;
        /// <summary>
        /// Set through SetHintObj. While it is non-null, E can toggle its image.
        /// </summary>
        private Hint hintObject;

        /// <summary>
        /// Selects the prompt passed to ShowGrabMessage. MessagePrompt.Hint also lets E toggle the
        /// hint image when objectInRange is set.
        /// </summary>
        private MessagePrompt prompts;
        private ObjectivePrompt ObjPrompts;

        private bool tempOffMsg = false;
        private bool showObjMsg = false;
        private bool checkForCollider = false;

        public GameObject GetLastDetectedObject()
        {
            return lastDetectedObject;
        }

        public void SetLastDetectedObject(GameObject obj)
        {
            lastDetectedObject = obj;
        }

        public GameObject GetLastHighlightedObject()
        {
            return lastHighlightedObject;
        }

        public void SetLastHighlightedObject(GameObject obj)
        {
            lastHighlightedObject = obj;
        }

        public bool GetTempOffMsg()
        {
            return tempOffMsg;
        }

        public MessagePrompt GetPrompts()
        {
            return prompts;
        }

        public void SetPrompts(MessagePrompt value)
        {
            prompts = value;
        }

        public ObjectivePrompt GetObjectivePrompts()
        {
           return ObjPrompts;
        }

        public void SetObjectivePrompts(ObjectivePrompt value)
        {
            ObjPrompts = value;
        }

        public void DisplayObjectiveMsg(bool value)
        {
            showObjMsg = value;
        }

        public void PowerProgression(bool active, ObjectivePrompt value, int setting)
        {
            uiScript.ShowObjectiveProgress(active, value, setting);
        }

        public GrabObject GetGrabObject()
        {
            return grabObject;
        }

        public bool GetIsHoldingItemInRange()
        {
            return isHoldingItemInRange;
        }

        public void SetIsHoldingItemInRange(bool value)
        {
            isHoldingItemInRange = value;
        }

        public bool GetObjInRange()
        {
            return objectInRange;
        }

        public void SetObjInRange(bool objInRange)
        {
            objectInRange = objInRange;
        }

        public PushAndPull GetDragObject()
        {
            return dragObject;
        }

        public void SetDragObject(PushAndPull obj)
        {
            dragObject = obj;
        }

        public bool GetDragObjInRange()
        {
            return dragObjInRange;
        }

        public void SetDragObjInRange(bool value)
        {
            dragObjInRange = value;
        }

        public PlaceableArea GetPlaceObject()
        {
            return placeObject;
        }

        public void SetPlaceObject(PlaceableArea obj)
        {
            placeObject = obj;
        }

        public void SetPlaceInRange(bool value)
        {
            placeInRange = value;
        }

        public bool GetPlaceInRange()
        {
            return placeInRange;
        }

        public ObjectiveEvent GetObjEvent()
        {
            return objEvent;
        }

        public void SetObjEvent(ObjectiveEvent obj)
        {
            objEvent = obj;
        }

        public bool GetIsObjectiveInRange()
        {
            return isObjectiveInRange;
        }

        public void SetIsObjectiveInRange(bool value)
        {
            isObjectiveInRange = value;
        }

        public Hint GetHintObj()
        {
            return hintObject;
        }

        public void SetHintObj(Hint obj)
        {
            hintObject = obj;
        }

        public bool GetInRangeToBreak()
        {
            return inRangeToBreak;
        }

        public void SetInRangeToBreak(bool value)
        {
            inRangeToBreak = value;
        }

        public BrittleCube GetBrittleCube()
        {
            return brittleCube;
        }

        public void SetBrittleCube(BrittleCube obj)
        {
            brittleCube = obj;
        }

        /// <summary>
        /// Puzzle and power counts are read from and reset on uiScript; this class keeps no count
        /// of its own.
        /// </summary>
        public int GetNumberOfPuzzlePiece()
        {
            return uiScript.GetNumOfPuzzle();
        }

        public void ResetNumberOfPuzzlePiece()
        {
            uiScript.ResetNumOfPuzzle();
        }

        public int GetNumberOfPowerActive()
        {
            return uiScript.GetNumOfPowerSwitch();
        }

        public void SetDisplayerProgressionTimer(float i)
        {
            DisplayProgressTimer = i;
        }

        public void SetColliderChecker(bool set)
        {
            checkForCollider = set;
        }


        public override void Start()
        {
	        // Each mask is rebuilt from its layer name here, replacing any value set in the
	        // inspector.
	        pickUpLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "PickUp" }));
	        interactableLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Interactable" }));
	        trampolineLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Trampoline" }));
	        placeLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Place" }));
	        objectiveLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Objective" }));
	        keyLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Key" }));
	        breakLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Break" }));
	        hintLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Hint" }));
	        TrashLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Trash" }));
	        defaultLayerMask = new LayerMask(LayerMask.GetMask(new string[] { "Default" }));
        }

        /// <summary>
        /// The order of steps matters. Timers tick first. The mood-switch check can end the frame
        /// before any input is read. The objective E handler runs before the general E handler so
        /// the interact flag can swallow the same key press.
        /// </summary>
        public override void Update()
        {
            // Set the cooldown timer per item switch
            if (inventorySystem.DidItemSlotSwitch())
            {
                // A slot switch restarts the one-second drop cooldown. The flag is reset so each
                // switch counts once.
                cooldownTimer = 1f;

                inventorySystem.SetItemSlotSwitch(false);
            }

            if (cooldownTimer > 0)
            {
                cooldownTimer -= Time.deltaTime;

                // Clamped to exactly 0 because GrabAndDrop allows a drop only when cooldownTimer
                // == 0.
                if (cooldownTimer < 0)
                {
                    cooldownTimer = 0;
                }
            }

            // Make message disappear
            if (DisplayProgressTimer > 0)
            {
                DisplayProgressTimer -= Time.deltaTime;

                // Once the countdown passes zero the message is hidden and the timer is clamped,
                // so this runs once per display.
                if (DisplayProgressTimer < 0)
                {
                    showObjMsg = false;
                    uiScript.ShowObjectiveProgress(showObjMsg, ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece, 0);
                    DisplayProgressTimer = 0;
                }
            }

            if (moodSwitchPhoneActive)
            {
          
                uiScript.ClearMessage();
                return;
            }

            if (Input.GetKeyDown(KeyCode.F5))
            {
            }

            // F10 and F11 look up scene objects by the names of key1 and key2 and move them to
            // fixed world offsets from the player: (2, 1, 0) for key1 and (2, 0.7, 0) for key2.
            if (Input.GetKeyDown(KeyCode.F10))
            {
                if (key1 != null && playerTransform != null)
                {
                    // Get reference to key1
                    GameObject originalKey1 = GameObject.Find(key1.name);

                    if (originalKey1 != null)
                    {
                        // Calculate position in front of the player
                        Vector3 targetPosition = playerTransform.position + new Vector3(2f, 1f, 0f);

                        // Move key1 to the target position
                        originalKey1.transform.position = targetPosition;

                        Debug.Log("Key1 moved in front of the player.");
                    }
                    else
                    {
                        Debug.LogWarning("Key1 GameObject not found in the scene.");
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.F11))
            {
                if (key2 != null && playerTransform != null)
                {
                    // Get reference to key2
                    GameObject originalKey2 = GameObject.Find(key2.name);

                    if (originalKey2 != null)
                    {
                        // Calculate position in front of the player
                        Vector3 targetPosition = playerTransform.position + new Vector3(2f, .7f, 0f);

                        // Move key2 to the target position
                        originalKey2.transform.position = targetPosition;

                        Debug.Log("Key2 moved in front of the player.");
                    }
                    else
                    {
                        Debug.LogWarning("Key2 GameObject not found in the scene.");
                    }
                }
            }

            // In third person the objective and grab prompts are refreshed every frame; in first
            // person the messages are cleared instead.
            if (uiScript != null && !rc.isFirstPerson)
            {
                uiScript.ShowObjective(true, ObjPrompts);
                uiScript.ShowGrabMessage(objectInRange, prompts);
            }
            else if (uiScript != null && rc.isFirstPerson)
            {
                uiScript.ClearMessage();
            }

	    // E is consumed here: the interact flag keeps the same press from the grab check below.
	    if (isObjectiveInRange)
	    {
	        if (Input.GetKeyDown(KeyCode.E))
	        {
	            HandleObjectiveInteraction();
	            interact = true;
	        }
	    }

            // While the remote is active, no E action below runs.
            if (Input.GetKeyDown(KeyCode.E) && !rc.isControllerActive())
            {
                // E on a hint in range shows its picture, and E again hides it.
                if (hintObject != null && (hintObject.isImageActive() || (objectInRange && prompts == MessagePrompt.Hint)))
                {
                    if (hintObject.isImageActive()) hintObject.FadeOut();
                    else hintObject.FadeIn();
                    return;
                }
                // With placeInRange set, E neither grabs nor drops here.
                if (!placeInRange)
                {
                    Debug.Log("E is pressed and grabbing the object");
                    // Clearing interact makes the swallow last for one press. If the hint branch
                    // or the remote check returns before this point, interact stays set and
                    // swallows the next E that reaches here.
                    if (interact)
                    {
                        interact = false;
                        return;
                    }

                    GrabAndDrop();
                }
            }

            // The first left click in drag range starts dragging and locks movement; a second
            // click while still in range stops it. If the player leaves range while isDragging is
            // true, clicks do nothing until the player is back in range.
            if (Input.GetMouseDown(0) && dragObjInRange && !isDragging)
            {
                if (dragObject != null)
                {
                    dragObject.StartPushingOrPulling(playerTransform);
                    isDragging = true;
                }
                else
                {
                    Debug.LogError("dragObject is null!");
                }


                PlayDragObjectSound();

                // Disable movement when player drags the object
                pc.DisablePlayerMovement(true);
                tempOffMsg = true;
                // Clearing objectInRange hides the grab prompt at the next UI refresh while
                // dragging.
                objectInRange = false;
            }
            else if (Input.GetMouseDown(0) && dragObjInRange)
            {
                dragObject.StopPushingOrPulling();
                isDragging = false;
                pc.DisablePlayerMovement(false);
                tempOffMsg = false;
            }

            // While the drag target reports it is being moved, the player turns toward it in the
            // horizontal plane and the object follows.
            if (dragObject != null && dragObject.isBeingPushedOrPulled)
            {
                Vector3 targetDirection = dragObject.transform.position - playerTransform.position;
                targetDirection = targetDirection.normalized;
                targetDirection.y = 0;

                Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
                // A factor of Time.deltaTime * 10 closes about a sixth of the remaining angle per
                // frame at 60 fps (10 / 60 ≈ 0.17).
                playerTransform.rotation = Quaternion.Slerp(new Quaternion(playerTransform.rotation), targetRotation, Time.deltaTime * 10f).eulerAngles;

                dragObject.MoveWithPlayer();
            }

            // Using the remote turns the highlighted object's outline off and forgets it.
            if (rc.isControllerActive())
            {
                // RemoveHighlight only disables the outline, so the reference is cleared here as
                // well.
                if (lastHighlightedObject != null)
                {
                    RemoveHighlight();
                    lastHighlightedObject = null;
                }
            }
        }

        /// <summary>
        /// Needs objEvent set through SetObjEvent; Update calls this only while isObjectiveInRange
        /// is set.
        /// </summary>
        public void HandleObjectiveInteraction()
        {
            objEvent.InteractWithObject();
        }

        // Method for grabbing and dropping object
        private void GrabAndDrop()
        {
            // Drop object already in hand
            if (!isHoldingItemInRange)
            {
                // Drop path, taken only when isHoldingItemInRange is false and a slot item exists.
                // If the cooldown is still running, control falls through to the pickup path
                // below. So within a second of a slot switch, E grabs the slot item again instead
                // of dropping it.
                if (inventorySystem.GetCurrentSlotItem() != null)
                {
                    if (cooldownTimer == 0)
                    {
                        Debug.Log("Player holding an item");
                        grabObject = inventorySystem.GetCurrentSlotItem().GetComponent<GrabObject>();
                        inventorySystem.SetCurrentGrabObject(grabObject);

                        // Puzzle blocks show progress with setting 2 on drop and setting 1 on
                        // pickup, and the progress timer hides the message about a second later.
                        if (grabObject.gameObject.name.Contains("PuzzleBlock"))
                        {
                            showObjMsg = true;
                            uiScript.ShowObjectiveProgress(showObjMsg, ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece, 2);

                            if (DisplayProgressTimer == 0)
                                DisplayProgressTimer = 1;
                        }

                        // Reenable object's collider
                        grabObject.gameObject.GetComponent<Collider>().enabled = true;

                        // The collider is switched back on before the item goes to
                        // TryDropActiveObject, so the dropped item collides in the scene again.
                        inventorySystem.TryDropActiveObject();

                        PlayPutDownSound();

                        // The local reference and the inventory's current grab object are both
                        // cleared, and the early return keeps one press from both dropping and
                        // picking up.
                        grabObject = null;
                        inventorySystem.SetCurrentGrabObject(null);
                        return;
                    }
                }
            }


            // Pickup path: the current slot item takes priority over a scene item held in
            // grabObject.
            if (inventorySystem.GetCurrentSlotItem() != null)
            {
                Debug.Log("checking invetory system");
                // Disable object's collider
                grabObject = inventorySystem.GetCurrentSlotItem().GetComponent<GrabObject>();
                objectGrabPointTransform = grabObject.GetGrabPoint();

                // The collider stays off while the item is held and is switched back on only in
                // the drop path.
                grabObject.gameObject.GetComponent<Collider>().enabled = false;

                inventorySystem.SetCurrentGrabObject(grabObject);

                grabObject.Grab(grabObject.transform.gameObject);

                // Play sound
                PlayPickUpSound();

                // The cooldown starts only if none is running, so a pickup does not extend an
                // existing one.
                if (cooldownTimer == 0)
                    cooldownTimer = 1;
            }
            else if (grabObject != null) // grab object from scene
            {
                Debug.Log("Grab Object is not null");
                // A scene item's grab point is its own transform.
                objectGrabPointTransform = grabObject.gameObject.transform;

                if (grabObject.gameObject.name.Contains("PuzzleBlock"))
                {
                    showObjMsg = true;
                    uiScript.ShowObjectiveProgress(showObjMsg, ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece, 1);

                    if (DisplayProgressTimer == 0)
                        DisplayProgressTimer = 1;
                }

                // Disable object's collider
                grabObject.gameObject.GetComponent<Collider>().enabled = false;

                // Move object relative to player
                grabObject.Grab(grabObject.transform.gameObject);

                // Play sound
                PlayPickUpSound();

                if (cooldownTimer == 0)
                    cooldownTimer = 1;

                // The item becomes the current grab object only if StoreObject accepts it.
                // Otherwise it is still grabbed but not recorded as current.
                if (inventorySystem != null)
                {
                    bool itemStored = inventorySystem.StoreObject(grabObject.transform.gameObject, grabObject);
                    if (itemStored)
                    {
                        Debug.Log("setting grab object");
                        inventorySystem.SetCurrentGrabObject(grabObject);
                    }
                }
            }
        }

        public void SetGrabObject(GrabObject obj)
        {
            grabObject = obj;
        }

        /// <summary>
        /// Returns the player model's position, with x moved to the held item's x when a
        /// "Two-Handed" item is held in range. If a reference is missing it logs an error and
        /// returns Vector3.zero, which callers cannot tell apart from a real origin at the world
        /// origin.
        /// </summary>
        public Vector3 GetRayOrigin()
        {
            if (playerModel == null)
            {
                Debug.LogError("playerModel is null. Ensure PlayerModel Transform is assigned.");
                return Vector3.zero;
            }

            if (playerObjCollider == null)
            {
                Debug.LogError("playerObjCollider is null. Ensure PlayerObj has a CapsuleCollider.");
                return Vector3.zero;
            }

            // Default ray origin to the player's center position.
            Vector3 rayOrigin = playerModel.position;

            if (isHoldingItemInRange && grabObject != null)
            {
                string handedness = grabObject.GetHandedness(grabObject);

                if (handedness == "Two-Handed")
                {
                    rayOrigin.x = grabObject.transform.position.x;
                }
            }

            return rayOrigin;
        }

        public Transform getGrabPointTranform()
        {
            return objectGrabPointTransform;
        }

        // Helper function for playing pickup sound
        private void PlayPickUpSound()
        {
            Debug.Log("PlayPickUpSound called");
            if (pickupSound != null && sfxManager != null)
            {
                sfxManager.PlaySFX(pickupSound);
            }
        }

        public void PlayPutDownSound()
        {
            if (putDownSound != null && sfxManager != null)
            {
                sfxManager.PlaySFX(putDownSound);
            }
        }

        private void PlayDragObjectSound()
        {
            if (dragObjectSound != null && sfxManager != null)
            {
                sfxManager.PlaySFX(dragObjectSound);
            }
        }

        public void moodSwitchingPhone(bool enable)
        {
            moodSwitchPhoneActive = enable;
        }

        /// <summary>
        /// Does not record obj; call SetLastHighlightedObject as well so RemoveHighlight can undo
        /// it.
        /// </summary>
        public void HighlightObject(GameObject obj)
        {
            obj.GetComponent<OutLine>().enabled = true;
        }

        public void ToggleMeshRenderer(GameObject obj, bool state)
        {
            obj.GetComponent<MeshRenderer>().enabled = state;
        }

        /// <summary>
        /// Only disables the outline and leaves lastHighlightedObject set, so callers must clear it
        /// themselves, as Update does.
        /// </summary>
        public void RemoveHighlight()
        {
            if (lastHighlightedObject != null)
            {
                lastHighlightedObject.GetComponent<OutLine>().enabled = false;
            }
        }
    }
}
