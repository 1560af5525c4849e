using Borealis;
/// <summary>
/// Fades the black screen in over one second after the player touches the trigger, then quits.
/// </summary>
public class ExitButton : MonoBehaviour
{
    public GameObject pressedButton; //The button that will be swapped for visual effects.
    public SpriteRenderer blackScreen;
    private float Timer = 1f;
    private bool startBehaviour;


    public override void Start()
    {

        startBehaviour = false;
    }

    public override void OnTriggerEnter(Collider other)
    {
        //If the triggered collider object was the Player's parent, aka stack.
        if (other.gameObject.name == "Player")
            startBehaviour = true;

    }
    public override void Update()
    {
        if (startBehaviour)
        {
            //Do the visual effects for the button.

            //Subtract the time of every frame from the cooldown timer every update.
            Timer -= Time.deltaTime;
            // Timer is not clamped, so alpha can pass 1 for the frame before quitting; the colour
            // channels are kept and only alpha changes.
            blackScreen.color = new Color(blackScreen.color.r,blackScreen.color.g,blackScreen.color.b,1-Timer);
            //Quit once the fade has finished.
            if (Timer < 0)
            {
                SceneManager.Quit();
            }
        }

    }
}
