using UnityEngine;
namespace Borealis
{
    /*Object Used for checking once the necessary conditions for finishing section one have been met (Block must be moved Up)*/
    public class Section1To2Block : MonoBehaviour
    {
        public Vector3 PosUp; //New Location
        public Vector3 PosDown; //Fixed Location
        public GameObject Barrier; //Barrier Asset
        public AudioClip congrats; //Victory Sound
        public AudioClip Moving; //Moving Sound

        private bool isMoving = false; //used for the invoking of Moving

        public override void Awake()
        {
            gameObject.AddComponent<AudioSource>(); //Initialise a Default AudioSource
            Lvl3Panel.TotalCorrect = 0; //Reset the Total amount of correct panels
        }

        public override void Update()
        {

            //if all blocks are correct
            if(Lvl3Panel.TotalCorrect == 5)
            {
                //if not moving
                if (!isMoving)
                {
                    isMoving = true;
                    gameObject.GetComponent<AudioSource>().PlayOneShot(Moving); //Make Sound
                }
                //if our position is on the start lever (bit of a sloppy check as its possible with the wrapping below to get stuck here, but as the code is this bad full well it wouldnt surpise me)
                if (transform.localPosition.y == PosDown.y)
                {
                    gameObject.GetComponent<AudioSource>().PlayOneShot(congrats); //Make Sound
                }
                // Moves at 4 units per second toward PosUp, and the barrier stays off while the
                // count is 5.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, PosUp, Time.deltaTime * 4); //Lerp between Down and Up then because we cant adjust the time more than once an object, if they other object was ever called when the block is up, this wouldnt work. wrapping up instead to avoid the issue
                Barrier.activeSelf = false; //Remove Barrier
            }
            else
            {
                isMoving = false; //so the Moving sound plays again when the block next rises
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, PosDown, Time.deltaTime * 4); //Move towards stating position fixed
                Barrier.activeSelf = true; //Raise Barrier (bad code, dont use this object like this)
            }
        }
    }
}
