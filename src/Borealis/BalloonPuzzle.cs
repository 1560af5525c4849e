using System;
using System.Collections.Generic;

namespace Borealis
{
    /// <summary>
    /// Puzzle for the crystal: the lid opens and the crystal drops only once a big blue and a small
    /// yellow balloon sit in the two slots.
    /// </summary>
    public class BalloonPuzzle : MonoBehaviour
    {
        //Stores location of placement slots
        [Header("Placement Points")]
        public Transform balloonSlot1;
        public Transform balloonSlot2;

        //Stores location of destination points
        [Header("Destination Points")]
        public Transform destinationSlot1;
        public Transform destinationSlot2;

        //Other game objects
        [Header("OtherObjects")]
        public GameObject Lid;
        public GameObject Crystal;
        public GameObject Slab;
        public GameObject Chains;
        public GameObject Balloon01;
        public GameObject Balloon02;
        public GameObject Balloon03;
        public GameObject Balloon04;
        public GameObject Balloon05;

        //Materials
        public Material BlueMaterial;
        public Material YellowMaterial;
        public Material PurpleMaterial;
        public Material RedMaterial;
        public Material GreenMaterial;
        public Material WhiteMaterial;

        //Criteria bools, used for when player has inserted correct balloons
        private bool blueCriteria = false;
        private bool yellowCriteria = false;

        //variable to store to position of each balloon at the start of the level
        private Vector3 position1;
        private Vector3 position2;
        private Vector3 position3;
        private Vector3 position4;
        private Vector3 position5;

        //variables used to store the original position of certain items and objects at the start of the level
        private Vector3 LidOriginalPosition;
        private Vector3 CrystalOriginalPosition;

        //List to store balloons
        private List<GameObject> Balloons;

        //Dictionary to store positions of each balloon at the start of the level
        private Dictionary<ulong, Vector3> Positions;

        //Stores balloons that have been placed on auto insert platforms
        private GameObject InsertedBalloon1; 
        private GameObject InsertedBalloon2;

        //Aduio Stuff
        public AudioClip correctFeedbackClip;
        public AudioClip incorrectFeedbackClip;
        public AudioClip LevelComplete;
        public SFXManager sfxManager;

        private int CountIn = 0;
        private float Timer01 = 0.0f;
        private float Lerp01 = 3.0f;
        private float Lerp02 = 3.0f;
        private float Lerp03 = 3.0f;
        private float Lerp04 = 3.0f;
        private float Lerp05 = 3.0f;

        private bool isDonePlayingonce = true;
        private bool isLevelCompleted = true;

        public override void Start()
        {
            //Grab the original positions of items/objects
            LidOriginalPosition = new Vector3(Lid.transform.position.x, Lid.transform.position.y, Lid.transform.position.z);
            CrystalOriginalPosition = new Vector3(Crystal.transform.position.x, Crystal.transform.position.y, Crystal.transform.position.z);

            //Getting balloons ready
            Balloon01.GetComponent<MeshRenderer>().material = BlueMaterial;
            Balloon02.GetComponent<MeshRenderer>().material = YellowMaterial;

            //Initialize variables
            List<Material> Materials = new List<Material>();
            Balloons = new List<GameObject>();
            Positions = new Dictionary<ulong, Vector3>();

            Balloons.Add(Balloon01);
            Balloons.Add(Balloon02);
            Balloons.Add(Balloon03);
            Balloons.Add(Balloon04);
            Balloons.Add(Balloon05);

            List<Vector3> PositionList = new List<Vector3>();

            //Grab the default positions of the balloons and store them in a list
            position1 = new Vector3(Balloon01.transform.position.x, Balloon01.transform.position.y, Balloon01.transform.position.z);
            position2 = new Vector3(Balloon02.transform.position.x, Balloon02.transform.position.y, Balloon02.transform.position.z);
            position3 = new Vector3(Balloon03.transform.position.x, Balloon03.transform.position.y, Balloon03.transform.position.z);
            position4 = new Vector3(Balloon04.transform.position.x, Balloon04.transform.position.y, Balloon04.transform.position.z);
            position5 = new Vector3(Balloon05.transform.position.x, Balloon05.transform.position.y, Balloon05.transform.position.z);

            PositionList.Add(position1);
            PositionList.Add(position2);
            PositionList.Add(position3);
            PositionList.Add(position4);
            PositionList.Add(position5);

            //Collect the materials the balloons can take
            Materials.Add(BlueMaterial);
            Materials.Add(YellowMaterial);
            Materials.Add(PurpleMaterial);
            Materials.Add(RedMaterial);
            Materials.Add(GreenMaterial);


            Random rnd = new Random();

            //Shuffling material order of balloons
            for (int i = 2; i < 5; i++)
            {
                // rnd.Next(0, 5) picks any of the five materials, so repeats are allowed; for
                // example, all three could be blue.
                Balloons[i].GetComponent<MeshRenderer>().material = Materials[rnd.Next(0, 5)];
            }

            //Shuffling sizes of balloons
            for(int i=0; i<5; i++)
            {
                // rnd.Next(0, 2) has an exclusive upper bound, so it returns 0 (small) or 1 (big)
                // with even odds.
                int Randomnumber = rnd.Next(0, 2);

                if(Randomnumber == 0)
                {
                    Balloons[i].name = "SmallBalloon";
                    Balloons[i].transform.scale = new Vector3(3, 3, 3);

                    // The size is written to the name and to objectTag. PlaceBalloon checks the
                    // name and the device UI checks the tag, so both must change together.
                    Balloons[i].GetComponent<ObjectAbilities>().objectTag = "SmallBalloon";
                }
                else
                {
                    Balloons[i].name = "BigBalloon";
                    Balloons[i].transform.scale = new Vector3(5, 5, 5);

                    Balloons[i].GetComponent<ObjectAbilities>().objectTag = "BigBalloon";
                }
            }

            //randomizing positions of each balloon and storing them in a dictionary
            for (int i=0; i<5; i++)
            {
                // Draws a start position without replacement. Each slot is removed after use, so
                // the five balloons take five distinct positions.
                int pos = rnd.Next(0, PositionList.Count);
                Balloons[i].transform.position = PositionList[pos];

                // Keyed by InstanceID. ResetPuzzle reads this set of positions back and shuffles
                // it again.
                Positions[Balloons[i].InstanceID] = PositionList[pos];

                PositionList.RemoveAt(pos);
            }
        }

        public override void Update()
        {
            //initiate sequences when player hits all the required criterias
            if (yellowCriteria && blueCriteria)
            {
                // The flag keeps the correct-answer sound to a single play, even though this block
                // runs on every frame once both criteria hold.
                if (isDonePlayingonce)
                {
                    sfxManager.PlaySFX(correctFeedbackClip);
                    isDonePlayingonce = false;
                }

                //Deactivate chains
                Chains.activeSelf = false;

                //change material of slab to green
                Slab.GetComponent<MeshRenderer>().material = GreenMaterial;

                //open the lid
                if (Lerp01 > 0)
                {
                    //decrease Lerp value by delta time
                    Lerp01 -= Time.deltaTime;

                    //set equal to 0 if it goes below 0
                    if(Lerp01 < 0)
                    {
                        Lerp01 = 0;
                    }

                    //Create vector 3 position based on lerping the orginals vector3 position to the desired position
                    Vector3 pos = Vector3.Lerp(LidOriginalPosition, new Vector3(LidOriginalPosition.x, 8, LidOriginalPosition.z), 1-(Lerp01 / 3));
                    Lid.transform.position = pos;
                }

                // Each stage waits for the previous timer to be clamped to exactly 0. The clamp to
                // 0 is what makes this equality check work.
                if (Lerp01 == 0)
                {
                    //drop the crystal
                    if (Lerp02 > 0)
                    {
                        Lerp02 -= Time.deltaTime;

                        if (Lerp02 < 0)
                        {
                            Lerp02 = 0;
                        }

                        Vector3 pos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(CrystalOriginalPosition.x, 4.71f, CrystalOriginalPosition.z), 1-(Lerp02/3));
                        Crystal.transform.position = pos;

                        if(Lerp02 == 0)
                        {
                            // This stores the end point as the new origin, so the next stage lerps
                            // from where the crystal stopped instead of from its first position.
                            CrystalOriginalPosition = pos;
                        }
                    }
                }

                //Move Crystal to the side
                if (Lerp02 == 0)
                {
                    if (Lerp03 > 0)
                    {
                        Lerp03 -= Time.deltaTime;

                        if (Lerp03 < 0)
                        {
                            Lerp03 = 0;
                        }

                        Vector3 pos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(178.340f, CrystalOriginalPosition.y, CrystalOriginalPosition.z), 1 - (Lerp03 / 3));
                        Crystal.transform.position = pos;

                        if (Lerp03 == 0)
                        {
                            CrystalOriginalPosition = pos;
                        }
                    }
                }

                //Deposit the crystal in the hole
                if (Lerp03 == 0)
                {
                    //drop the crystal
                    if (Lerp04 > 0)
                    {
                        Lerp04 -= Time.deltaTime;

                        if (Lerp04 < 0)
                        {
                            Lerp04 = 0;
                        }

                        Vector3 pos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(CrystalOriginalPosition.x, -7.25f, CrystalOriginalPosition.z), 1 - (Lerp04 / 3));
                        Crystal.transform.position = pos;

                        if (Lerp04 == 0)
                        {
                            CrystalOriginalPosition = pos;

                            if (isLevelCompleted)
                            {
                                sfxManager.PlaySFX(LevelComplete);
                                isLevelCompleted = false;
                            }

                        }
                    }
                }

                //move the sorted balloons from the slots to their destinations
                if(Lerp05 > 0)
                {
                    Lerp05 -= Time.deltaTime;

                    if (Lerp05 < 0)
                    {
                        Lerp05 = 0;
                    }

                    // If the first slot holds the big balloon, the two balloons swap destinations
                    // on their way out. This uses the name and not the tag.
                    if (InsertedBalloon1.name == "BigBalloon")
                    {
                        // This needs InsertedBalloon1 and InsertedBalloon2 to be set, which
                        // happens only through PlaceBalloon.
                        Vector3 pos1 = Vector3.Lerp(balloonSlot1.transform.position, destinationSlot2.transform.position, 1 - (Lerp05 / 3));
                        Vector3 pos2 = Vector3.Lerp(balloonSlot2.transform.position, destinationSlot1.transform.position, 1 - (Lerp05 / 3));
                        Debug.Log(pos2);

                        InsertedBalloon1.transform.position = pos1;
                        InsertedBalloon2.transform.position = pos2;
                        InsertedBalloon1.transform.rotation = new Vector3(0, 0, 0);
                        InsertedBalloon2.transform.rotation = new Vector3(0, 0, 0);
                    }
                    else
                    {
                        Vector3 pos1 = Vector3.Lerp(balloonSlot1.transform.position, destinationSlot1.transform.position, 1 - (Lerp05 / 3));
                        Vector3 pos2 = Vector3.Lerp(balloonSlot2.transform.position, destinationSlot2.transform.position, 1 - (Lerp05 / 3));
                        Debug.Log(pos2);

                        InsertedBalloon1.transform.position = pos1;
                        InsertedBalloon2.transform.position = pos2;
                        InsertedBalloon1.transform.rotation = new Vector3(0, 0, 0);
                        InsertedBalloon2.transform.rotation = new Vector3(0, 0, 0);
                    }
                }
            }

            //Reset the puzzle if the player inserts incorrect balloons
            if(CountIn == 2 && !(yellowCriteria && blueCriteria))
            {
                //Audio Feedback
                sfxManager.PlaySFX(incorrectFeedbackClip);

                ResetPuzzle();
            }

            //Countdown timer for materail change on the slab
            if (Timer01 > 0)
            {
                Timer01 -= Time.deltaTime;

                // The white material goes back only on the frame the timer crosses below 0. A
                // timer that lands exactly on 0 leaves the slab red.
                if(Timer01 < 0)
                {
                    Timer01 = 0;

                    //Set material to default
                    Slab.GetComponent<MeshRenderer>().material = WhiteMaterial;
                }
            }
        }

        /// <summary>
        /// The criteria flags are only ever set to true here. A wrong balloon does not clear a
        /// right one; only ResetPuzzle clears them.
        /// </summary>
        public void PlaceBalloon(GameObject balloon, GameObject Slot)
        {
            //check if the criteria is met
            if(balloon.GetComponent<MeshRenderer>().material == BlueMaterial && balloon.name == "BigBalloon")
            {
                blueCriteria = true;
            }

            if (balloon.GetComponent<MeshRenderer>().material == YellowMaterial && balloon.name == "SmallBalloon")
            {
                yellowCriteria = true;
            }

            //Update CountIn
            CountIn++;

            //Look at CountIn to check which balloon it is 
            if(CountIn == 1)
            {
                Slab.GetComponent<MeshRenderer>().material = YellowMaterial;

                //Update balloon position
                balloon.transform.position = Slot.transform.position;
            }
            else
            {
                //Update balloon position
                balloon.transform.position = Slot.transform.position;

                InsertedBalloon2 = balloon;
            }

            // The slot decides which inserted field holds the balloon, and it overrides the
            // count-based assignment above.
            if(Slot.InstanceID == balloonSlot1.InstanceID)
            {
                InsertedBalloon1 = balloon;
            }
            else
            {
                InsertedBalloon2 = balloon;
            }
        }

        //Move each balloon back to a random original spot
        public void ResetPuzzle()
        {
            Slab.GetComponent<MeshRenderer>().material = RedMaterial;
            // Two seconds of red feedback before Update changes the slab back to white.
            Timer01 = 2f;

            List<Vector3> savePositions = new List<Vector3>();

            foreach(ulong id in Positions.Keys)
            {
                //Store position in list;
                savePositions.Add(Positions[id]);
            }

            Random rnd = new Random();

            // Each balloon takes one of the five saved positions without replacement, so the five
            // start spots keep being shared among them.
            for (int i = 0; i < 5; i++)
            {
                int pos = rnd.Next(0, savePositions.Count);
                Balloons[i].transform.position = savePositions[pos];
                Balloons[i].transform.rotation = new Vector3(0,0,0);
                Balloons[i].GetComponent<Collider>().enabled = true;

                Positions[Balloons[i].InstanceID] = savePositions[pos];

                savePositions.RemoveAt(pos);
            }

            //reset criteria
            blueCriteria = false;
            yellowCriteria = false;

            //reset CountIn
            CountIn = 0;
        }
    }
}
