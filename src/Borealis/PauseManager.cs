namespace Borealis
{
    public class PauseManager : MonoBehaviour
    {
        /// <summary>
        /// Backed by GlobalSettings so the paused state is shared with other scripts and survives
        /// scene changes.
        /// </summary>
        private bool pauseOn
        {
            get { return GlobalSettings.pauseOn; }
            set { GlobalSettings.pauseOn = value; }
        }

        [HideInInspector] public bool JustPaused = false;
        bool JustResumed = false;
        public GameObject settingsUI, settingsBG;

        // SFX
        public AudioSource audioSource;
        public AudioClip pauseSound;

        /// <summary>
        /// Clears any pause left over from a previous scene, since the static flag and timeScale
        /// are not reset by loading.
        /// </summary>
        public override void Awake()
        {
            pauseOn = false;
            JustPaused = false;
            Time.timeScale = 1.0f;
        }

        public override void Update()
        {
            if (!GlobalSettings.canPause) return;
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape only opens the menu here; closing it with Escape is handled by
                // PauseMenuSettingsManager.
                if (!pauseOn) Pause();
            }
            JustResumed = false;
        }

        public void Pause() // Opens the pause menu
        {
            // The Escape press that resumes through the menu is also seen here in the same frame,
            // so a Pause in the frame of a Resume is swallowed to keep the menu from reopening.
            if (JustResumed)
            {
                JustResumed = false;
                return;
            }
            pauseOn = true;
            // A timeScale of zero freezes Time.deltaTime-driven motion; Resume must restore it to
            // 1.
            Time.timeScale = 0.0f;
            settingsBG.SetActive(true);
            settingsUI.SetActive(true);
            JustPaused = true;

            Cursor.visible = true;
            audioSource.PlayOneShot(pauseSound);
        }

        public void Resume() // Main resume button
        {
            settingsUI.SetActive(false);
            settingsBG.SetActive(false);
            pauseOn = false;
            Time.timeScale = 1.0f;
            // Arms the guard checked at the top of Pause; Update clears it at the end of the frame.
            JustResumed = true;
            Cursor.visible = false;
        }
    }

}
