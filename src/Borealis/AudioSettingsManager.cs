/*
 * Runs the audio settings menu over four rows: master, music, SFX and back. Arrow keys or
 * AudioButtons hover move the selection, and left/right or slider drags change the chosen volume.
 * Confirming the back row closes this panel and reactivates SettingsUI. Volumes are integers from
 * 0 to 100 kept in GlobalSettings; each change updates the matching label and passes the value
 * divided by 100 to AudioManager. Awake must fill menuItems before SetMenuNum indexes it.
 */
namespace Borealis
{
    public class AudioSettingsManager : MonoBehaviour
    {
        /// <summary>
        /// Row objects indexed by menu number 0 to 3; SetMenuNum reads their local y to place the
        /// arrows.
        /// </summary>
        private GameObject[] menuItems = new GameObject[4];
        /// <summary>
        /// Current row, or -1 when none is selected; Awake and Confirm reset it to -1.
        /// </summary>
        private int selectedMenu = -1;
        public float offset = 0.12f;
        public AudioClip SelectionAudio;
        public AudioClip ConfirmAudio;
        public AudioClip CancelAudio;
        public AudioSource audioSource;
        public Text MasterNum;
        public Text MusicNum;
        public Text SFXNum;
        public GameObject Arrow1;
        public GameObject Arrow2;
        public GameObject Master;
        public GameObject Music;
        public GameObject SFX;
        public GameObject Back;
        public GameObject SettingsUI;

        /// <summary>
        /// These properties read and write GlobalSettings directly, so every assignment below,
        /// including the value held before a clamp, is stored there at once.
        /// </summary>
        private int masterVolume //0-100
        {
            get { return GlobalSettings.masterVolume; }
            set { GlobalSettings.masterVolume = value; }
        }

        private int musicVolume
        {
            get { return GlobalSettings.musicVolume; }
            set { GlobalSettings.musicVolume = value; }
        }

        private int sfxVolume
        {
            get { return GlobalSettings.sfxVolume; }
            set { GlobalSettings.sfxVolume = value; }
        }



        public override void Awake()
        {
            menuItems[0] = Master;
            menuItems[1] = Music;
            menuItems[2] = SFX;
            menuItems[3] = Back;

            selectedMenu = -1;
        }

        /// <summary>
        /// Keys are polled every frame. Down and Up step the selection, and Left and Right adjust
        /// whichever volume row is selected. Return acts only on the back row, since Confirm does
        /// nothing for rows 0 to 2.
        /// </summary>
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

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                DecreaseVol(selectedMenu);
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                IncreaseVol(selectedMenu);
            }

            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (selectedMenu == 3)
                    Confirm(selectedMenu);
            }

            // Escape acts on key release and always leaves through the back row, whatever was
            // selected.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                selectedMenu = 3;
                Confirm(selectedMenu);
            }
        }

        /// <summary>
        /// Picks the bar from selectedMenu, not from the argument. It steps the volume by 5 and
        /// clamps at 100, so 95 becomes 100 and 100 stays 100. With nothing selected (-1) or the
        /// back row (3), nothing happens.
        /// </summary>
        public void IncreaseVol(int num)
        {
            if (selectedMenu == 0)
            {
                masterVolume += 5;
                if (masterVolume > 100)
                    masterVolume = 100;
                MasterNum.text = masterVolume.ToString();
                AudioManager.SetMasterVolume(masterVolume / 100f);
                audioSource.PlayOneShot(ConfirmAudio);
            }
            else if (selectedMenu == 1)
            {
                musicVolume += 5;
                if (musicVolume > 100)
                    musicVolume = 100;
                MusicNum.text = musicVolume.ToString();
                AudioManager.SetMusicVolume(musicVolume / 100f);
            }
            else if (selectedMenu == 2)
            {
                sfxVolume += 5;
                if (sfxVolume > 100)
                    sfxVolume = 100;
                SFXNum.text = sfxVolume.ToString();
                AudioManager.SetSFXVolume(sfxVolume / 100f);
                audioSource.PlayOneShot(ConfirmAudio);
            }
        }

        /// <summary>
        /// Mirror of IncreaseVol: steps down by 5 and clamps at 0, so 5 becomes 0 and 0 stays 0.
        /// </summary>
        public void DecreaseVol(int num)
        {
            if (selectedMenu == 0)
            {
                masterVolume -= 5;
                if (masterVolume < 0)
                    masterVolume = 0;
                MasterNum.text = masterVolume.ToString();
                AudioManager.SetMasterVolume(masterVolume / 100f);
                audioSource.PlayOneShot(ConfirmAudio);
            }
            else if (selectedMenu == 1)
            {
                musicVolume -= 5;
                if (musicVolume < 0)
                    musicVolume = 0;
                MusicNum.text = musicVolume.ToString();
                AudioManager.SetMusicVolume(musicVolume / 100f);
            }
            else if (selectedMenu == 2)
            {
                sfxVolume -= 5;
                if (sfxVolume < 0)
                    sfxVolume = 0;
                SFXNum.text = sfxVolume.ToString();
                AudioManager.SetSFXVolume(sfxVolume / 100f);
                audioSource.PlayOneShot(ConfirmAudio);
            }
        }

        //num = type of volume bar
        public void SliderVol(int num, Slider slider)
        {
            // Turns the slider value back into 0 to 100 by scaling and truncating, the inverse of
            // InitVolumeSlider. A value of 0.567 gives 56, and AudioManager then receives 0.56. No
            // sound plays here, since AudioButtons calls this every frame during a drag.
            if (num == 0)
            {
                masterVolume = (int)(slider.value * 100);
                MasterNum.text = masterVolume.ToString();
                AudioManager.SetMasterVolume(masterVolume / 100f);
            }
            else if (num == 1)
            {
                musicVolume = (int)(slider.value * 100);
                MusicNum.text = musicVolume.ToString();
                AudioManager.SetMusicVolume(musicVolume / 100f);
            }
            else if (num == 2)
            {
                sfxVolume = (int)(slider.value * 100);
                SFXNum.text = sfxVolume.ToString();
                AudioManager.SetSFXVolume(sfxVolume / 100f);
            }

        }

        /// <summary>
        /// Wraps out-of-range numbers so keyboard stepping cycles: 4 becomes 0 and -1 becomes 3.
        /// From the unselected -1, Down selects 0, and Up passes -2, which becomes 3. Choosing the
        /// current row again returns early, so hovering the same row does not replay the sound.
        /// </summary>
        public void SetMenuNum(int num)
        {
            if (selectedMenu == num)
                return;

            selectedMenu = num;
            if (selectedMenu > 3)
            {
                selectedMenu = 0;
            }


            if (selectedMenu < 0)
            {
                selectedMenu = 3;
            }

            audioSource.PlayOneShot(SelectionAudio);

            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, menuItems[selectedMenu].transform.localPosition.y + offset, Arrow2.transform.localPosition.z);
        }

        /// <summary>
        /// Only 3 (back) does anything. It clears the selection, moves both arrows to a fixed local
        /// y of 20, deactivates this panel and reactivates SettingsUI.
        /// </summary>
        public void Confirm(int num)
        {
            //Back
            if (num == 3)
            {
                audioSource.PlayOneShot(CancelAudio);

                selectedMenu = -1;
                Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x, 20, Arrow1.transform.localPosition.z);
                Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x, 20, Arrow2.transform.localPosition.z);
                gameObject.activeSelf = false;
                SettingsUI.activeSelf = true;
            }

        }

        public void PlayConfirmAudio()
        {
            audioSource.PlayOneShot(ConfirmAudio);
        }

        //num = 0 //master, 1 = music, 2 = sfx
        public void InitVolumeSlider(int num, Slider volumeSlider)
        {
            // Sets the slider from the stored volume as a fraction (40 becomes 0.4) and refreshes
            // the label. Numbers other than 0 to 2 leave both untouched.
            if (num == 0)
            {
                volumeSlider.Init(masterVolume / 100f);
                MasterNum.text = masterVolume.ToString();
            }
            else if (num == 1)
            {
                volumeSlider.Init(musicVolume / 100f);
                MusicNum.text = musicVolume.ToString();
            }
            else if (num == 2)
            {
                volumeSlider.Init(sfxVolume / 100f);
                SFXNum.text = sfxVolume.ToString();
            }


        }
    }
}
