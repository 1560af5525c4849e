using BorealisScript;
using UnityEngine;
using UnityEngine.UI;

namespace Borealis
{
    /*Class used to run a Countdown Timer for when the Player resets Level 03*/
    public class CountdownTimer : MonoBehaviour
    {
        public GameObject HUD; //"In Game UI"
        private AudioSource Asource; //Audio Source for this Game Object Origin

        public AudioClip Tick; //Tick Sound
        public AudioClip Go; //Go Sound



        public override void Awake()
        {
            gameObject.AddComponent<AudioSource>();
            Asource = gameObject.GetComponent<AudioSource>(); //get the audio source
        }

        //Used by ResetLevel3Data
        public void ResetTimer()
        {
            timer = 3f; //Set to 3 seconds (countdown)
            gameObject.activeSelf = true; //Turn object on
            GlobalSettings.IsPlayerMovementDisable = true; //disable the player's movement
            GlobalSettings.canPause = false; //Disable Pausing
            HUD.activeSelf = false; //Turn off UI in game
        }


        private float timer = 3f; //3 seconds Countdown
        /// <summary>
        /// Runs only while pausing is off, so the countdown waits for the cutscene, which clears
        /// the flag, and never runs during play once it has set canPause back on.
        /// </summary>
        public override void Update()
        {
            if (!GlobalSettings.canPause) //check we can update (must wait until SandyCutscene is done)
            {
                if (timer > 0) //if we have not reached 0 yet
                {
                    timer -= Time.deltaTime;
                    // The displayed digit is the ceiling of the remaining time, e.g. 2.7 shows 3
                    // and 0.2 shows 1, so a tick sounds once each time the digit changes.
                    if (gameObject.GetComponent<Text>().text != ((int)timer + 1).ToString()) //if the second has changed, play tick
                    {
                        Asource.PlayOneShot(Tick); //Little Tick
                    }
                    gameObject.GetComponent<Text>().text = ((int)timer + 1).ToString(); //Set text to whole numeber from timer (eg. timer = 2.7f, text = 3)
                }
                else //timer is 0 or less (countdown finished
                {
                    // Reached on the first frame after the timer drops to 0 or below, and the
                    // object turns itself off here, so the Go sound and the HUD restore happen
                    // once per reset.
                    Asource.PlayOneShot(Go); //Play Go Sound
                    HUD.activeSelf = true; //Turn On HUD
                    GlobalSettings.canPause = true; //Enable Pausing
                    gameObject.activeSelf = false; //Disable itself
                    GlobalSettings.IsPlayerMovementDisable = false; //Reenable the player's movement
                }

            }
        }
    }
}
