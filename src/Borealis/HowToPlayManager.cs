/*
 * Runs the how-to-play screen, whose single selectable entry returns to SettingsUI. Either arrow
 * key, or SetMenuNum, selects that entry and moves both arrows to y offset. Return then confirms
 * it, while Escape confirms whether or not anything is selected. Confirm plays the cancel sound,
 * hides this screen, shows SettingsUI, sets the selection back to -1 and moves the arrows to y 20.
 */
namespace Borealis
{
    public class HowToPlayManager : MonoBehaviour
    {
        public float offset = 0f;
        /// <summary>
        /// Stays -1 until an arrow key or SetMenuNum picks entry 0, and Return does nothing while
        /// it is -1.
        /// </summary>
        int selectedMenu = -1;

        public AudioClip SelectionAudio, ConfirmAudio, CancelAudio;
        public AudioSource audioSource;
        public GameObject SettingsUI, Arrow1, Arrow2;

        /// <summary>
        /// Has the same effect as either arrow key in Update, with no sound.
        /// </summary>
        public void SetMenuNum()
        {
            selectedMenu = 0;
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                offset,
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
               offset,
               Arrow2.transform.localPosition.z);
        }

        public override void Update()
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                selectedMenu = 0;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                    offset,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                   offset,
                   Arrow2.transform.localPosition.z);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                selectedMenu = 0;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                    offset,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                   offset,
                   Arrow2.transform.localPosition.z);
            }


            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (selectedMenu == 0)
                    Confirm();
            }
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Confirm();
            }
        }

        public void Confirm()
        {
            audioSource.PlayOneShot(CancelAudio);

            gameObject.SetActive(false);
            SettingsUI.SetActive(true);
            selectedMenu = -1;
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                Arrow2.transform.localPosition.z);
        }

    }
}
