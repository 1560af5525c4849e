using BorealisScript;
using UnityEngine;
namespace Borealis
{
    /*OBJECT USED TO PAN CAMERA FOR AFTER THE CREDITS*/
    public class CreditsPanner : MonoBehaviour
    {
        public Vector3 startPos;
        public Vector3 endPos;

        /// <summary>
        /// Set by Enter or by the end of the pan; once set it never clears, and it switches Update
        /// to fading out.
        /// </summary>
        private bool Skip = false;

        public float TotalTime = 3; //Total time to take to lerp from startPos to endPos
        private float CurrentTime = 0; //Current Time
        private float fadeTimer = 0f; //essentially the inverse alpha of the Black Screen - 1 = transparent, 0 = opaque
        public SpriteRenderer BlackScreen; //background behind credits

        public override void Awake()
        {
            Cursor.visible = false; //disable cursor
        }

        public override void Update()
        {
            //not skip?
            if (!Skip)
            {
                //allow skipping with enter
                if (Input.GetKeyDown(KeyCode.ENTER) && !Skip) 
                {
                    Skip = true;
                }

                //fade in
                if (fadeTimer < 1f) //less than "transparent" then
                {
                    //decrease alpha
                    fadeTimer += (Time.deltaTime / 1.5f);
                    BlackScreen.color = new Color(0f, 0f, 0f, 1 - fadeTimer); //set new color variable
                    // An overshoot past 1 would make the alpha negative, so the alpha is clamped
                    // to fully transparent.
                    if (fadeTimer > 1f) //set to transparent fully to remove bugs
                    {
                        BlackScreen.color = new Color(0f, 0f, 0f, 0f); //set to transparent
                    }
                }
                else //ok fade in complete, start going
                {
                    //lerp 
                    gameObject.transform.localPosition = Vector3.Lerp(startPos, endPos, CurrentTime / TotalTime);
                    CurrentTime += Time.deltaTime; 
                    if (CurrentTime > TotalTime) //when done
                    {
                        Skip = true; //set skip to true
                    }
                }
            }
            else //skip function invoked??
            {
                // Fades back to opaque over up to 1.5 seconds. The scene changes only on the frame
                // fadeTimer goes below 0.
                if (fadeTimer > 0f) //screen not yet opaque, increase alpha
                {
                    fadeTimer -= (Time.deltaTime / 1.5f); //set alpha
                    BlackScreen.color = new Color(0f, 0f, 0f, 1 - fadeTimer); //set new color var
                    if (fadeTimer < 0f) //if at opaque, remove bugs
                    {
                        BlackScreen.color = new Color(0f, 0f, 0f, 1);
                        SceneManager.SetActiveScene("startscene.sc"); //set active scene
                    }
                }
            }



        }
    }
}
