using BorealisScript;
using UnityEngine;

namespace Borealis
{
    /*Class Used For Flashing Lights (Player Prefab - Eye) and 3rd Level Gameover Menu (Bombtimer)*/
    public class FlashingLight : MonoBehaviour
    {
        public GameObject Light; //Light to toggle
        public float frequency; //how often the light should toggle
        private float fixedFrequency;
        public AudioClip beep; //temporary flashing ding
        public AudioClip interference; //Interference - every 32 seconds
        public AudioSource src; //audio source from this object
        public float interferenceFrequency = 32; //how often it plays the interference noise bytes
        private float interferenceFrequencyFixed; //interference time from editor

        private bool prevState; //the previous state


        //used by Bombtimer to change it based on time
        public void SetFrequency(float freq)
        {
            // Only the period changes; the running timer keeps going, so the blink phase may jump
            // on the next frame.
            fixedFrequency = freq;
        }


        public override void Start()
        {
            // frequency is reused from here on as an elapsed-time counter, and the editor value
            // becomes the blink period.
            fixedFrequency = frequency; //assign fixed frequency to the frequency from editor
            frequency = 0; //set frequency to tick
            interferenceFrequencyFixed = interferenceFrequency; //assign fixed interference time from editor
            interferenceFrequency = 0; //set interference time to tick
        }

        public override void Update()
        {
            frequency += Time.deltaTime; //add time per tick to frequency
            interferenceFrequency += Time.deltaTime; //add time per tick to interference frequency
            //if the interference time exceeds the fixed interference time
            if(interferenceFrequency > interferenceFrequencyFixed)
            {
                src.PlayOneShot(interference); //play interference noise
                interferenceFrequency = 0; //reset time to 0
            }
            // The number of whole periods elapsed, e.g. 1.3 seconds at a 0.5 period gives 2. The
            // light is on for odd counts, so it toggles every period.
            int toggle = (int)(frequency / fixedFrequency); //get the toggle
            if (toggle % 2 == 1) //if its odd, we're going to turn it on, else we can handle
            {
                Light.activeSelf = true;
            }
            else
            {
                Light.activeSelf = false;
            }

            //if the light has just turned on, play beep
            if (!prevState && !(prevState == Light.activeSelf))
            {
                src.PlayOneShot(beep);
            }

            prevState = Light.activeSelf; //set previous state
        }
    }
}
