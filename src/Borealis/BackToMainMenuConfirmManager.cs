/*
 * Runs a two-row yes/no prompt for leaving to the main menu, driven by the keyboard or by
 * MainMenuConfirmButtons. Yes resumes through pauseManager, shows the cursor and switches to the
 * start scene. No, or Escape on release, closes this panel and reactivates SettingsUI.
 */
namespace Borealis
{
    public class BackToMainMenuConfirmManager : MonoBehaviour
    {
        /// <summary>
        /// Only slots 0 (Yes) and 1 (No) are filled and read; SetMenuNum keeps the index within
        /// them.
        /// </summary>
        private GameObject[] menuItems = new GameObject[4];
        private int selectedMenu = -1;
        public float offset = 0.12f;
        public AudioClip SelectionAudio;
        public AudioClip ConfirmAudio;
        public AudioClip CancelAudio;
        public AudioSource audioSource;
        public GameObject Arrow1;
        public GameObject Arrow2;
        public PauseManager pauseManager;
        public GameObject Yes;
        public GameObject No;
        public GameObject SettingsUI;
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

            // Return needs a selection first; while selectedMenu is -1, nothing is confirmed.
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
        /// Wraps within the two rows: 2 becomes 0 and -1 becomes 1. From the unselected -1, Down
        /// picks Yes and Up (-2) picks No. Choosing the same row again returns without sound.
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

            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow2.transform.localPosition.z);
        }

        public void Confirm(int num)
        {
            //back to main menu
            if (num == 0)
            {
                audioSource.PlayOneShot(ConfirmAudio);
                // The pause is resumed and the cursor shown before the active scene is changed.
                pauseManager.Resume();
                Cursor.visible = true;
                SceneManager.SetActiveScene("startscene.sc");
            }
            //back to previous screen
            else if (num == 1)
            {
                audioSource.PlayOneShot(CancelAudio);

                // Resetting to -1 means the next arrow key starts the selection afresh through
                // SetMenuNum's wrap.
                selectedMenu = -1;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20, Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20, Arrow2.transform.localPosition.z);
                gameObject.activeSelf = false;
                SettingsUI.activeSelf = true;
            }

        }
    }
}
