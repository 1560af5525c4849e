/*
 * Runs the pause menu, whose five items (resume, how to play, graphics, audio, quit) are chosen by
 * keys or mouse with two arrow markers. It works with PauseManager. The frame in which Pause sets
 * JustPaused is skipped here, and choosing resume, or pressing Escape, hides this menu and calls
 * PauseManager.Resume. The other items open their own screens and hide this menu. Each confirm
 * sets the selection back to -1 and moves the arrows to y 20.
 */
namespace Borealis
{

    public class PauseMenuSettingsManager : MonoBehaviour {
        GameObject[] menuItems = new GameObject[5];
        int selectedMenu = -1;
        public float offset = 0.12f;

        public AudioClip SelectionAudio, ConfirmAudio, CancelAudio;
        public AudioSource audioSource;

        public GameObject Arrow1, Arrow2, Resume, HowToPlay, Graphics, Audio, Quit, SettingsBG, HowToPlayUI, GraphicsUI, AudioUI, BackToMainMenuConfirmUI;
        public PauseManager pauseManager;

        public override void Awake() {
            menuItems[0] = Resume;
            menuItems[1] = HowToPlay;
            menuItems[2] = Graphics;
            menuItems[3] = Audio;
            menuItems[4] = Quit;
            selectedMenu = -1;
        }

        public override void Update() {
            //This is for resetting the pause menu to select resume home
            if (pauseManager.JustPaused) {
                pauseManager.JustPaused = false;
                return;
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
                SetMenuNum(selectedMenu + 1);
            if (Input.GetKeyDown(KeyCode.DownArrow))
                SetMenuNum(selectedMenu - 1);
            if (Input.GetKeyDown(KeyCode.Return))
                Confirm(selectedMenu);
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape chooses resume, not quit, so it closes the pause menu from any selection.
                selectedMenu = 0;
                Confirm(selectedMenu);
            }
        }

        public void SetMenuNum(int num)
        {
            if (selectedMenu == num) return;
            selectedMenu = num;
            // Wraps to 0..4. Up from 4 asks for 5 and gets 0, and Down from 0 asks for -1 and gets
            // 4.
            if (selectedMenu > 4)
            {
                selectedMenu = 0;
            }
            if (selectedMenu < 0)
            {
                selectedMenu = 4;
            }

            audioSource.PlayOneShot(SelectionAudio);
            // Arrows keep their x and z and take the item's local y plus offset. For example, y
            // 0.3 with offset 0.12 gives 0.42.
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow2.transform.localPosition.z);

        }

        public void Confirm(int num) {
            // selectedMenu, not num, picks the branch. Each branch resets it to -1, so only one
            // branch runs per call.
            if (selectedMenu == 0) {
                audioSource.PlayOneShot(ConfirmAudio);
                gameObject.SetActive(false);
                SettingsBG.SetActive(false);
                selectedMenu = -1;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
                // Called last. Resume sets Time.timeScale back to 1 and sets JustResumed, so a
                // Pause call in the same frame is swallowed.
                pauseManager.Resume();
            }
            if (selectedMenu == 1) { //howtoplay
                audioSource.PlayOneShot(ConfirmAudio);
                HowToPlayUI.SetActive(true);
                selectedMenu = -1;
                gameObject.SetActive(false);

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
            if (selectedMenu == 2) //graphics
            {
                audioSource.PlayOneShot(ConfirmAudio);
                GraphicsUI.SetActive(true);
                gameObject.SetActive(false);
                selectedMenu = -1;

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
            if (selectedMenu == 3) { //audio
                audioSource.PlayOneShot(ConfirmAudio);
                AudioUI.SetActive(true);
                gameObject.SetActive(false);
                selectedMenu = -1;

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
            // The quit item opens the return-to-main-menu confirmation with the confirm sound, not
            // the cancel sound.
            if (selectedMenu == 4) { //back
                audioSource.PlayOneShot(ConfirmAudio);
                BackToMainMenuConfirmUI.SetActive(true);
                gameObject.SetActive(false);
                selectedMenu = -1;

                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);
            }
        }

    }
}
