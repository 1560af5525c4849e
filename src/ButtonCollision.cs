/*
 * Turns a floor button into a gate switch. The player or a BigBlock entering the trigger joins
 * stackList; the first occupant presses the button (sound, visuals, gate opens) and the last one
 * leaving releases it (sound, visuals, gate closes). Counting occupants keeps the gate open until
 * every occupant has left.
 */
using System.Collections.Generic;
using Borealis;

public class ButtonCollision : MonoBehaviour
{
    public GateController gateController; // Reference to the gate
    public GameObject pressedButton; // The pressed button GameObject
    public GameObject unpressedButton; // The unpressed button GameObject
    
    public AudioClip buttonPressClip;
    public AudioClip buttonUnpressClip;
    
    public SFXManager sfxManager;

    /// <summary>
    /// Only the player and BigBlock objects are added, so exits by any other collider fail the
    /// Contains check and do nothing.
    /// </summary>
    public List<GameObject> stackList = new List<GameObject>();

    public override void Start()
    {
        // Initialize the button to the unpressed state
        pressedButton.SetActive(false);
        unpressedButton.SetActive(true);
    }

    public override void OnTriggerEnter(Collider other)
    {
        // The player is matched by object name, not by tag.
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
        

        // Only the change from empty to one occupant acts; later arrivals just lengthen the list.
        if (stackList.Count == 1)
        {
            sfxManager.PlaySFX(buttonPressClip);
            SwapButtonState(true);
            gateController.StartOpening();
            
        }

    }

    public override void OnTriggerExit(Collider other)
    {
        if (stackList.Contains(other.gameObject) == true)
        {
            stackList.Remove(other.gameObject);
            // Example: player steps on (1, opens), block pushed on (2), player leaves (1), block
            // leaves (0, closes).
            if (stackList.Count == 0)
            {
                Debug.Log($"Collision Exited by: {other.gameObject.name}",193);
                sfxManager.PlaySFX(buttonUnpressClip);
                SwapButtonState(false);
                gateController.StartClosing();
            }
        }

    }

    
    private void SwapButtonState(bool isPressed)
    {
        // Toggle button visuals based on state
        pressedButton.SetActive(isPressed);
        unpressedButton.SetActive(!isPressed);
    }
}
