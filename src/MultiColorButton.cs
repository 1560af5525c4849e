using System.Collections.Generic;
using Borealis;

/// <summary>
/// A button for MultiButtonGateController that can be limited to certain block colours by setting
/// BlockA, BlockB or BlockC.
/// </summary>
public class MultiColorButton : MonoBehaviour
{
    public MultiButtonGateController gateController; // Reference to the gate
    public GameObject pressedButton; // The pressed button GameObject
    public GameObject unpressedButton; // The unpressed button GameObject
    
    public AudioClip buttonPressClip;
    public AudioClip buttonUnpressClip;
    
    public SFXManager sfxManager;

    public bool BlockA; //Checks if BlockA is valid
    public bool BlockB; //Checks if BlockB is valid
    public bool BlockC; //Checks if BlockC is valid

    private bool isPressed = false;
    private List<GameObject> stackList = new List<GameObject>();

    public override void Start()
    {
        // Initialize the button to the unpressed state
        pressedButton.SetActive(false);
        unpressedButton.SetActive(true);
    }

    public override void OnTriggerEnter(Collider other)
    {

        //Checks if the player is the one who hits the block then adds it to the counter if the player hits the side of the block where it constantly registers that its in.
        if (other.gameObject.name == "Player")
        {
            stackList.Add(other.gameObject);
        }
        else if (other.gameObject.HasComponent<ObjectAbilities>())
        {
            ObjectAbilities abilities = other.gameObject.GetComponent<ObjectAbilities>();
            if (abilities.objectTag != "BigBlock") return;

            // A BigBlock without BlockCheck makes blockCheck null; it then matches no colour below.
            BlockCheck blockCheck = other.gameObject.GetComponent<BlockCheck>();
            
            // With no colour flag set, any BigBlock presses the button.
            if (BlockA == true || BlockB == true || BlockC == true)
            {
                bool PotentialValid = false;
                
                //Checking which block type registers to the button.
                Debug.Log(blockCheck?.BlockTag, 57);
                if (BlockA == true && blockCheck?.BlockTag == "BlockA") PotentialValid = true;
                else if (BlockB == true && blockCheck?.BlockTag == "BlockB") PotentialValid = true;
                else if (BlockC == true && blockCheck?.BlockTag == "BlockC") PotentialValid = true;

                // If the block doesn't match the required color, return without adding to stackList.
                if (!PotentialValid)
                {
                    Debug.Log("MultiColorButton: BigBlock does not match required color. Ignoring press.",70);
                    return;
                }
            }
            // If we reach this point, the object is a valid BigBlock.
            stackList.Add(other.gameObject);
        }
        else
        {
            return;
            
        }

        //Flipping the button sprite, playing and audio clip and telling the ate to open.
        
        Debug.Log($"MultiColorButton pressed by {other.gameObject.name}",82);
        // Only the first counted object reports a press to the gate, so each button adds at most
        // one to the gate count.
        if (stackList.Count == 1)
        {
            isPressed = true;
            sfxManager.PlaySFX(buttonPressClip);
            SwapButtonState(true);
            // Notify the gate that another button has been pressed
            gateController.OnButtonPressed();
        }
    }

    public override void OnTriggerExit(Collider other)
    {

        // While unpressed there is nothing to release, so exits are ignored.
        if (isPressed == true)
        {
            if (stackList.Contains(other.gameObject) == true)
            {
                stackList.Remove(other.gameObject);
                // The release goes to the gate only when the last object leaves, matching the
                // single press sent earlier.
                if (stackList.Count == 0)
                {
                    Debug.Log($"MultiColorButton released by {other.gameObject.name}",105);
                    isPressed = false;
                    sfxManager.PlaySFX(buttonUnpressClip);
                    SwapButtonState(false);
                    // Notify the gate that a button has been released
                    gateController.OnButtonReleased();
                }
            }
        }
    }

    private void SwapButtonState(bool pressed)
    {
        // Toggle button visuals based on state
        pressedButton.SetActive(pressed);
        unpressedButton.SetActive(!pressed);
    }
}
