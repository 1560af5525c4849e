/*
 * Runs the yes/no prompt for quitting, driven by the keyboard or by QuitConfirmButtons. Yes shows
 * the cursor and calls SceneManager.Quit. No, or Escape on release, closes this panel, reactivates
 * MMUIGrp and hides SettingsBG.
 */
namespace Borealis
{
    public class QuitConfirmManager : MonoBehaviour
    {
        /// <summary>
        /// Slot 0 is Yes and slot 1 is No, matching the numbers Confirm takes.
        /// </summary>
        private GameObject[] menuItems = new GameObject[2];
        private int selectedMenu = -1;
        public float offset = 0.12f;
        public AudioClip SelectionAudio;
        public AudioClip ConfirmAudio;
        public AudioClip CancelAudio;
        public AudioSource audioSource;
        public GameObject Arrow1;
        public GameObject Arrow2;
        public GameObject MMUIGrp;
        public GameObject Yes;
        public GameObject No;
        public GameObject SettingsBG;
        public override void Awake()
        {
            menuItems[0] = Yes;
            menuItems[1] = No;

            selectedMenu = -1;
        }

        public override void Update()
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                SetMenuNum(selectedMenu + 1);
            }

            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                SetMenuNum(selectedMenu - 1);
            }

            // Return is ignored until a row is selected.
            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (selectedMenu != -1)
                    Confirm(selectedMenu);
            }

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                selectedMenu = 1;
                Confirm(selectedMenu);
            }
        }

        /// <summary>
        /// Same wrap as the other menus: 2 becomes 0 and -1 becomes 1. From -1, Down selects Yes
        /// and Up selects No. Choosing the current row again returns without replaying the sound.
        /// </summary>
        public void SetMenuNum(int num)
        {
            if (selectedMenu == num)
                return;

            selectedMenu = num;
            if (selectedMenu > 1)
            {
                selectedMenu = 0;
            }


            if (selectedMenu < 0)
            {
                selectedMenu = 1;
            }

            audioSource.PlayOneShot(SelectionAudio);

            // The arrows move only in y, to the selected row's height plus offset.
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow2.transform.localPosition.z);
        }

        public void Confirm(int num)
        {
            //Quit Game
            if (num == 0)
            {
                audioSource.PlayOneShot(ConfirmAudio);

                Cursor.visible = true;
                SceneManager.Quit();
            }
            //back to previous screen
            else if (num == 1)
            {
                audioSource.PlayOneShot(CancelAudio);

                // Clearing the selection and moving the arrows to a fixed local y of 20 means the
                // prompt next opens with no row marked and Return inactive.
                selectedMenu = -1;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20, Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20, Arrow2.transform.localPosition.z);
                gameObject.activeSelf = false;
                MMUIGrp.activeSelf = true;
                SettingsBG.activeSelf = false;
            }

        }

    }
}
