using UnityEngine;
using System.Collections;

namespace Borealis
{
    public class GameOver : Borealis.MonoBehaviour
    {

        public GameObject HUD;
        public GameObject GameOver_Canvas;
        public SpriteRenderer GameOver_Screen;
        public GameObject gameOverText;

        private IEnumerator fade;

        // Start is called before the first frame update
        public override void Start()
        {
            
            gameOverText.SetActive(false);
            GameOver_Screen.gameObject.SetActive(false);
            // The screen starts as fully transparent black, so a fade only has to raise alpha.
            GameOver_Screen.color = new Color(0f, 0f, 0f, 0f);
            GameOver_Canvas.SetActive(false);
        }

        /// <summary>
        /// Steps the running fade once a frame.
        /// </summary>
        public override void Update()
        {
            if (fade != null && !fade.MoveNext()) fade = null;
        }

        public void TriggerGameOver()
        {
            // The HUD is hidden while the canvas, screen and text are all shown at once, and the
            // screen fades in.
            HUD.SetActive(false);
            GameOver_Canvas.SetActive(true);
            GameOver_Screen.gameObject.SetActive(true);
            gameOverText.SetActive(true);
            fade = FadeInGameOverScreen();
        }

        /// <summary>
        /// Alpha rises from 0 to 1 over 1.5 s, e.g. 0.5 at 0.75 s. Clamp01 keeps the last frame at
        /// exactly 1.
        /// </summary>
        private IEnumerator FadeInGameOverScreen()
        {
            Debug.Log("Begin FADE");
            float duration = 1.5f; // Adjust as needed
            float elapsed = 0f;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                float alpha = Mathf.Clamp01(elapsed / duration);
                GameOver_Screen.color = new Color(0f, 0f, 0f, alpha); // Adjust black screen opacity
                yield return null;
            }
            Debug.Log("DONE FADE");
        }
    }
}
