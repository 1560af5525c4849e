using BorealisScript;
using UnityEngine;
namespace Borealis
{
    /*Object that Determines whether a Block has been placed onto the Panel*/
    public class Lvl3Panel : MonoBehaviour
    {
        [HideInInspector]
        public static int TotalCorrect; //Total Correct Panels (1 - 5)

        public int PanelNum = 0; //Block Number
        public float TargetScale = 0f; //Target scale that the Invoking Block (This object) must be, otherwise It is not considered as "complete" (allows for a player check)
        private bool Hit = false; //whether a correct block is on this panel
        public ShowCorrectText text; //text invocation object

        public override void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.HasComponent<BlockSnap>()) //Ensures we are working with a Snappable Object
            {
                if (PanelNum == other.gameObject.GetComponent<BlockSnap>().BlockNum) //if the block is the correct number required for the below to happen
                {
                    // The block counts only when its local x scale is strictly above TargetScale, and
                    // only once while Hit holds.
                    if (!Hit && other.gameObject.transform.localScale.x > TargetScale) //if the block is larger than the target scale (or more specifically a certain threshold)
                    {
                        Hit = true; //mark as hit
                        TotalCorrect++; //Accumulate Correctness
                        text.ShowText(); //Show Text Update
                    }
                }
            }
        }

        public override void OnTriggerExit(Collider other)
        {
            if (other.gameObject.HasComponent<BlockSnap>()) //Ensures we are working with a Snappable Object
            {
                //if the block is the correct number for this panel, as on entry
                if (PanelNum == other.gameObject.GetComponent<BlockSnap>().BlockNum)
                {
                    if (Hit) //if it was hit
                    {
                        TotalCorrect--; //Decarement Correctness
                        Hit = false; //Unhit
                    }
                }
            }
        }
    }
}
