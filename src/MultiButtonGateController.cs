using Borealis;

/// <summary>
/// Opens once at least requiredButtonCount buttons are pressed and closes when the count drops
/// below it.
/// </summary>
public class MultiButtonGateController : MonoBehaviour
{
    

    public float rotationSpeed = 1f;
    
    
    public int gateOrientation = 1; //Basically have to make this stuff ugly since cant serialize enums.
    //1 Up - 2 Left - 3 Left Down - 4 Left Up
    private Vector3 gateLeftTargetRotation;
    private Vector3 gateRightTargetRotation;
    
    public Transform gateLeft;
    public Transform gateRight;
    
    /// <summary>
    /// Static, so the goal sound plays once across every gate of this type, not once per gate.
    /// </summary>
    private static bool globalGoalAchievedPlayed = false;
    
    private Vector3 gateLeftInitialRotation;
    private Vector3 gateRightInitialRotation;

    
    private bool isOpening = false;
    private bool isClosing = false;
    
    

    public AudioClip goalAchievedClip; // Audio clip of goal achieved sound effect.
    public AudioClip gateOpeningClip; // Audio clip of gate opening sound effect.
    public AudioClip gateClosingClip; // Audio clip of gate closing sound effect.
    public SFXManager sfxManager;
    private bool goalAchievedPlayed = false;

    
        // Number of buttons required to open the gate
    public int requiredButtonCount = 1;

    // Track how many buttons are currently pressed
    private int currentlyPressedCount = 0;
    private bool gateIsOpen = false;

    // Called before the first Update/FixedUpdate call
    public override void Start()
    {
        //Just Simple "Old" rotation stuff.
        gateLeftInitialRotation = new Vector3(gateLeft.localRotation.x, gateLeft.localRotation.y, gateLeft.localRotation.z);
        gateRightInitialRotation = new Vector3(gateRight.localRotation.x, gateRight.localRotation.y, gateRight.localRotation.z);
        
        //Just specifying the "local" position based on orientation because of how the gates are spawned and how they fold.
        switch (gateOrientation)
        {

            case 1: //Up
                gateLeftTargetRotation = new Vector3(0,90,0);
                gateRightTargetRotation = new Vector3(0,-90,0);
                break;
            case 2: //Left
                // The two halves stay 180 degrees apart: -233.57 and -53.57.
                gateLeftTargetRotation = new Vector3(0, -233.57f, 00);
                gateRightTargetRotation = new Vector3(0, -53.57f, 0);
                break;
            case 3: //LeftDown
                gateLeftTargetRotation = new Vector3(0,-90,0);
                gateRightTargetRotation = new Vector3(0,90,0);
                break;
            case 4: //LeftUp
                // Also 72.86 degrees apart, not mirrored like cases 1 and 3.
                gateLeftTargetRotation = new Vector3(0, 53.57f, 00);
                gateRightTargetRotation = new Vector3(0, 126.43f, 0);
                break;
        }
        currentlyPressedCount = 0;
    }
    
    public override void Update()
    {
        if (isOpening)
        {
            gateLeft.localRotation = Vector3.Lerp(gateLeft.localRotation, gateLeftTargetRotation, Time.deltaTime * rotationSpeed);
            gateRight.localRotation = Vector3.Lerp(gateRight.localRotation, gateRightTargetRotation, Time.deltaTime * rotationSpeed);
        }
        else if (isClosing)
        {
            gateLeft.localRotation = Vector3.Lerp(gateLeft.localRotation, gateLeftInitialRotation, Time.deltaTime * rotationSpeed);
            gateRight.localRotation = Vector3.Lerp(gateRight.localRotation, gateRightInitialRotation, Time.deltaTime * rotationSpeed);
        }
    }
    
    
    
    /// <summary>
    /// Called by each button when it is pressed.
    /// Manages id the gate should open.
    /// </summary>
    public void OnButtonPressed()
    {
        currentlyPressedCount++;
        Debug.Log($"OnButtonPressed: currentlyPressedCount = {currentlyPressedCount}",102);
        CheckGateState();
    }

    public void OnButtonReleased()
    {
        currentlyPressedCount--;
        // The count never goes below zero, even if a release arrives with nothing pressed.
        if (currentlyPressedCount < 0) 
        {
            currentlyPressedCount = 0; 
        }
        Debug.Log($"OnButtonReleased: currentlyPressedCount = {currentlyPressedCount}",115);
        CheckGateState();
    }

    /// <summary>
    /// Evaluates whether the gate should open or close
    /// based on how many buttons are currently pressed.
    /// </summary>
    private void CheckGateState()
    {
        Debug.Log($"Checking Gate State: pressed count = {currentlyPressedCount}, required = {requiredButtonCount}",122);
        // If enough buttons are pressed and the gate is closed, open it
        if (currentlyPressedCount >= requiredButtonCount && gateIsOpen == false)
        {
            Debug.Log("Triggering gate opening",125);
            gateIsOpen = true;
            StartOpening();
        }
        // If we dipped below requiredButtonCount and the gate is open, close it
        else if (currentlyPressedCount < requiredButtonCount && gateIsOpen == true)
        {
            Debug.Log("Triggering gate closing",131);
            gateIsOpen = false;
            StartClosing();
        }
        // Otherwise, do nothing (gate remains as it is)
    }
    
    public void StartOpening()
    {
        if (globalGoalAchievedPlayed == false)
        {
            sfxManager.PlaySFX(goalAchievedClip);
            globalGoalAchievedPlayed = true;
        }
        sfxManager.PlaySFX(gateOpeningClip);
        isOpening = true;
        isClosing = false;
    }

    public void StartClosing()
    {
        sfxManager.PlaySFX(gateClosingClip);
        isOpening = false;
        isClosing = true;
    }
}
