/*
 * When a collider whose object is named "Player" enters this trigger, it turns off the light and
 * both rat objects and turns on the cutscene object. Any other collider is ignored.
 */
namespace Borealis
{
    public class EndingCutsceneSensor : MonoBehaviour
    {
        public GameObject Rat1;
        public GameObject Rat2;
        public GameObject Player;
        public GameObject Light;
        public GameObject cutscene;

        public override void OnTriggerEnter(Collider collider)
        {
            //to trigger the end cutscene and changes cameraUI
            if (collider.gameObject.name == "Player")
            {
                Light.activeSelf = false;
                Rat1.activeSelf = false;
                Rat2.activeSelf = false;
                cutscene.activeSelf = true;
            }
        }
    }
}
