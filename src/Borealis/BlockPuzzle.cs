/*
 * Runs a three-block slot puzzle. PlaceBlock marks a block correct when its name pairs with the
 * matching slot name, and it counts every placement. Update checks those flags each frame. Once
 * all three are correct, it plays feedback, hides the chains, lifts the lid and then moves the
 * crystal through three moves, one stage after another. If three placements are counted while any
 * block is wrong, Update plays the incorrect clip and ResetPuzzle restores blocks, physics,
 * particles and counters. Start must run before ResetPuzzle, because Start builds the Blocks list
 * that the reset indexes.
 */
using System.Collections.Generic;
using Borealis;
using Chobitsu.Audio;
using UnityEngine;

namespace Borealis
{
    public class BlockPuzzle : MonoBehaviour
    {

        [Header("Placement Points")]
        public Transform puzzleSlot1;

        public Transform puzzleSlot2;
        public Transform puzzleSlot3;

        [Header("OtherObjects")]
        public GameObject Lid;

        public GameObject Crystal;
        public GameObject Chains;
        [Header("Puzzle Objects")]
        public GameObject Block01;

        public GameObject Block02;
        public GameObject Block03;

        [Header("RigidBody Of object [LEVEL 1]")]
        public Rigidbody rb_PuzzleBlock1;

        public Rigidbody rb_PuzzleBlock2;
        public Rigidbody rb_PuzzleBlock3;


        [Header("Materials")]
        public Material RedMaterial;

        public Material GreenMaterial;

        [Header("PARTICLES for mood pieces")]
        public GameObject yellowParticle;
        public GameObject blueParticle;
        public GameObject redParticle;

        [Header("Audio")]
        public AudioClip boxOpen;
        private Vector3 position1;
        private Vector3 position2;
        private Vector3 position3;

        private bool isblock1Correct = false;
        private bool isblock2Correct = false;
        private bool isblock3Correct = false;

        private bool isPuzzleCompleted = false;

        /// <summary>
        /// Number of PlaceBlock calls since the last reset, right or wrong. Update resets the
        /// puzzle when this equals exactly 3 and not every block is correct.
        /// </summary>
        private int CountIn = 0;
        Vector3 LidOriginalPosition;
        Vector3 CrystalOriginalPosition;
        private float Timer01 = 0;
        /// <summary>
        /// Countdowns for the four open stages, each starting at 3 and clamped to 0. A stage's
        /// progress is 1 - LerpNN / 3, and each later stage waits for the previous counter to be
        /// exactly 0.
        /// </summary>
        float Lerp01 = 3;
        float Lerp02 = 3;
        float Lerp03 = 3;
        float Lerp04 = 3;
        bool AudioPlayed = false;

        /// <summary>
        /// Stays true until the correct-feedback clip has played once, so the clip does not repeat
        /// on every completed frame.
        /// </summary>
        bool isDonePlayingonce = true;

        bool isLevelCompleted = true;

        List<GameObject> Blocks;
        Dictionary<ulong, Vector3> Positions;
        public AudioClip correctFeedbackClip;
        public AudioClip incorrectFeedbackClip;
        public AudioClip LevelComplete;
        public SFXManager sfxManager; // Reference to the SFXManager script

        /// <summary>
        /// Start records where the lid and crystal begin, because the open animation lerps from
        /// those points.
        /// </summary>
        public override void Start()
        {

            LidOriginalPosition = new Vector3(Lid.transform.position.x, Lid.transform.position.y, Lid.transform.position.z);
            CrystalOriginalPosition = new Vector3(Crystal.transform.position.x, Crystal.transform.position.y, Crystal.transform.position.z);

            // Blocks holds Block01 to Block03 in that order, and ResetPuzzle relies on indexes 0,
            // 1 and 2 matching blocks 1, 2 and 3.
            Blocks = new List<GameObject>();
            Positions = new Dictionary<ulong, Vector3>();
            Blocks.Add(Block01);
            Blocks.Add(Block02);
            Blocks.Add(Block03);

            position1 = new Vector3(Block01.transform.position.x, Block01.transform.position.y, Block01.transform.position.z);
            position2 = new Vector3(Block02.transform.position.x, Block02.transform.position.y, Block02.transform.position.z);
            position3 = new Vector3(Block03.transform.position.x, Block03.transform.position.y, Block03.transform.position.z);

        }

        public override void Update()
        {
            // Every frame with all three flags set advances the open animation, and finished
            // stages are skipped because their counters stay at 0.
            if (isblock1Correct && isblock2Correct && isblock3Correct)
            {
                isPuzzleCompleted = true;
                if (isDonePlayingonce)
                {
                    sfxManager.PlaySFX(correctFeedbackClip);
                    isDonePlayingonce = false;
                }

                Chains.SetActive(false);
                // Lid stage: Lerp01 drops by 2 per second from 3, so the stage lasts 1.5 s. At
                // 0.75 s Lerp01 is 1.5, the fraction is 1 - 1.5 / 3 = 0.5, and the lid sits
                // halfway between its start and y = 15. The boxOpen clip plays only on the first
                // frame of this stage.
                if (Lerp01 > 0)
                {
                    if (!AudioPlayed)
                    {

                        sfxManager.PlaySFX(boxOpen);
                        AudioPlayed = true;
                    }
                    Lerp01 -= Time.deltaTime * 2.0f;
                    // Clamping to exactly 0 matters, because the next stage tests Lerp01 == 0. A
                    // value left below zero would never start the next stage.
                    if (Lerp01 < 0)
                    {
                        Lerp01 = 0;
                    }
                    Vector3 lerpedLidPos = Vector3.Lerp(LidOriginalPosition, new Vector3(LidOriginalPosition.x, 15.0f, LidOriginalPosition.z), 1 - Lerp01 / 3);


                    Lid.transform.position = lerpedLidPos;



                }

                if (Lerp01 == 0)
                {
                    // Crystal rise: Lerp02 drops by 1.5 per second, so this stage and each later
                    // crystal stage lasts 2 s. This stage moves only y, toward 10.
                    if (Lerp02 > 0)
                    {
                        Lerp02 -= Time.deltaTime * 1.5f;
                        if (Lerp02 < 0)
                        {
                            Lerp02 = 0;
                        }
                        Vector3 lerpedCrystalPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(CrystalOriginalPosition.x, 10f, CrystalOriginalPosition.z), 1 - Lerp02 / 3);

                        Crystal.transform.position = lerpedCrystalPos;

                        if (Lerp02 == 0)
                        {
                            // Storing the end point makes it the start of the next stage. Until
                            // then the lerp keeps a fixed start, so the motion does not compound
                            // frame by frame.
                            CrystalOriginalPosition = lerpedCrystalPos;
                        }
                    }
                }
                if (Lerp02 == 0)
                {
                    if (Lerp03 > 0)
                    {
                        Lerp03 -= Time.deltaTime * 1.5f;
                        if (Lerp03 < 0)
                        {
                            Lerp03 = 0;
                        }
                        // Second crystal stage moves only x, toward 192.04, and keeps the y
                        // reached by the rise.
                        Vector3 lerpedCrystalPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(192.04f, CrystalOriginalPosition.y, CrystalOriginalPosition.z), 1 - Lerp03 / 3);

                        Crystal.transform.position = lerpedCrystalPos;

                        if (Lerp03 == 0)
                        {
                            CrystalOriginalPosition = lerpedCrystalPos;
                        }
                    }
                }
                if (Lerp03 == 0)
                {
                    if (Lerp04 > 0)
                    {
                        Lerp04 -= Time.deltaTime * 1.5f;
                        if (Lerp04 < 0)
                        {
                            Lerp04 = 0;
                        }
                        // Final stage moves only y, toward -8.25. When it ends, the LevelComplete
                        // clip plays once, guarded by isLevelCompleted.
                        Vector3 lerpedCrystalPos = Vector3.Lerp(CrystalOriginalPosition, new Vector3(CrystalOriginalPosition.x, -8.25f, CrystalOriginalPosition.z), 1 - Lerp04 / 3);

                        Crystal.transform.position = lerpedCrystalPos;

                        if (Lerp04 == 0)
                        {
                            CrystalOriginalPosition = lerpedCrystalPos;
                            if (isLevelCompleted)
                            {
                                sfxManager.PlaySFX(LevelComplete);
                                isLevelCompleted = false;
                            }

                        }
                    }
                }
            }
            // Three placements with any wrong block count as a failed attempt. For example, blocks
            // 1 and 2 placed correctly and block 3 placed in slot 1 give CountIn 3 with
            // isblock3Correct false, so the puzzle resets on the next Update.
            if (CountIn == 3 && (!isblock1Correct || !isblock2Correct || !isblock3Correct))
            {
                sfxManager.PlaySFX(incorrectFeedbackClip);
                ResetPuzzle();
            }

            // ResetPuzzle sets Timer01 to 2, and it counts down at 1.5 per second, reaching its
            // clamp at 0 after about 1.33 s.
            if (Timer01 > 0)
            {
                Timer01 -= Time.deltaTime * 1.5f;
                if (Timer01 < 0)
                {
                    Timer01 = 0;
                }
            }


        }

        public void PlaceBlock(GameObject block, GameObject Slot)
        {

            // Correctness is decided only by GameObject names. A matching pair sets its flag and
            // hides that block's particle. Nothing here clears a flag, so a correct block stays
            // correct until ResetPuzzle.
            if (block.name == "PuzzleBlock1" && Slot.name == "blockSlot1")
            {
                isblock1Correct = true;
                yellowParticle.SetActive(false);
            }
            if (block.name == "PuzzleBlock2" && Slot.name == "blockSlot2")
            {
                isblock2Correct = true;
                blueParticle.SetActive(false);
            }
            if (block.name == "PuzzleBlock3" && Slot.name == "blockSlot3")
            {
                isblock3Correct = true;
                redParticle.SetActive(false);
            }
            CountIn++;
        }

        public void ResetPuzzle()
        {
            Timer01 = 2.0f;
            // Reset positions are fixed local coordinates, not the positions copied in Start. The
            // three positions differ only in z, and all blocks get the same -90 degree y rotation.
            Vector3 block1Original = new Vector3(199f, -7f, -535f);
            Vector3 block2Original = new Vector3(199f, -7f, -527f);
            Vector3 block3Original = new Vector3(199f, -7f, -520f);
            Vector3 blockrotation = new Vector3(0.0f, -90f, 0.0f);

            Blocks[0].transform.localPosition = block1Original;
            Blocks[0].transform.localRotation = Quaternion.Euler(blockrotation);
            // Colliders are switched back on, and further down the rigidbodies are made kinematic
            // so physics does not move the blocks away from the reset pose.
            Blocks[0].GetComponent<Collider>().enabled = true;
            Blocks[1].transform.localPosition = block2Original;
            Blocks[1].transform.localRotation = Quaternion.Euler(blockrotation);
            Blocks[1].GetComponent<Collider>().enabled = true;
            Blocks[2].transform.localPosition = block3Original;
            Blocks[2].transform.localRotation = Quaternion.Euler(blockrotation);
            Blocks[2].GetComponent<Collider>().enabled = true;

            isblock1Correct = false;
            isblock2Correct = false;
            isblock3Correct = false;
            rb_PuzzleBlock1.isKinematic = true;
            rb_PuzzleBlock2.isKinematic = true;
            rb_PuzzleBlock3.isKinematic = true;

            // Clearing CountIn stops Update from running the reset again on the next frame.
            CountIn = 0;
            yellowParticle.SetActive(true);
            blueParticle.SetActive(true);
            redParticle.SetActive(true);


        }

        /// <summary>
        /// Uses the same three-flag test that starts the open animation in Update.
        /// </summary>
        public bool CheckIfPuzzleCompleted()
        {
            return isblock1Correct && isblock2Correct && isblock3Correct;
        }

    }
}
