using UnityEngine;
using UnityEngine.UI;
namespace Borealis
{
    /*Used to Show the text component with the amount shown*/
    public class ShowCorrectText : MonoBehaviour
    {

        public float showTime;
        private float showTimeFixed; //fixed from editor

        //Invoked by Lvl3Panel
        public void ShowText()
        {
            // Restarts the display window, so the text shows for showTimeFixed seconds from now.
            showTime = 0; //set showTime to 0 which shows it for the fixed amount of time
        }


        //Odin Specific
        public override void Awake()
        {
            // The editor value of showTime becomes the display length. Because showTime starts
            // equal to it, nothing shows until ShowText is called.
            showTimeFixed = showTime; //temporarily fixes the showTime to the initial value given in the editor
        }

        //Shows Text[{N}/5 Blocks] when showTime < showTimeFixed
        public override void Update()
        {
            if (showTime < showTimeFixed) //show
            {
                showTime += Time.deltaTime; //add delta time
                // Reads the static count shared by every panel, so it shows the level-wide total
                // and not this panel alone.
                gameObject.GetComponent<Text>().text = Lvl3Panel.TotalCorrect.ToString() + "/5 Blocks";
            }
            else //dont show
            {
                gameObject.GetComponent<Text>().text = ""; //prevent def text
            }
        }
    }
}
