/*
 * Runs the main menu: a four-item selection (start, settings, credits, quit) by keys or mouse,
 * with arrow markers beside it and an idle camera shake. Before start, Update shakes the camera
 * around its rest pose with Perlin noise and reads keys. Confirming start makes the clone the main
 * camera and records the camera's pose. Later frames move the clone from that pose to a fixed end
 * pose, fade the black screen in, hold it, and then activate the intro cutscene. The three timers
 * count down in that order.
 */
namespace Borealis
{
    public class MainMenuManager : MonoBehaviour
    {
        public float cameraTiltTime = 2.5f;
        /// <summary>
        /// Awake copies the full tilt length here. cameraTiltTime itself counts down, so (track -
        /// remaining) / track runs from 0 to 1.
        /// </summary>
        float cameraTiltTimeTrack = 2.5f;
        public float fadeTime = 1.5f;
        /// <summary>
        /// Awake replaces this starting value with fadeTime, and it is the divisor for the fade
        /// alpha.
        /// </summary>
        float fadeTimeTrack = 0.5f;
        public float holdBlackTime = 2.0f;
        Vector3 cameraEndPos = new Vector3(-12.98f, -7.13f, -7.56f);
        Vector3 cameraEndRot = new Vector3(0f, 43.55f, 0f);

        Vector3 cameraStartPos;
        Vector3 cameraStartRot;
        Vector3 cameraButtonPos;
        Vector3 cameraButtonRot;

        public GameObject camera;
        public GameObject cameraClone;
        public GameObject startGame,
            settings,
            credits,
            quitGame,
            Arrow1,
            Arrow2,
            MMUIGrp,
            SettingsBG,
            QuitConfirm,
            SettingsMenu;

        public SpriteRenderer BlackScreen;

        GameObject[] menuItems = new GameObject[4];
        int selectedMenu = -1;
        /// <summary>
        /// Once true, keys and Confirm are ignored, and Update runs the start sequence instead of
        /// the shake.
        /// </summary>
        bool startActivated = false;

        public float shakeIntensity = 0.05f;
        public float shakeSpeed = 0.5f;
        float accumTime = 0f;
        bool playerInputDetected = false;

        public float offset = 0.28f;

        public AudioClip SelectionAudio, ConfirmAudio, CancelAudio;
        public AudioSource audioSource;

        public GameObject IntroCutSceneManager;

        public int GetMenuNum()
        {
            return selectedMenu;
        }

        public void SetMenuNum(int num)
        {
            if (selectedMenu == num) return;

            selectedMenu = num;
            // Wraps to 0..3. Up from 3 asks for 4 and gets 0. Down from 0 asks for -1 and gets 3,
            // and from -1 it asks for -2, which also becomes 3.
            if (selectedMenu > 3)
            {
                selectedMenu = 0;
            }
            if (selectedMenu < 0)
            {
                selectedMenu = 3;
            }

            audioSource.PlayOneShot(SelectionAudio);
            Arrow1.transform.localPosition = new Vector3(Arrow1.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow1.transform.localPosition.z);
            Arrow2.transform.localPosition = new Vector3(Arrow2.transform.localPosition.x,
                menuItems[selectedMenu].transform.localPosition.y + offset,
                Arrow2.transform.localPosition.z);

        }

        public void Confirm(int num)
        {
            // Blocks every menu action after start is chosen, including releases sent by
            // MainMenuButtons.
            if (startActivated) return;
            // selectedMenu picks the branch and num is not read, so a mouse release acts on the
            // item its hover last selected.
            if (selectedMenu == 0)
            {
                audioSource.PlayOneShot(ConfirmAudio);
                startActivated = true;
                // Switches rendering to the clone first, then records the original camera's
                // current, possibly shaken, pose as where the tilt begins.
                SceneManager.SetMainCamera(cameraClone);
                cameraButtonRot = new Vector3(camera.transform.localRotation);
                cameraButtonPos = new Vector3(camera.transform.localPosition);
            }
            if (selectedMenu == 1)
            {
                //settings
                audioSource.PlayOneShot(ConfirmAudio);
                SettingsMenu.SetActive(true);
                SettingsBG.SetActive(true);
                MMUIGrp.SetActive(false);
            }
            if (selectedMenu == 2)
            {
                //credits
                audioSource.PlayOneShot(ConfirmAudio);
                SceneManager.SetActiveScene("credits");

            }
            if (selectedMenu == 3)
            {
                //quit
                audioSource.PlayOneShot(ConfirmAudio);
                MMUIGrp.SetActive(false);
                SettingsBG.SetActive(true);
                QuitConfirm.SetActive(true);

            }
        }

        public override void Awake()
        {
            Cursor.visible = true;
            selectedMenu = -1;
            menuItems[0] = startGame;
            menuItems[1] = settings;
            menuItems[2] = credits;
            menuItems[3] = quitGame;

            startActivated = false;
            cameraTiltTimeTrack = cameraTiltTime;
            fadeTimeTrack = fadeTime;

            SceneManager.SetMainCamera(camera);
            // The rest pose is taken once here, and the shake is always added to it, so the
            // offsets never build up.
            cameraStartPos = new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y, camera.transform.localPosition.z);
            cameraStartRot = new Vector3(camera.transform.localRotation.x, camera.transform.localRotation.y, camera.transform.localRotation.z);
        }

        public override void Update()
        {
            if (!startActivated)
            {
                accumTime += Time.deltaTime;

                // Noise of roughly 0..1 is mapped to -1..1, and each axis samples a different line
                // through the noise so the axes move independently. For example, 0.75 gives 0.5,
                // which times intensity 0.05 is 0.025 units.
                float shakeX = Mathf.PerlinNoise(accumTime * shakeSpeed, 0f) * 2f - 1f;
                float shakeY = Mathf.PerlinNoise(0f, accumTime * shakeSpeed) * 2f - 1f;
                float shakeZ = Mathf.PerlinNoise(accumTime * shakeSpeed, accumTime * shakeSpeed) * 2f - 1f;

                camera.transform.localPosition = cameraStartPos + new Vector3(shakeX, shakeY, shakeZ) * shakeIntensity;
                camera.transform.localRotation = cameraStartRot + (new Vector3(shakeX * shakeIntensity, shakeY * shakeIntensity, shakeZ * shakeIntensity));
            }

            if (startActivated)
            {
                
                if (cameraTiltTime > 0)
                {
                    // The fraction is 0 on the first frame and near 1 at the end. With 2.5 s total
                    // and 1 s left it is (2.5 - 1) / 2.5 = 0.6.
                    cameraClone.transform.localPosition = Vector3.Lerp(cameraButtonPos, cameraEndPos, (cameraTiltTimeTrack - cameraTiltTime) / cameraTiltTimeTrack);
                    
                    cameraClone.transform.localRotation = Vector3.Lerp(cameraButtonRot, cameraEndRot, (cameraTiltTimeTrack - cameraTiltTime) / cameraTiltTimeTrack);
                    
                    cameraTiltTime -= Time.deltaTime;
                }
                else
                {
                    if (fadeTime > 0)
                    {
                        // Alpha rises from 0 to 1 over the fade. With 1.5 s total and 0.75 s left
                        // it is 1 - 0.5 = 0.5.
                        BlackScreen.color = new Color(0, 0, 0, 1 - (fadeTime / fadeTimeTrack));
                        fadeTime -= Time.deltaTime;
                    }
                    else if (holdBlackTime > 0)
                    {
                        holdBlackTime -= Time.deltaTime;
                    }
                    else
                    {
                        // This branch runs again every frame after the hold ends, clearing the
                        // black screen and keeping the cutscene object active.
                        BlackScreen.color = new Color(0, 0, 0, 0);
                        IntroCutSceneManager.SetActive(true);                        
                    }
                }
            }
            else
            {
                // Keys are read only before start, and Up adds one while Down subtracts one before
                // SetMenuNum wraps.
                if (Input.GetKeyDown(KeyCode.UpArrow))
                    SetMenuNum(selectedMenu + 1);
                if (Input.GetKeyDown(KeyCode.DownArrow))
                    SetMenuNum(selectedMenu - 1);
                if (Input.GetKeyDown(KeyCode.Return))
                    Confirm(selectedMenu);
            }
        }

    }
}
