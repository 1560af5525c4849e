/*
 * Shows and hides a sprite overlay by fading its alpha, and plays a sound each time. Start assigns
 * the sprite, then hides the overlay at zero alpha. FadeIn and FadeOut each replace the `fade`
 * enumerator, and Update advances it by one step per frame until it ends. A new call therefore
 * picks up from whatever alpha the previous fade had reached. isImageActive reports the overlay's
 * active flag, which stays true through a fade-out until its last step.
 */
using UnityEngine;
using System.Collections;

namespace Borealis
{
    public class Hint : MonoBehaviour
    {
        [Header("Image of the hint")]
        [SerializeField]
        private Sprite hintSprite;

        [SerializeField]
        private SpriteRenderer hintOverlay;

        [SerializeField]
        private float fadeDuration = 1f;

        [Header("Audio Clips")]
        [SerializeField]
        private AudioClip hintShowClip;

        [SerializeField]
        private AudioClip hintHideClip;

        public SFXManager sfxManager;

        /// <summary>
        /// Enumerator of the fade in progress, or null when no fade is running. Update steps it by
        /// hand and drops it once MoveNext returns false.
        /// </summary>
        private IEnumerator fade;

        public override void Start()
        {
            // Every other method dereferences hintOverlay, so Start stops here after logging.
            if (hintOverlay == null)
            {
                Debug.LogError("Hint Overlay Image is not assigned!");
                return;
            }

            // Set hint image
            hintOverlay.sprite = hintSprite;
            // Make image transparent
            hintOverlay.color = new Color(hintOverlay.color.r, hintOverlay.color.g, hintOverlay.color.b, 0f);
            hintOverlay.gameObject.SetActive(false);
        }

        /// <summary>
        /// Steps the running fade once a frame.
        /// </summary>
        public override void Update()
        {
            if (fade != null && !fade.MoveNext()) fade = null;
        }

        public void FadeIn()
        {
            hintOverlay.sprite = hintSprite;
            // The overlay is activated before the fade starts so the fade-in frames render. Fading
            // out leaves it active until FadeImage finishes.
            hintOverlay.gameObject.SetActive(true);
            fade = FadeImage(1f);
            sfxManager?.PlaySFX(hintShowClip);
        }

        public void FadeOut()
        {
            hintOverlay.sprite = hintSprite;
            fade = FadeImage(0f);
            sfxManager?.PlaySFX(hintHideClip);
        }

        /// <summary>
        /// Interpolates from the overlay's alpha at the moment the fade starts. For example, with
        /// fadeDuration 1 and a fade-in started at alpha 0.4, the frame at t = 0.5 gives Lerp(0.4,
        /// 1, 0.5) = 0.7. RGB is captured once at the start. If fadeDuration is zero or less, the
        /// loop is skipped and the target alpha is set at once.
        /// </summary>
        private IEnumerator FadeImage(float targetAlpha)
        {
            Color currentColor = hintOverlay.color;
            float startAlpha = currentColor.a;

            // Gradually change the image transparency using interpolation
            for (float t = 0f; t < fadeDuration; t += Time.deltaTime)
            {
                float normalizedTime = t / fadeDuration;

                // Linearly interpolate between the startAlpha and targetAlpha over time (fade duration)
                float alpha = Mathf.Lerp(startAlpha, targetAlpha, normalizedTime);
                hintOverlay.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);

                yield return null; // Wait for the next frame
            }

            // Set the final alpha value
            hintOverlay.color = new Color(currentColor.r, currentColor.g, currentColor.b, targetAlpha);

            // Deactivate the Image's GameObject if fading out
            if (targetAlpha == 0f)
            {
                hintOverlay.gameObject.SetActive(false);
            }
        }

        public bool isImageActive()
        {
            return hintOverlay.gameObject.activeSelf;
        }

    }
}
