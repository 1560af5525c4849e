/*
 * Runs the settings submenu opened from the main menu. Its four items (how to play, graphics,
 * audio, back) are chosen by keys or mouse, with two arrow markers beside the selection.
 * Confirming one of the first three opens that screen's UI and hides this menu. Back shows the
 * main menu UI and hides the settings background. Every confirm sets the selection back to -1 and
 * moves the arrows to y 20, so the menu opens again with nothing selected.
 */
namespace Borealis
{
    public class MainMenuSettingsManager : MonoBehaviour
    {
        GameObject[] menuItems = new GameObject[4];
        /// <summary>
        /// -1 means nothing is selected. Return does nothing then, because Confirm has no branch
        /// for it.
        /// </summary>
        int selectedMenu = -1;
        public float offset = 0.12f;

        public AudioClip SelectionAudio, ConfirmAudio, CancelAudio;
        public AudioSource audioSource;
        public GameObject Arrow1, Arrow2, HowToPlay, Graphics, Audio, Back, SettingsBG, HowToPlayUI, GraphicsUI, AudioUI, MainMenuUI;

        public override void Awake() 
        {
            menuItems[0] = HowToPlay;
            menuItems[1] = Graphics;
            menuItems[2] = Audio;
            menuItems[3] = Back;

            selectedMenu = -1;
        }

        public override void Update() {
            if (Input.GetKeyDown(KeyCode.UpArrow))
                SetMenuNum(selectedMenu + 1);
            if (Input.GetKeyDown(KeyCode.DownArrow))
                SetMenuNum(selectedMenu - 1);
            // Confirm fires when Return is released rather than when it is pressed.
            if (Input.GetKeyUp(KeyCode.Return))
                Confirm(selectedMenu);
            // Forcing the back item lets Escape leave from any selection, including -1.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                selectedMenu = 3;
                Confirm(selectedMenu);
            }
        }

        public void SetMenuNum(int num)
        {
            if (selectedMenu == num) return;
            selectedMenu = num;
            // Wraps to 0..3. Up from 3 asks for 4 and gets 0, and Down from 0 asks for -1 and gets
            // 3.
            if (selectedMenu > 3)
            {
                selectedMenu = 0;
            }
            if (selectedMenu < 0)
            {
                selectedMenu = 3;
            }

            audioSource.PlayOneShot(SelectionAudio);
            // Arrows keep their x and z and take the item's local y plus offset. For example, y
            // 0.4 with offset 0.12 gives 0.52.
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 
                menuItems[selectedMenu].transform.localPosition.y + offset, 
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset, 
                Arrow2.transform.localPosition.z);

        }

        public void Confirm(int num)
        {
            // selectedMenu, not num, picks the branch. Every branch sets selectedMenu to -1, so
            // the later ifs in the same call cannot also match.
            if (selectedMenu == 0)
            { // howtoplay
                audioSource.PlayOneShot(ConfirmAudio);
                HowToPlayUI.SetActive(true);
                selectedMenu = -1;
                gameObject.SetActive(false);

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
            if (selectedMenu == 1) { // graphics
                audioSource.PlayOneShot(ConfirmAudio);
                GraphicsUI.SetActive(true);
                gameObject.SetActive(false);

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
                selectedMenu = -1;
            }
            if (selectedMenu == 2) { // audio
                audioSource.PlayOneShot(ConfirmAudio);
                AudioUI.SetActive(true);
                gameObject.SetActive(false);
                selectedMenu = -1;

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
            if (selectedMenu == 3)
            { // back
                audioSource.PlayOneShot(CancelAudio);
                selectedMenu = -1;

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);

                // Only back hides SettingsBG. MainMenuManager turns it on when it opens settings,
                // so this restores the plain main menu.
                gameObject.SetActive(false);
                MainMenuUI.SetActive(true);
                SettingsBG.SetActive(false);
            }
        }

    }
}
