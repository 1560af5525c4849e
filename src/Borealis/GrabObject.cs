/* UsefulAbilitySources:
    https://docs.unity3d.com/ScriptReference/ConstantForce2D.html
    https://docs.unity3d.com/ScriptReference/Rigidbody.html
    https://docs.unity3d.com/ScriptReference/Physics.html
    https://docs.unity3d.com/ScriptReference/Collider2D.html
    https://docs.unity3d.com/ScriptReference/Collider.html
    */
using Borealis;
using Boraelis;

namespace Borealis
{
    // GrabObject.cs
    // Attach this script to any object that the player can interact with.
    public class GrabObject : MonoBehaviour
    {
        [Header("References")]
        public Rigidbody rb;
        public GameObject playerTransform;
        public Transform playerModelTransform;  //Used to make grabbed objects face the direction the player is facing rather than static
        
        // The original kinematic state, restored on drop
        private bool useKinematic;

        [Header("Object Settings")] 
        public Vector3 singleHandOffset = new Vector3(-0.5f, 0, 6); // Offset for small objects
        public Vector3 twoHandOffset = new Vector3(0, 0, 6); // Offset for large objeccts
        /// <summary>
        /// Stays zero until Grab sees a prefab name containing Balloon, Block or block; any other
        /// name keeps the offset from the previous grab.
        /// </summary>
        private Vector3 objectOffset;    // The local offset position 
        
        //For Grab UI
        public Sprite objectUISprite;

        /// <summary>
        /// Set by Drop and cleared by the first collision afterwards, so the drop sound plays once
        /// per drop, not on every bump.
        /// </summary>
        private bool wasDropped = false;

        
        [Header("Audio Settings")]
        private AudioSource audioSource;
        public AudioClip dropSound;


        //For save state
        private Vector3 savedPosition = new Vector3(0, 0, 0);
        /// <summary>
        /// Both default to zero, so LoadState before any SaveState moves the object to its parent's
        /// local origin with no rotation.
        /// </summary>
        private Vector3 savedRotation = new Vector3(0, 0, 0);

        /// <summary>
        /// Holds the ObjectAbilities tag seen at the last save; LoadState acts only on BigBlock and
        /// SmallBlock.
        /// </summary>
        private string ObjAbility;
        private bool ObjAbilityState;

        public override void Awake()
        {
            // Adds an AudioSource when missing, so audioSource is set before OnCollisionEnter uses
            // it.
            if (gameObject.HasComponent<AudioSource>() == false)
            {
                gameObject.AddComponent<AudioSource>();
            }
                
            //Validation, theres an audio source
            audioSource = gameObject.GetComponent<AudioSource>();
            
        }

        public override void Start()
        {
            // Read in Start, before any Grab sets isKinematic to false, so Drop can put back the
            // configured value.
            useKinematic = rb.isKinematic;
            // With no manager yet, the object is not registered, and checkpoint saves and loads
            // never touch it.
            if (CheckpointObjectManager.InstanceObjectManager != null)
            {
                CheckpointObjectManager.InstanceObjectManager.Register(this);
            }
        }

        public void SaveState()
        {
            // While held, the position is not recorded; the inventory snapshot is taken instead,
            // and the saved position keeps its value from the last save made while not held.
            if (this.gameObject.transform.parent == playerTransform)
            {
                if (playerTransform.HasComponent<Inventory>())
                {
                    Inventory inventory = playerTransform.GetComponent<Inventory>();
                    inventory.CheckStateOfSlots();
                }
            }
            else
            {
                savedPosition = this.gameObject.transform.localPosition;
                savedRotation = this.gameObject.transform.localRotation;
            }

            // The ability tag is read whether or not the object is held.
            if (this.gameObject.HasComponent<ObjectAbilities>())
            {
                ObjectAbilities objectabilities = this.gameObject.GetComponent<ObjectAbilities>();
                ObjAbility = objectabilities.objectTag;
            }
        }

        public void LoadState()
        {
            this.gameObject.transform.localPosition = savedPosition;
            this.gameObject.transform.localRotation = savedRotation;

            if (this.gameObject.HasComponent<ObjectAbilities>())
            {
                ObjectAbilities abilities = this.gameObject.GetComponent<ObjectAbilities>();
                // Replays the saved size: BigBlock calls PerformAbility with Q and SmallBlock with
                // E, both with true; any other tag, or none, leaves the abilities as they are.
                if (ObjAbility == "BigBlock")
                {
                    abilities.PerformAbility("Q", true);
                }
                else if (ObjAbility == "SmallBlock")
                {
                    abilities.PerformAbility("E", true);
                }
            }
            
        }

        public void Grab(GameObject objectPrefab)
        {

            // Parenting to the player makes localPosition relative to the player, which Update
            // relies on while the object is held.
            this.gameObject.transform.parent = playerTransform;

            rb.isKinematic = false;

            // Balloon is checked first, so a prefab name with both Balloon and Block gets the
            // single-hand offset; the name checked is the argument's, not this object's.
            if (objectPrefab.name.Contains("Balloon"))
            {
                objectOffset = singleHandOffset;
            } else if ((objectPrefab.name.Contains("Block")) || (objectPrefab.name.Contains("block")))
            {
                objectOffset = twoHandOffset;
            }
            
            transform.localPosition = objectOffset;      // Maintain offset
        }

        public void Drop()
        {

            // Reparents under a newly created empty GameObject, so the parent no longer matches
            // the player and Update stops following.
            transform.parent = new GameObject();
            rb.isKinematic = useKinematic; // Restore original physics behavior
            wasDropped = true;
        }

        // Update is called once per frame
        public override void Update()
        {
            if (transform.parent == playerTransform)
            {
                
                // Only objectOffset.z is used: the object sits that far opposite the model's
                // forward, e.g. z 6 with forward (0,0,1) gives (0,0,-6); the x of singleHandOffset
                // is not applied here.
                Vector3 rotatedOffset = -playerModelTransform.forward * objectOffset.z;
                
                transform.localPosition = rotatedOffset;    // Maintain offset
                // Copies only the model's y rotation and keeps the object's own x and z, so it
                // turns with the player.
                transform.localRotation = new Vector3(transform.localRotation.x,playerModelTransform.localRotation.y,transform.localRotation.z);
            }
        }

        public Transform GetGrabPoint()
        {
            // Return the transform where this object is held (e.g., the gameObject.transform)
            return this.gameObject.transform;
        }

        public string GetHandedness(GrabObject grabObject)
        {
            // Matches only an uppercase Block in this object's name, while Grab also accepts
            // lowercase; every other name gives Unknown.
            if (grabObject.gameObject.name.Contains("Block"))
            {
                return "Two-Handed";
            }
            return "Unknown";
        }
        
        public override void OnCollisionEnter(Collider collider)
        {
            // Plays the drop sound on the first collision after a drop, then clears the flag.
            if (wasDropped == true)
            {
                audioSource.PlayOneShot(dropSound);
                wasDropped = false;
            }
        }
        
    }
}
