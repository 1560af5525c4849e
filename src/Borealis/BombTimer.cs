using BorealisScript;
using UnityEngine;
using UnityEngine.UI;
namespace Borealis
{
    /*Class used for controlling the Level 03 Game Over System*/
    public class BombTimer : MonoBehaviour
    {
        public float TimerInSeconds = 120; //Stating time in seconds (edited in odin too)

        //SFX
        public FlashingLight flashLight; //flashing Light
        public AudioSource SandySource; //Sandy's AudioSource
        public AudioSource HollowSource; //Hollow's AudioSource

        //Hollow - TAM
        public AudioClip Hollow01; //"Only minutes until all the bombs go off..."
        private bool Hollow01Bool = false; //says it

        public AudioClip Sandy01; //"There:s bombs everywhere/he's rigged us explosive"
        private bool Sandy01Bool = false; //actually says it

        public AudioClip Hollow02; //"Think Ive planted around 5-6"
        private bool Hollow02Bool = false; //says it

        public AudioClip Sandy02; //"Well, the crystals destroyed"
        private bool Sandy02Bool = false; //says it

        public AudioClip Hollow03; //"Sorrow begins in about a minute... huh, I didnt plant enough..."
        private bool Hollow03Bool = false; //says it

        public AudioClip Hollow04; //"I MUST Get that Crystal...!"
        private bool Hollow04Bool = false; //says it

        public AudioClip Sandy03; //"Im going"
        private bool Sandy03Bool = false; //says it

        public AudioSource bombSFX; //AudioSource for this game object
        public AudioClip boom; //"BOOM" sound effect for explosion
        private bool state = false; //whether the confirmation menu is in use

        public GameObject GameOverUI; //Game Over UI
        public ResetLevel3Data resetData; //Level3Data to Clone
        public GameObject gameOverCamera; //Camera for seeing Gameover
        public GameObject MainCamera; //MainCamera for normal gameplay
        public GameObject HUD; //"In-game" UI
        public GameObject UIText; //Level 3 UI
        public GameObject ConfirmUI; //"Confirmation UI"

        private bool updatedFlash = false; //Is the frequency set for the ticking timer when <40f

        private float TimerInSecondsFixed; //used in update


        public Text bombUIText; //Bomn Timer in UI

        //Level 3 Confirmation Menu
        public AudioClip SelectionAudio; //Cross-over audio clip triggered when hovering
        public AudioClip ConfirmAudio; //Cross-over audio clip triggered when Confirming
        public AudioClip CancelAudio; //Cross-over audio clip triggered when Cancelling

        public GameObject Arrow1; //Left Arrow
        public GameObject Arrow2; //Right Arrow
        public GameObject Yes, No; //Yes / No Buttons
        private GameObject[] menuItems = new GameObject[2]; //Store the menu items

        private int selectedMenu = -1; //selected item from the menu
        public float offset = 0.01f; //added to the arrows depending on the menu selected - offset of the buttons to the left and right of them

        public override void Awake()
        {
            // Keeps the starting time from the editor, so a retry can restore it after the
            // countdown has consumed TimerInSeconds.
            TimerInSecondsFixed = TimerInSeconds; //store the fixed time
            menuItems[0] = Yes; //set the yes button
            menuItems[1] = No; //set the no button
        }

        //Bomb timer that isnt really bomb related - more player death related
        public override void Update()
        {
            if (TimerInSeconds > 0 && GlobalSettings.canPause) //dont run when the game should be paused
            {
                TimerInSeconds -= Time.deltaTime; //rate of change

                int minutes = (int)TimerInSeconds / 60; //seconds to minutes
                // Splits the remaining time for display, e.g. 75.438 gives minutes 1, seconds
                // 15.438, shown as 01:15:43 with the last field in hundredths.
                float seconds = TimerInSeconds - 60 * minutes;  //seconds of the ova
                float truncated = seconds - ((int)seconds);//truncated decimals
                truncated *= 100; //get the truncated ms out -- we only want 64 frames, you cant get 100 so we do the fill in
                int truncatedINT = (int)truncated; //truncated int value
                int secondsINT = (int)seconds; //seconds int value


                bombUIText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", minutes, secondsINT, truncatedINT); //format the text as minutes:seconds:ms
                
                //check whether to increase the signal playback
                if(TimerInSeconds < 40 && !updatedFlash)//check the updated flash is false (combo ensures the code below doeesn't runfferly)
                {
                    flashLight.SetFrequency(0.25f); //Start Bleeping
                    updatedFlash = true;
                }


                //all the following ifs just play the sound effects when triggered - no edge cases exist
                if (TimerInSeconds < 150 && !Hollow01Bool) //if we are less than 150, and havent played this yet...
                {
                    Hollow01Bool = true; //Set the bool to true so this doesnt run again
                    HollowSource.PlayOneShot(Hollow01); //Play the sound
                }
                if (TimerInSeconds < 146.5f && !Sandy01Bool) //if we are less than 146.5, and havent played this yet...
                {
                    Sandy01Bool = true; //Set the bool to true so this doesnt run again
                    SandySource.PlayOneShot(Sandy01); //Play the sound
                }
                if (TimerInSeconds < 100 && !Hollow02Bool) //if we are less than 100, and havent played this yet...
                {
                    Hollow02Bool = true; //Set the bool to true so this doesnt run again
                    HollowSource.PlayOneShot(Hollow02); //Play the sound
                }
                if (TimerInSeconds < 96.5f && !Sandy02Bool) //if we are less than 96.5, and havent played this yet...
                {
                    Sandy02Bool = true; //Set the bool to true so this doesnt run again
                    SandySource.PlayOneShot(Sandy02); //Play the sound
                }
                if (TimerInSeconds < 50 && !Hollow03Bool) //if we are less than 50, and havent played this yet...
                {
                    Hollow03Bool = true; //Set the bool to true so this doesnt run again
                    HollowSource.PlayOneShot(Hollow03); //Play the sound
                }
                if (TimerInSeconds < 47.8f && !Hollow04Bool) //if we are less than 47.8, and havent played this yet...
                {
                    Hollow04Bool = true; //Set the bool to true so this doesnt run again
                    HollowSource.PlayOneShot(Hollow04); //Play the sound
                }
                if (TimerInSeconds < 45.8f && !Sandy03Bool) //if we are less than 45.8, and havent played this yet...
                {
                    Sandy03Bool = true; //Set the bool to true so this doesnt run again
                    SandySource.PlayOneShot(Sandy03); //Play the sound
                }
            }

            //set the game over AFTER its finished but is not in game over and the timer has reached 0f
            if (TimerInSeconds < 0 && !GameOverUI.activeSelf && !state)
            {
                 GameOver(); //Trigger Game Over
            }

            //temporarily used to control the game over system?
            if (GameOverUI.activeSelf || state) //check the game over screen or its confirm menu is up
            {
                if (!state) //and state is false
                {
                    //temporarily used for key input
                    if (Input.GetKeyDown(KeyCode.ENTER)) //enter is pressed
                    {
                        // This briefly re-enables pausing. The resetData.Reset call below runs
                        // CountdownTimer.ResetTimer, which turns pausing off, holds the player and
                        // hides the HUD until the countdown ends.
                        GlobalSettings.canPause = true; //Enable pausing
                        resetData.Reset(); //Invoke the Level3Data reset
                        TimerInSeconds = TimerInSecondsFixed; //reset timer to fixed time
                        UIText.activeSelf = true; //Turn on UIText (Level3 Glitch Text)
                        GameOverUI.activeSelf = false; //Turn off GameOverUI
                        SceneManager.SetMainCamera(MainCamera); //Use the Game Camera
                        flashLight.gameObject.activeSelf = true; //Turn on the flash light
                        flashLight.SetFrequency(0.5f); //Display the Flash Ticking once again at default speed
                        // Cleared so the fast flash is set again the next time the timer drops
                        // under 40.
                        updatedFlash = false; //update the flash so later again
                        Sandy01Bool = false; //allow Sandy's first line to run again
                        Sandy02Bool = false; //allow Sandy's second line to run again
                        Sandy03Bool = false; //allow Sandy's third line to run again
                        Hollow01Bool = false; //allow Hollow's first line to run again
                        Hollow02Bool = false; //allow Hollow's second line to run again
                        Hollow03Bool = false; //allow Hollow's third line to run again
                        Hollow04Bool = false; //allow Hollow's fourth line to run again


                        bombSFX.PlayOneShot(ConfirmAudio); //play the confirm audio
                    }
                    // Escape is read on key up here and in the confirm branch, so the release of
                    // the press that closes the menu does not open it again.
                    if(Input.GetKeyUp(KeyCode.ESCAPE)) //when you let go of escape
                    {
                        state = true; //use confirmation menu
                        GameOverUI.activeSelf = false; //Turn off current game over screen
                        ConfirmUI.activeSelf = true; //Turn on confirmation screen
                        Cursor.visible = true; //use the mouse cursor?
                        bombSFX.PlayOneShot(CancelAudio); //Play cancel sound
                    }
                }
                else
                {
                    if(Input.GetKeyDown(KeyCode.DOWNARROW)) //used for keyboard input
                    {
                        SetMenuNum(selectedMenu + 1); //Set menu num to next item down
                    }
                    if (Input.GetKeyDown(KeyCode.UPARROW)) //used for keyboard input
                    {
                        SetMenuNum(selectedMenu - 1); //Set menu num to next item up
                    }
                    if (Input.GetKeyDown(KeyCode.ENTER)) //used for keyboard input
                    {
                        if (selectedMenu != -1) Confirm(selectedMenu); //Confirm based on what was selected, only when something is selected
                    }
                    if(Input.GetKeyUp(KeyCode.ESCAPE)) //used for keyboard input
                    {
                        // Escape in the confirm menu always picks 1, which returns to the game
                        // over screen.
                        selectedMenu = 1; //Set the Selected Menu To 1 (full value)
                        Confirm(selectedMenu); //Confirm Selection
                    }
                }
            }

           
        }

        //temporarily used for the game over menu
        public void SetMenuNum(int num)
        {
            // Returns early on the same index, so hovering one button again neither replays the
            // sound nor moves the arrows.
            if (selectedMenu == num) return; //cant hover over the same thing multiple times

            selectedMenu = num; //set selected num to num supplied
            // Wraps the index within the two items, e.g. 2 becomes 0 and -1 becomes 1, so the
            // arrow keys cycle.
            if (selectedMenu > 1) //over one?
            {
                selectedMenu = 0; //wrap around
            } 
            if (selectedMenu < 0) //under zero?
            {
                selectedMenu = 1; //wrap around
                
            }
            
            bombSFX.PlayOneShot(SelectionAudio); //play selection audio

            // The arrows keep their own x and z and take the selected button's y plus offset.
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow1.transform.localPosition.z); //follow selected
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow2.transform.localPosition.z); //follow selected
        }

        //Invoked when the count down (tick) runs out. invoked in Update()
        public void GameOver()
        {
            flashLight.gameObject.activeSelf = false; //Turn off the continous color
            bombSFX.PlayOneShot(boom); //Play Explodey Boom
            GlobalSettings.canPause = false; //dissallow pausing
            HUD.activeSelf = false; //turn off the HUD ui object
            UIText.activeSelf = false; //turn off level 3 UIText
            GameOverUI.activeSelf = true; //turn on game over
            GlobalSettings.IsPlayerMovementDisable = true; //Disable the player's movement
            SceneManager.SetMainCamera(gameOverCamera); //Display the gameOverCamera
        }

        //used for keyboard and mouse input
        public void Confirm(int num)
        {
            if(num == 0)
            {
                bombSFX.PlayOneShot(ConfirmAudio); //play confirm audio
                Cursor.visible = true; //turn cursor on
                GlobalSettings.canPause = true; //Enable Pausing
                GlobalSettings.IsPlayerMovementDisable = false; //Re-enable player movement

                SceneManager.SetActiveScene("startscene.sc"); //switch active scene to "startscene.sc"
            }
            else if(num == 1)
            {
                bombSFX.PlayOneShot(CancelAudio); //play cancel audio
                selectedMenu = -1; //invalid
                //make sure to turn off the arrows
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20, Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20, Arrow2.transform.localPosition.z);
                GameOverUI.activeSelf = true; //turn on game over screen
                ConfirmUI.activeSelf = false; //turn off confimation scree
                Cursor.visible = false; //turn off cursor
                state = false; //use game over menu
            }
        }
    }
}
