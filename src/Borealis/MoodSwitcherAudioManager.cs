/*
 * Plays UI and mood sound effects. Each public method hands one serialized clip to PlaySound,
 * which fires the clip as a one-shot on the single assigned AudioSource, so overlapping calls
 * layer rather than cut each other off. Start plays the clip wired to StopFirstPersonAudio.
 */
using System;
using Chobitsu.Managers;
using UnityEngine;
namespace Borealis{public class MoodSwitcherAudioManager:MonoBehaviour {

    [Header("Audio Clips")]
    [SerializeField] private AudioClip buttonClickClip;

    [SerializeField] private AudioClip cancelClip;
    [SerializeField] private AudioClip slideUpClip;
    [SerializeField] private AudioClip slideDownClip;
    [SerializeField] private AudioClip happyClip;
    [SerializeField] private AudioClip sadClip;
    [SerializeField] private AudioClip uiShowClip;
    [SerializeField] private AudioClip uiHideClip;
    [SerializeField] private AudioClip scrollClip;
    [SerializeField] private AudioClip rejectClip;
    [SerializeField] private AudioClip enterClip;

    [Header("Randomized First-Person Audio")]
    [SerializeField] private AudioClip firstPersonClips1;

    [SerializeField] private AudioClip firstPersonClips2;
    [SerializeField] private AudioClip firstPersonClips3;
    [SerializeField] private AudioClip firstPersonClips4;

    [Header("Audio Source")]
    [SerializeField] private AudioSource audioSource;

    [SerializeField] private float minInterval = 3f;
    [SerializeField] private float maxInterval = 10f;

    private bool playRandomClips = false;
    private float clipTimer = 0f;
    private int currentClipIndex = 0;

    private static System.Random random = new System.Random();

    public override void Start() {
        StopFirstPersonAudio();
    }

    // Public functions to play sounds
    public void PlayButtonClickSound() {
        PlaySound(buttonClickClip);
    }

    public void PlayCancelSound() {
        PlaySound(cancelClip);
    }

    public void PlaySlideUpSound() {
        PlaySound(slideUpClip);
    }

    public void PlaySlideDownSound() {
        PlaySound(slideDownClip);
    }

    public void PlayHappySound() {
        PlaySound(happyClip);
    }

    public void PlaySadSound() {
        PlaySound(sadClip);
    }

    public void PlayUIShowSound() {
        PlaySound(uiShowClip);
    }

    public void PlayUIHideSound() {
        PlaySound(uiHideClip);
    }

    public void PlayScrollSound() {
        PlaySound(scrollClip);
    }

    /// <summary>
    /// Select plays enterClip.
    /// </summary>
    public void PlaySelectSound() {
        PlaySound(enterClip);
    }

    public void PlayRejectSound() {
        PlaySound(rejectClip);
    }

    /// <summary>
    /// Start and Stop each play one one-shot clip, firstPersonClips1 and firstPersonClips2
    /// respectively.
    /// </summary>
    public void StartFirstPersonAudio() {
        PlaySound(firstPersonClips1);
    }

    public void StopFirstPersonAudio() {
        PlaySound(firstPersonClips2);
    }

    private void PlaySound(AudioClip clip) {
        // An unassigned source or clip makes the call silently do nothing.
        if (audioSource != null && clip != null) {

            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Turns random.Next(int.MaxValue) into a fraction from 0 up to 1 and scales it into the range.
    /// With min 3, max 10 and a fraction of 0.5, the result is 3 + 0.5 * 7 = 6.5. Both steps are
    /// logged.
    /// </summary>
    private float RandomRange(float min, float max) {

        Debug.Log("Inside random range");
        int randomInt = random.Next(int.MaxValue);
        float random01 = randomInt / (float)int.MaxValue;
        float randomInRange = min + random01 * (max - min);
        Debug.Log("Random Number: " + randomInRange);
        return randomInRange;
    }
}
}
