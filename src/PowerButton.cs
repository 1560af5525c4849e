using Borealis;
using Boraelis;

/// <summary>
/// Shows a pressed button for the player or a BigBlock; there is no exit handler, so it stays
/// pressed.
/// </summary>
public class PowerButton : MonoBehaviour
{

    public bool hasItTriggered = false; //Is the button triggered, basically if an object has entered (but not exited) the trigger collider bounds.
    public GameObject pressedButton; //The button that will be swapped for visual effects.
    public GameObject UnpressedButton; //The button that will be swapped for visual effects.
    
    [Header("Audio")] public AudioSource audioSource;
    
    public AudioClip buttonPressClip;
    
    private bool hasPlayedSound = false;

    public override void Start()
    {
        pressedButton.SetActive(false);
        //Initializing the button to be the unpressed version.
    }

    public override void OnTriggerEnter(Collider other)
    {
        Debug.Log($"POWER BUTTON TRIGGERED", 108);

        if (other.gameObject.name == "Player")
        {
            
            hasItTriggered = true;
            UnpressedButton.SetActive(false);
            pressedButton.SetActive(true);
            // Only the player press plays the sound, and only the first time.
            if (hasPlayedSound == false)
            {
                audioSource.PlayOneShot(buttonPressClip);
                hasPlayedSound = true;
            }
    
        }
        else if (other.gameObject.GetComponent<ObjectAbilities>() != null)
        {
            ObjectAbilities abilities = other.gameObject.GetComponent<ObjectAbilities>();
            // Any other object tag leaves the button untouched.
            if (abilities.objectTag == "BigBlock")
            {
                hasItTriggered = true;
                UnpressedButton.SetActive(false);
                pressedButton.SetActive(true);
                
            }
            else return;
        }
        else return;

        
    }
    
}
