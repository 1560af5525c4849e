using UnityEngine;
using UnityEngine.UI;
using BorealisScript;
namespace Borealis
{
    /*Class used to control the Yes or No buttons on Level 3's Game Over Menu - Also temporarily used for Level 01 and Level 02's Blocks*/
    public class BombConfirmButtons : MonoBehaviour
    {
        public int menuNum = 0; //Menu Number
        public BombTimer mgr; //Temporarily Used to reference the mgr (was triggering at the start when mgr was supplied in the prefab - most likely due to the way i built them"



        //used for hovering a mouse over
        public void OnHover()
        {
            // Hovering moves the shared selection and arrows on the BombTimer, so mouse and
            // keyboard share one selected index.
            mgr.SetMenuNum(menuNum); //Set the Menu Num (arrow manager)
        }


        //used for releasing a mouse over (when you click the button)
        public void OnRelease()
        {
            Debug.Log(menuNum); //Temporarily Logging the Menu Num for 01 and 2's red blocks
            Debug.Log(mgr.GetInstanceID()); //Temporarily Logging the ID of the mgr for 01 and 2's red blocks
            // menuNum 0 leaves for the start scene and 1 returns to the game over screen; any
            // other value does nothing in Confirm.
            mgr.Confirm(menuNum); //Confirm Pressing this
        }
    }
}
