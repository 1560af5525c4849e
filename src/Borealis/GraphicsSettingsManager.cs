/*
 * Drives the graphics submenu. A selection index over three items moves two arrow markers, and
 * Left/Right switch the window mode while the first item is selected. A slider sets gamma, and
 * Back or Escape returns to SettingsUI. Fullscreen and gamma are stored in GlobalSettings through
 * wrapper properties, so they outlast this object. The selection starts at -1, meaning nothing is
 * selected, and goes back to -1 on leaving, with the arrows moved to y 20.
 */
namespace Borealis
{
    public class GraphicsSettingsManager : MonoBehaviour {
        /// <summary>
        /// Index order: 0 FullScreen, 1 Gamma, 2 Back. Confirm treats 2 as back, and Escape sends
        /// 2.
        /// </summary>
        GameObject[] menuItems = new GameObject[3];
        /// <summary>
        /// -1 means nothing is selected. From here Up asks for 0, and Down asks for -2, which
        /// SetMenuNum wraps to 2.
        /// </summary>
        int selectedMenu = -1;
        public float offset = 0.12f;

        public AudioClip SelectionAudio, ConfirmAudio, CancelAudio;
        public AudioSource audioSource;
        public Text ModeText, GammaText;
        public GameObject Arrow1, Arrow2, FullScreen, Back, Gamma, SettingsUI;

        bool fullScreen
        {
            get { return GlobalSettings.fullScreen; }
            set { GlobalSettings.fullScreen = value; }
        }

        /// <summary>
        /// Reads and writes GlobalSettings.gamma, so SliderGamma and InitGammaSlider share one
        /// stored value.
        /// </summary>
        float gamma
        {
            get { return GlobalSettings.gamma; }
            set { GlobalSettings.gamma = value; }
        }


        public override void Awake()
        {
            menuItems[0] = FullScreen;
            menuItems[1] = Gamma;
            menuItems[2] = Back;
            selectedMenu = -1;
        }

        public override void Update() {
            // Up adds one and Down subtracts one, and SetMenuNum wraps the result. Return acts
            // only on Back, so the other items respond only to the side arrows or the slider.
            if (Input.GetKeyDown(KeyCode.UpArrow))
                SetMenuNum(selectedMenu + 1);
            if (Input.GetKeyDown(KeyCode.DownArrow))
                SetMenuNum(selectedMenu - 1);
            if (Input.GetKeyDown(KeyCode.LeftArrow))
                SetWindowed(selectedMenu);
            if (Input.GetKeyDown(KeyCode.RightArrow))
                SetFullscreen(selectedMenu);
            if (Input.GetKeyDown(KeyCode.Return))
                if (selectedMenu == 2) Confirm(selectedMenu);
            //sliders are handled by mouse events currently...
            if (Input.GetKeyUp(KeyCode.Escape)) {
                selectedMenu = 2;
                Confirm(selectedMenu);
            }
        }

        /// <summary>
        /// num is not read. The method acts only while the full screen item (index 0) is selected,
        /// so Right does nothing on the other items.
        /// </summary>
        public void SetFullscreen(int num)
        {
            if (selectedMenu == 0)
            {
                ModeText.text = "< FullScreen";
                WindowManager.SetFullScreen(true);

                audioSource.PlayOneShot(ConfirmAudio);
            }
        }

        public void SetWindowed(int num)
        {
            if (selectedMenu == 0)
            {
                ModeText.text = "Windowed >";
                WindowManager.SetFullScreen(false);

                audioSource.PlayOneShot(ConfirmAudio);
            }
        }


        public void SetMenuNum(int num)
        {
            // Returning early for the current index keeps repeated calls from replaying the
            // selection sound.
            if (selectedMenu == num) return;
            selectedMenu = num;
            // Any value above 2 becomes 0 and any value below 0 becomes 2. For example, Down from
            // 0 asks for -1 and lands on Back.
            if (selectedMenu > 2)
            {
                selectedMenu = 0;
            }
            if (selectedMenu < 0)
            {
                selectedMenu = 2;
            }

            audioSource.PlayOneShot(SelectionAudio);
            // Both arrows keep their x and z and take the selected item's local y plus offset. For
            // example, an item at y 0.5 with offset 0.12 puts them at 0.62.
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow2.transform.localPosition.z);

        }

        public void Confirm(int num)
        {
            // Only index 2 leaves; other values do nothing.
            if (num == 2)
            {//back
                audioSource.PlayOneShot(CancelAudio);
                selectedMenu = -1;
                // y 20 is where both arrows rest while the selection is -1.
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20f,
                    Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20f,
                    Arrow2.transform.localPosition.z);

                gameObject.SetActive(false);
                SettingsUI.SetActive(true);
            }
        }

        public void SliderGamma(Slider slider)
        {
            //handle overlay for colour change here
            float r = slider.value * 10;
            // The slider value is scaled by 10 and rounded to one decimal. For example, 0.2347
            // becomes 2.347, then 23.47 rounds to 23, giving 2.3. That value is shown, stored and
            // passed to SceneManager.SetGamma.
            float roundedR = Mathf.Round(r * 10f) / 10f;
            GammaText.text = roundedR.ToString();
            gamma = roundedR;
            SceneManager.SetGamma(gamma);
        }

        public void PlayConfirmAudio()
        {
            audioSource.PlayOneShot(ConfirmAudio);
        }

        public void InitGammaSlider(Slider gammaSlider)
        {
            // Reverses SliderGamma's scaling, so a stored gamma of 2.2 puts the slider at 0.22.
            float gammaSet = gamma / 10.0f;
            gammaSlider.Init(gammaSet);
            GammaText.text = gamma.ToString();
        }

        
    }
}
