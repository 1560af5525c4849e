/*
 * Swings two pairs of gate leaves between their starting and target rotations and swaps two wall
 * colliders when told to open or close. StartOpening and StartClosing only play sounds, toggle the
 * walls and set flags; Update then eases all four leaves each frame toward the chosen rotation.
 * Neither state ends on arrival: the easing keeps running until the other call flips it.
 */
using Borealis;

public class GateController : MonoBehaviour
{
    public float rotationSpeed = 1f; // Speed of rotation
    public Vector3 gateLeftTargetRotation = new Vector3(0, 0, 0); // Target rotation for left gate
    public Vector3 gateRightTargetRotation = new Vector3(0, 0, 0); // Target rotation for right gate
    
    //Secondary axis rotations.
    public Vector3 gateLeftTargetRotation2 = new Vector3(0, 0, 0); // Target rotation for left gate
    public Vector3 gateRightTargetRotation2 = new Vector3(0, 0, 0); // Target rotation for right gate

    
    //First gate rotation.
    public GameObject wallCollider;
    public Transform gateLeft;
    public Transform gateRight;
    
    //The second gate rotation.
    public GameObject wallCollider2;
    public Transform gateLeft2;
    public Transform gateRight2;
    

    
    /// <summary>
    /// Filled in Start from each leaf's local rotation, so closing returns the leaves to where they
    /// stood when the scene started.
    /// </summary>
    private Vector3 gateLeftInitialRotation;
    private Vector3 gateRightInitialRotation;
    
    private Vector3 gateLeftInitialRotation2;
    private Vector3 gateRightInitialRotation2;
    
    
    /// <summary>
    /// Both start false, so the leaves stay still until the first StartOpening or StartClosing;
    /// each call sets exactly one of them.
    /// </summary>
    private bool isOpening = false;
    private bool isClosing = false;

    public AudioClip goalAchievedClip; // Audio clip of goal achieved sound effect.
    public AudioClip gateOpeningClip; // Audio clip of gate opening sound effect.
    public AudioClip gateClosingClip; // Audio clip of gate closing sound effect.
    public SFXManager sfxManager;
    /// <summary>
    /// Makes the goal clip play only on this controller's first opening; later openings play only
    /// the opening clip.
    /// </summary>
    private bool goalAchievedPlayed = false;
    public override void Start()
    {
        //Storing initial rotations.
        gateLeftInitialRotation = new Vector3(gateLeft.localRotation.x, gateLeft.localRotation.y, gateLeft.localRotation.z);
        gateRightInitialRotation = new Vector3(gateRight.localRotation.x, gateRight.localRotation.y, gateRight.localRotation.z);
        
        //Repeated for second gates.
        gateLeftInitialRotation2 = new Vector3(gateLeft2.localRotation.x, gateLeft2.localRotation.y, gateLeft2.localRotation.z);
        gateRightInitialRotation2 = new Vector3(gateRight2.localRotation.x, gateRight2.localRotation.y, gateRight2.localRotation.z);
        
        // Only wallCollider2 is optional; gateLeft2 and gateRight2 are read without a check. The
        // second wall starts off and is toggled opposite to the first.
        if (wallCollider2 != null) wallCollider2.SetActive(false);
    }

    public override void Update()
    {
        if (isOpening)
        {
            // Lerp by Time.deltaTime * rotationSpeed covers a fraction of the remaining gap each
            // frame, so motion slows near the target: at 60 fps and speed 1, about 63% of the gap
            // closes in one second.
            gateLeft.localRotation = Vector3.Lerp(gateLeft.localRotation, gateLeftTargetRotation, Time.deltaTime * rotationSpeed);
            gateRight.localRotation = Vector3.Lerp(gateRight.localRotation, gateRightTargetRotation, Time.deltaTime * rotationSpeed);
            //Secondary axis rotation.
            gateLeft2.localRotation = Vector3.Lerp(gateLeft2.localRotation, gateLeftTargetRotation2, Time.deltaTime * rotationSpeed);
            gateRight2.localRotation = Vector3.Lerp(gateRight2.localRotation, gateRightTargetRotation2, Time.deltaTime * rotationSpeed);

        }
        else if (isClosing)
        {
            
            gateLeft.localRotation = Vector3.Lerp(gateLeft.localRotation, gateLeftInitialRotation, Time.deltaTime * rotationSpeed);
            gateRight.localRotation = Vector3.Lerp(gateRight.localRotation, gateRightInitialRotation, Time.deltaTime * rotationSpeed);
            
            //Repeated for second gates.
            gateLeft2.localRotation = Vector3.Lerp(gateLeft2.localRotation, gateLeftInitialRotation2, Time.deltaTime * rotationSpeed);
            gateRight2.localRotation = Vector3.Lerp(gateRight2.localRotation, gateRightInitialRotation2, Time.deltaTime * rotationSpeed);

        }
    }

    public void StartOpening()
    {
        if (goalAchievedPlayed == false)
        {
            sfxManager.PlaySFX(goalAchievedClip);
            goalAchievedPlayed = true;
        }
        // The first wall is disabled as soon as opening starts, not when the leaves finish
        // turning; StartClosing re-enables it at once.
        wallCollider.SetActive(false);
        if (wallCollider2 != null)
        {
            wallCollider2.SetActive(true);
        }
        sfxManager.PlaySFX(gateOpeningClip);
        isOpening = true;
        isClosing = false;
    }

    public void StartClosing()
    {
        sfxManager.PlaySFX(gateClosingClip);
        wallCollider.SetActive(true);
        if (wallCollider2 != null)
        {
            wallCollider2.SetActive(false);
        }
        isOpening = false;
        isClosing = true;
    }
}
