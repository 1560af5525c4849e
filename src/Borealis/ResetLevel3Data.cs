using System.Collections.Generic;
using BorealisScript;
using UnityEngine;
namespace Borealis
{
    /*Object that Contains all the Initial Transform Data (Transl, Rot, Scale)*/
    public class ResetLevel3Data : MonoBehaviour
    {
        public GameObject Player; //Player
        public GameObject Block1;
        public GameObject Block2;
        public GameObject Block3;
        public GameObject Block4;
        public GameObject Block5;
        public GameObject Block6;
        public GameObject Block7;
        public GameObject Block8;
        public GameObject Block9;
        public GameObject Section1_2; // Block that must be completed to return back to normal

        public GameObject MadeBridge; //Bridge that actually exists to start with
        public GameObject BreakBridge1; //Bridgeparts that are invisible until reset
        public GameObject BreakBridge2; //Bridgeparts that are invisible until reset

        public CountdownTimer countdown; //Countdown timer to display

        private List<GameObject> allObjects = new List<GameObject>(); //allObjects reference
        private List<Tfm> transformDetails = new List<Tfm>(); //allTransform details

        //Holds the translation, Rotation and Scale of the game object. Used to reset the blocks on the 3rd level
        private struct Tfm
        {
            public Vector3 Translate;
            public Vector3 Rotate;
            public Vector3 Scale;

            public Tfm(Vector3 translate, Vector3 rotate, Vector3 scale)
            {
                Translate = translate;
                Rotate = rotate;
                Scale = scale;
            }
        }


        //Add the Initial Transform Data into allObjects{name+id}/transformDetails{translate, rotate and scale} on startup
        public override void Awake()
        {
            allObjects.Add(Player); //add player
            allObjects.Add(Block1);
            allObjects.Add(Block2);
            allObjects.Add(Block3);
            allObjects.Add(Block4);
            allObjects.Add(Block5);
            allObjects.Add(Block6);
            allObjects.Add(Block7);
            allObjects.Add(Block8);
            allObjects.Add(Block9);
            allObjects.Add(Section1_2);


            //store the initial locations of objects
            foreach (GameObject go in allObjects)
            {
                // One entry per object, in the same order as allObjects, so index i in
                // transformDetails describes allObjects[i].
                transformDetails.Add(new Tfm(go.transform.localPosition, go.transform.localRotation, go.transform.localScale));
            }

        }

        //Reset all the Level 3 data based on its initial setup in allObjects/transformDetails/
        public void Reset()
        {
            
            //loop through all the objects
            for (int i = 0; i < allObjects.Count; i++)
            {
                //reset their initial states
                allObjects[i].transform.localPosition = new Vector3(transformDetails[i].Translate);
                allObjects[i].transform.localRotation = new Vector3(transformDetails[i].Rotate);
                allObjects[i].transform.localScale = new Vector3(transformDetails[i].Scale);
                if (allObjects[i].HasComponent<ObjectAbilities>()) //if the object has object abilities...
                {
                    //get object abilities
                    ObjectAbilities abilities = allObjects[i].GetComponent<ObjectAbilities>();

                    // Only objects tagged BigBlock are switched back to small; objects with other
                    // tags keep the tag and flags they have now.
                    if (abilities.objectTag == "BigBlock") //if they are big (not going to use current regardless as they are big whenever they want to be(excluding the target zones, however their tag will be swapped so the below listed should be unexpected)
                    {
                        abilities.objectTag = "SmallBlock"; //set tag to small
                        abilities.blockChangeToSmall = true; //enable block change small to big true
                        abilities.isBig = false; //not big
                        allObjects[i].transform.UpdateScale(); //update its scale
                    }
                }
            }

            // The broken bridge parts are hidden and the intact bridge is shown again, whatever
            // state play left them in.
            BreakBridge1.activeSelf = false; //disable bridgeparts
            BreakBridge2.activeSelf = false; //disable bridgeparts
            MadeBridge.activeSelf = true; //Enable the normal bridge
            // Called last, so the countdown starts with every object already back in place.
            countdown.ResetTimer(); //Reset the Countdown
        }
    }
}
