/*
 * Plays the player's footstep, landing and action clips on this object's AudioSource, and tags
 * footsteps and landings with the current surface name. OnTriggerEnter updates the surface
 * whenever the player enters a collider carrying one of eight surface tags. Footsteps are timed
 * from TargetObject's Animator frame and fire only when AudioUpdate is called.
 * PlayRandomLandingSound only sets a flag; the next Update plays the landing clip, then plays it
 * again after a short random delay.
 */
using System;
using Chobitsu.Audio;
using UnityEngine;
using UnityEngine.AI;


namespace Borealis
{
    public class PlayerFootsteps : MonoBehaviour
    {
        AudioSource audioSource;
        public enum SurfaceType { Grass, Wood, Sand, Stone, Concrete, Glass, Metal, Chemical }


        public AudioClip grassFootstepClips1;
        public AudioClip glassJumpClips;
        public AudioClip JumpVoiceLine;
        public AudioClip RatTakeClip;
        public AudioClip FlyingPuzzleClip;
        public GameObject TargetObject;
        public int FeetFrame01 = 12;
        public int FeetFrame02 = 34;

        private int previousFrameNum = 0;
        private int currentFrameNum = 0;
        private bool leftLegPlayed = false;
        private bool rightLegPlayed = false;
        private SurfaceType currentSurfaceType;


        /// <summary>
        /// Returns the enum member's own name, and returns the empty string only for a value
        /// outside the eight members.
        /// </summary>
        string SurfaceToString(SurfaceType type)
        {
            switch (type)
            { 
                case SurfaceType.Grass:
                    return "Grass";
                case SurfaceType.Wood:
                    return "Wood";
                case SurfaceType.Sand:
                    return "Sand";
                case SurfaceType.Stone:
                    return "Stone";
                case SurfaceType.Concrete:
                    return "Concrete";
                case SurfaceType.Glass:
                    return "Glass";
                case SurfaceType.Metal:
                    return "Metal";
                case SurfaceType.Chemical:
                    return "Chemical";
            }
            return "";
        }
        public override void Awake()
        {
            audioSource = gameObject.GetComponent<AudioSource>();
        }

        public override void OnTriggerEnter(Collider other)
        {
            if (!IsSurfaceTag(other.tag))
                return;

            // IsSurfaceTag has already filtered the tag, so one switch case always matches.
            SurfaceType newSurface = SurfaceType.Grass;

            switch (other.tag)
            { 
                case "Sand":
                    newSurface = SurfaceType.Sand; break;
                case "Stone":
                    newSurface = SurfaceType.Stone; break;
                case "Grass":
                    newSurface = SurfaceType.Grass; break;
                case "Wood":
                    newSurface = SurfaceType.Wood; break;
                case "Concrete":
                    newSurface = SurfaceType.Concrete; break;
                case "Glass":
                    newSurface = SurfaceType.Glass; break;
                case "Metal":
                    newSurface = SurfaceType.Metal; break;
                case "Chemical":
                    newSurface = SurfaceType.Chemical; break;
            }

            if (currentSurfaceType != newSurface)
            {
                currentSurfaceType = newSurface;
            }
        }
        public override void Start()
        {
            currentSurfaceType = SurfaceType.Grass;
        }

        bool isLanding = false;
        float landingTimer = -1.0f;
        public override void Update()
        {
            if (isLanding)
            {
                isLanding = false;
                // The first landing sound plays now, and a second is scheduled 0 to 0.2 s later.
                landingTimer = RandomRange(0f, 0.2f);
                PlayRandomLandingSoundHelper();
            }

            // Ticks only while the timer is at or above -1. After the second sound sets the timer
            // to -1, one more tick takes it below -1 and it stays idle.
            if (landingTimer >= -1.0f)
            {
                landingTimer -= Time.deltaTime;
            }
            // The second sound fires on the first frame the timer is within 0.05 of zero. A draw
            // of 0.03 is ticked to about 0.013 by a 60 fps frame in the same Update, so both
            // sounds play together. A draw of 0.15 fires about 0.1 s later.
            if (landingTimer >= -0.05f && landingTimer <= 0.05f)
            {
                landingTimer = -1.0f;
                PlayRandomLandingSoundHelper();
            }

        }

        public void AudioUpdate()
        {
            HandleFootsteps();
        }

        private void HandleFootsteps()
        {
            // The Animator's currentTime is truncated to a whole frame number before being
            // compared with FeetFrame01 and FeetFrame02.
            currentFrameNum = (int)(TargetObject.GetComponent<Animator>().currentTime);
            if (currentFrameNum == FeetFrame01)
            {
                PlayRandomFootstep();
                leftLegPlayed = true;
                rightLegPlayed = false;
            }
            else if (!leftLegPlayed && currentFrameNum > FeetFrame01 && previousFrameNum < FeetFrame01)
            {
                PlayRandomFootstep();
                leftLegPlayed = true;
                rightLegPlayed = false;
            }

            if (currentFrameNum == FeetFrame02)
            {
                PlayRandomFootstep();
                rightLegPlayed = true;
                leftLegPlayed = false;
            }
            else if (!rightLegPlayed && currentFrameNum > FeetFrame02 && previousFrameNum < FeetFrame02)
            {
                PlayRandomFootstep();
                rightLegPlayed = true;
                leftLegPlayed = false;
            }

            // Stored after both checks so the next call can detect a skipped frame.
            previousFrameNum = currentFrameNum;
        }
        void PlayRandomFootstep()
        {

            // The first array holds the surface name and the second holds the literal "Surface";
            // both go to this PlayOneShot overload with the clip.
            audioSource.PlayOneShot(grassFootstepClips1, currentParams(), currentValues());
        }
        string[] currentParams()
        {
            return new string[] { SurfaceToString( currentSurfaceType )};
        }
        string[] currentValues()
        {
            return new string[] { "Surface" };
        }
        public void PlayJumpSound()
        {
            audioSource.PlayOneShot(JumpVoiceLine);
        }
        public void PlayRatTakeSound()
        {
            audioSource.PlayOneShot(RatTakeClip);
        }
        public void PlayFlyingPuzzle()
        {
            audioSource.PlayOneShot(FlyingPuzzleClip);
        }
        public void PlayRandomLandingSound()
        {
            // Only flags the landing, so Update can play the first sound and schedule the delayed
            // second one.
            isLanding = true;
        }
        void PlayRandomLandingSoundHelper()
        {
            audioSource.PlayOneShot(glassJumpClips, currentParams(), currentValues());
        }

       bool IsSurfaceTag(string tag)
    {
        return tag == "Sand" || tag == "Stone" || tag == "Grass" || tag == "Wood" || tag == "Concrete" || tag == "Glass" || tag == "Metal" || tag == "Chemical";
    }

        private static System.Random random = new System.Random();

        /// <summary>
        /// Scales a fraction of int.MaxValue into the range. With min 0, max 0.2 and a fraction of
        /// 0.25, the result is 0.05.
        /// </summary>
        float RandomRange(float min, float max)
        {
            int randomInt = random.Next(int.MaxValue);
            float random01 = randomInt / (float)int.MaxValue;
            float randomInRange = min + random01 * (max - min);
            return randomInRange;
        }
    }
}
