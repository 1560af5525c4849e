using Borealis;
/// <summary>
/// Fades the loading screen in over Timer seconds once the player touches the trigger, then loads
/// the next scene.
/// </summary>
public class StartButton : MonoBehaviour
{
    public GameObject pressedButton; //The button that will be swapped for visual effects.
    public SpriteRenderer loadingScreen;
    public float Timer = 1f;
    public float Timer2 = 3f;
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
            
            if (Timer > 0)
            {
                //Do the visual effects for the button.
                
                //Subtract the time of every frame from the cooldown timer every update.
                Timer -= Time.deltaTime;
                
                //Clamping the value as an extra measure.
                if (Timer < 0)
                {
                    Timer = 0;
                }
                
                // Alpha rises as Timer falls: with Timer starting at 1, after 0.25s the screen is
                // at alpha 0.75.
                loadingScreen.color = new Color(1f, 1f, 1f, 1 - Timer);
            }
            // Timer is clamped to exactly 0 above, so this equality holds once the fade ends; the
            // scene switch waits a further Timer2 seconds (3 by default).
            if (Timer == 0)
            {
                Timer2 -= Time.deltaTime;
            
                if (Timer2 < 0)
                {
                    SceneManager.SetActiveScene("untitled");
                }
        
            }
        }
        
    }
}
