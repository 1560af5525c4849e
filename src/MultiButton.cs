using System.Collections.Generic;
using Borealis;

/// <summary>
/// Like ButtonCollision, but reports press and release to a shared MultiButtonGateController.
/// </summary>
public class MultiButton : MonoBehaviour
{
    public MultiButtonGateController gateController; // Reference to the gate
    public GameObject pressedButton; // The pressed button GameObject
    public GameObject unpressedButton; // The unpressed button GameObject
    
    
    public AudioClip buttonPressClip;
    public AudioClip buttonUnpressClip;
    
    public SFXManager sfxManager;

    private bool isPressed = false;
    /// <summary>
    /// onStack is never read; stackList.Count drives the state.
    /// </summary>
    private int onStack = 0; 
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
        } else if (other.gameObject.HasComponent<ObjectAbilities>())
        {
            ObjectAbilities abilities = other.gameObject.GetComponent<ObjectAbilities>();
            if (abilities.objectTag == "BigBlock")
            {
                stackList.Add(other.gameObject);
            }
            else return;
        }
        else return;
        

        //Flipping the button sprite, playing and audio clip and telling the ate to open.
        
        if (stackList.Count == 1)
        {
            isPressed = true;
            Debug.Log($"MultiButton pressed by {other.gameObject.name}",62);
            sfxManager.PlaySFX(buttonPressClip);
            SwapButtonState(true);
            // Notify the gate that another button has been pressed
            gateController.OnButtonPressed();
        }
    }

    public override void OnTriggerExit(Collider other)
    {
        //Checks if a block has exited the trigger bounds then will revert if its the last object.
        if (isPressed == true)
        {
            
            if (stackList.Contains(other.gameObject) == true)
            {
                
                stackList.Remove(other.gameObject);
                if (stackList.Count == 0)
                {
                    isPressed = false;
                    Debug.Log($"MultiButton released by {other.gameObject.name}",84);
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
