/*
 * Counts how often a trigger reports this block. The first count plays moreBrittleSound through
 * the assigned SFXManager and moves the block to (-1000, -1000, -1000).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Borealis
{
    public class BrittleCube : MonoBehaviour
    {
        public Material Material_B;
        public MeshRenderer rendererBlock;
        public SFXManager audioSource;


        public AudioClip slightlyBrittleSound;
        public AudioClip moreBrittleSound;
        [HideInInspector] public int currentBrittleCount = 0;
        bool canBreak = true;
        bool isDestroying = false;
        [HideInInspector] public bool isBrittle = false;
        public void IncreaseBrittleCount()
        {
            if (canBreak)
            {
                HandleBrittle();
            }

        }
        /// <summary>
        /// From a count of 0 the increment gives 1, which plays the sound and moves the block. Any
        /// later call raises the count past 1 and changes nothing else, because the branch matches
        /// exactly 1.
        /// </summary>
        void HandleBrittle()
        {
            currentBrittleCount++;

            if (currentBrittleCount == 1)
            {
               
                PlayBrittleSound(moreBrittleSound);  
                isDestroying = true;                 
                transform.position = new Vector3(-1000, -1000, -1000);
            }

            if (!isDestroying)
            {
                canBreak = true;
            }
        }

        /// <summary>
        /// Logs an error and plays nothing when the SFXManager or the clip is unassigned.
        /// </summary>
        public void PlayBrittleSound(AudioClip brittleClip)
        {

            if (audioSource == null)
            {
                Debug.LogError("AudioSource is not assigned!");
                return;
            }
            if (brittleClip == null)
            {
                Debug.LogError("Brittle sound clip is not assigned!");
                return;
            }

            audioSource.PlaySFX(brittleClip);
        }

        


    }

}
