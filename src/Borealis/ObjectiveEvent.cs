/*
 * Runs a timed crystal-reward sequence for levels 1 and 2, plus a separate key-gated unlock.
 * LevelOneCompleted or LevelTwoCompleted locks player movement and pausing, shows the phone UI,
 * stores the door and sets the state to Start. Update then advances one shared state machine each
 * frame, resetting timePassed at every transition. The sequence slides the phone in, opens its
 * lid, moves the crystal along a curve, pulses the phone with confetti, holds, restores the HUD
 * and movement, rotates the door, and ends in Idle. InteractWithObject checks the inventory for
 * requiredKeyName before unlocking.
 */
using UnityEngine;
using Borealis;

namespace Borealis
{
    public class ObjectiveEvent : MonoBehaviour
    {
        [Header("Hardcoded Key name")]
        public string requiredKeyName;

        [Header("References to player inventory")]
        public Inventory inventory;

        #region Mood Crystal 
        /// <summary>
        /// Once a run starts, the states are visited in this order: Start, TakeOut, Open, Start
        /// again, MoodCrystalAnimation, PhoneZoomOut, PhoneZoomIn, Completed, DoorAnimation, Idle.
        /// Both levels use this enum and the same currentState field.
        /// </summary>
        private enum LevelOneAnimationState
        {
            Idle,
            Start,
            TakeOut,
            Open,
            MoodCrystalAnimation,
            PhoneZoomIn,
            PhoneZoomOut,
            Completed,
            DoorAnimation
        }


        //Level 1 lerp positions 
        [SerializeField] private Vector3 crystalCurve1_P0 = new Vector3(-1f, 0.0f, 0f);
        /// <summary>
        /// Together with P0 above, these four points are passed in order to Vector3.Bezier as the
        /// crystal's local position during the level 1 crystal move. The level 2 set below starts
        /// on the opposite side, at X 1 instead of -1.
        /// </summary>
        [SerializeField] private Vector3 crystalCurve1_P1 = new Vector3(-0.5f, 0.8f, 0f);
        [SerializeField] private Vector3 crystalCurve1_P2 = new Vector3(-0.6f, -1.2f, 0f);
        [SerializeField] private Vector3 crystalCurve1_P3 = new Vector3(0.0005f, 0.0020f, 0f);

        //Level 2 lerp positions 
        [SerializeField] private Vector3 crystalCurve2_P0 = new Vector3(1f, 0.0f, 0f);
        [SerializeField] private Vector3 crystalCurve2_P1 = new Vector3(0.5f, 0.8f, 0f);
        [SerializeField] private Vector3 crystalCurve2_P2 = new Vector3(0.6f, -0.8f, 0f);
        [SerializeField] private Vector3 crystalCurve2_P3 = new Vector3(-0.01f, 0.011f, 0f);


        /// <summary>
        /// Awake deactivates phone and crystal, and the setup methods toggle hud, hudCrystal and
        /// border, so all of these must be assigned before the object wakes.
        /// </summary>
        [Header("Mood Crystal")]
        [SerializeField] private GameObject phone;
        [SerializeField] private GameObject Phonetop;
        [SerializeField] private GameObject crystal;
        [SerializeField] private GameObject hud;
        [SerializeField] private GameObject hudCrystal;
        [SerializeField] private GameObject particles;
        [SerializeField] private GameObject border;




        //Rotation speed of the door.
        [Header("Rotation speed of door")]
        [SerializeField] private float rotationSpeed = 1f;
        /// <summary>
        /// End rotation of the door. Level 1 turns it from (0, 0, 0) to this value and level 2 from
        /// (-180, 0, -180), each over timeToOpenDoorInSeconds.
        /// </summary>
        [SerializeField] private Vector3 doorTargetRotation = new Vector3(0, -90, 0);
        [Header("Level")]
        public int level = 1;
        private bool eventDone = false;
        private bool gameOver = false;

        //animation
        private Vector3 doorTargetPosition = new Vector3(198.09f, -11.1f, -556.2f);
        /// <summary>
        /// These two flags choose which switch block in Update runs. Only the setup methods assign
        /// them, and only to true.
        /// </summary>
        private bool hasObjbeenCollected = false;
        private bool level2CrystalObtain  = false;
        /// <summary>
        /// Seconds spent in the current state, set back to 0 at every transition. With the defaults
        /// below a full run lasts 0.5 + 1.5 + 0.8 + 0.5 + 3 + 0.5 + 0.9 + 7 + 1 = 15.7 s, and
        /// movement stays locked for the first 14.7 s.
        /// </summary>
        private float timePassed = 0f;
        private float timeToOpenDoorInSeconds = 1;    //time taken for door to fully open
        private float timeToMoveMoodCrystal = 3;
        private float timeIdleStart = 0.5f;
        private float timeIdleEnd = 7f;
        private float timeZoomIn = 0.5f;
        private float timeZoomOut = 0.9f;
        private float timeToAnimatePhoneOut = 1.5f;
        private float timeToAnimatePhoneOpen = 0.8f;
        /// <summary>
        /// True once the phone has slid in, so the second visit to Start leads to the crystal move
        /// instead of sliding the phone in again.
        /// </summary>
        private bool animationStarted = false;
        /// <summary>
        /// One-shot sound guards: a case plays its clip while the flag is false and then sets it.
        /// The flag is cleared at the end of the crystal move and of the zoom-in, so the next state
        /// can play its own clip.
        /// </summary>
        private bool lvl1Played = false;
        private bool lvl2Played = false;
        /// <summary>
        /// These start at zero; Awake sets X and Y to 0.75 and 0.83 before any scaling runs.
        /// </summary>
        private Vector3 downScale = new Vector3(0, 0, 0);
        private Vector3 upScale = new Vector3(0, 0, 0);
        /// <summary>
        /// Starting in Idle means Update animates nothing until a setup method moves the state to
        /// Start.
        /// </summary>
        private LevelOneAnimationState currentState = LevelOneAnimationState.Idle;

        [Header("Audio")]
        public AudioClip goalAchievedClip;
        public AudioClip crystalanim;
        public AudioClip crystal1;
        public AudioClip crystal2;
        public AudioClip confetti;
        /// <summary>
        /// Update and UnlockObject call PlaySFX on this reference without a null check, so it must
        /// be assigned.
        /// </summary>
        public SFXManager sfxManager; // For playing sound
        [Header("Level 1 to 2 Particle")]
        public GameObject level1to2doorParticle;
        [Header("Level 2 to 3 Particle")]
        public GameObject level2to3doorParticle;
        /// <summary>
        /// Set by the setup methods; the DoorAnimation case rotates whatever object was passed to
        /// them.
        /// </summary>
        private GameObject door;



        /// <summary>
        /// Puts the phone at local X 1 and the lid at (-0.57, 0, 0). These are the exact start
        /// values of the TakeOut and Open interpolations, so the first animated frame does not
        /// jump.
        /// </summary>
        public override void Awake()
        {
            timePassed = 0.0f;
            phone.SetActive(false);
            crystal.SetActive(false);
            phone.transform.localPosition = new Vector3(1f, 0f, 0f);
            Phonetop.transform.localPosition = new Vector3(-0.57f, 0f, 0f);
            downScale = new Vector3(0.75f, 0.75f, 0);
            upScale = new Vector3(0.83f, 0.83f, 0);

        }
        #endregion
        /// <summary>
        /// Each case samples its interpolation at timePassed divided by the state's duration before
        /// adding Time.deltaTime. The first frame therefore uses 0, and the frame that reaches the
        /// duration switches state instead of sampling 1. At 60 fps, TakeOut samples 0, about
        /// 0.011, about 0.022 and so on, and moves on after roughly 90 frames.
        /// </summary>
        public override void Update()
        {

            #region Check if player has achieved this objective
            if (hasObjbeenCollected)
            {
                //animations 

                switch (currentState)
                {
                    #region Takeout
                    // Slides the phone from local X 1 to 0 over timeToAnimatePhoneOut (1.5 s). At
                    // the end it shows the crystal and sets animationStarted for the next visit to
                    // Start.
                    case LevelOneAnimationState.TakeOut:
                        phone.transform.localPosition = Vector3.LogErp(new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, 0f), timePassed / timeToAnimatePhoneOut);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToAnimatePhoneOut)
                        {
                            crystal.SetActive(true);
                           
                            currentState = LevelOneAnimationState.Open;
                            timePassed = 0f;
                            animationStarted = true;
                        }
                        break;
                    #endregion


                    #region Open
                    // Lifts the lid from Y 0 to 0.41 over 0.8 s while X stays at -0.57, then
                    // returns to Start.
                    case LevelOneAnimationState.Open:
                        Phonetop.transform.localPosition = Vector3.LogErp(new Vector3(-0.57f, 0f, 0f), new Vector3(-0.57f, 0.41f, 0f), timePassed / timeToAnimatePhoneOpen);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToAnimatePhoneOpen)
                        {
                            currentState = LevelOneAnimationState.Start;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Start
                    // A 0.5 s wait entered twice per run. Coming from a setup method,
                    // animationStarted is false and it leads to TakeOut; after Open it is true and
                    // it leads to the crystal move.
                    case LevelOneAnimationState.Start:
                        timePassed += Time.deltaTime;
                       
                        if (timePassed >= timeIdleStart)
                        {
                            currentState = animationStarted ? LevelOneAnimationState.MoodCrystalAnimation : LevelOneAnimationState.TakeOut;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Mood Crystal
                    // Hides the HUD on every frame of this state and plays crystalanim once
                    // through the lvl1Played guard.
                    case LevelOneAnimationState.MoodCrystalAnimation:
                        hud.SetActive(false);
                        if (!lvl1Played)
                        {
                            sfxManager.PlaySFX(crystalanim);
                            lvl1Played = true;
                        }

                        // Fraction of the 3 s move; 1.5 s in gives 0.5. The fraction stays below
                        // 1, so the end of the state places the crystal at the local origin
                        // explicitly.
                        float crystalT = timePassed / timeToMoveMoodCrystal;
                        crystal.transform.localPosition = Vector3.Bezier(
                            crystalCurve1_P0, crystalCurve1_P1, crystalCurve1_P2, crystalCurve1_P3, crystalT);
                        timePassed += Time.deltaTime;
                        if (timePassed >= timeToMoveMoodCrystal)
                        {
                            crystal.transform.localPosition = new Vector3(0, 0f, 0f);

                            currentState = LevelOneAnimationState.PhoneZoomOut;
                            timePassed = 0f;
                            lvl1Played = false;
                            sfxManager.PlaySFX(crystal1);
                        }
                        break;
                    #endregion

                    #region Mood zoom out
                    // Lasts timeZoomIn (0.5 s) and scales the phone's X and Y from 0.78 to
                    // downScale (0.75), with Z at 0.
                    case LevelOneAnimationState.PhoneZoomOut:
                        phone.transform.localScale = Vector3.LogErp(new Vector3(0.78f, 0.78f, 0), downScale, timePassed / timeZoomIn);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeZoomIn)
                        {
                            currentState = LevelOneAnimationState.PhoneZoomIn;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Mood zoom in
                    // Plays confetti once, turns the particles on every frame, and grows the phone
                    // from 0.75 to 0.83 over timeZoomOut (0.9 s) while wobbling it about Z.
                    case LevelOneAnimationState.PhoneZoomIn:
                        if (!lvl1Played)
                        {
                            sfxManager.PlaySFX(confetti);
                            lvl1Played = true;
                        }
                        particles.SetActive(true);
                        phone.transform.localScale = Vector3.LogErp(downScale, upScale, timePassed / timeZoomOut);
                        Vector3 rotate1 = new Vector3(0, 0, -2);
                        Vector3 rotate2 = new Vector3(0, 0, 2);
                        // The wobble runs in 0.1 s phases: 0 to +2 on Z, then +2 to -2, then -2
                        // back to 0. The last branch runs until 0.9 s, so its p passes 1 after 0.3
                        // s (at 0.5 s, p = 3). What is shown then depends on how LogErp treats
                        // fractions above 1.
                        float phase = 0.1f;

                        if (timePassed < phase)
                        {
                            float p = timePassed / phase;
                            phone.transform.localRotation = Vector3.LogErp(new Vector3(0,0,0), rotate2, p);

                        }
                        else if (timePassed < phase * 2f)
                        {
                            float p = (timePassed - phase) / phase;

                            phone.transform.localRotation = Vector3.LogErp(rotate2, rotate1, p);
                        }
                        else
                        {
                            float p = (timePassed - phase * 2f) / phase;
                            phone.transform.localRotation = Vector3.LogErp(rotate1, new Vector3(0, 0, 0), p);
                        }

                        timePassed += Time.deltaTime;
                        if (timePassed >= timeZoomOut)
                        {
                            lvl1Played = false;
                            currentState = LevelOneAnimationState.Completed;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Done
                    // Holds for timeIdleEnd (7 s). It then hides the crystal, phone and border,
                    // restores the HUD, and re-enables movement and pausing. It also clears
                    // animationStarted so a later run starts with TakeOut again.
                    case LevelOneAnimationState.Completed:
                        timePassed += Time.deltaTime;
                        if (timePassed >= timeIdleEnd)
                        {
                            currentState = LevelOneAnimationState.DoorAnimation;
                            timePassed = 0f;

                            crystal.SetActive(false);
                            phone.SetActive(false);
                            hud.SetActive(true);
                            border.SetActive(false);

                            Borealis.GlobalSettings.IsPlayerMovementDisable = false;
                            Borealis.GlobalSettings.canPause = true;
                            animationStarted = false;
                        }
                        break;
                    #endregion

                    #region Door Animation

                    // The goal sound plays once, because lvl1Played was cleared at the end of the
                    // zoom-in. The door then turns from zero to doorTargetRotation over 1 s, after
                    // which the state rests in Idle with lvl1Played still set.
                    case LevelOneAnimationState.DoorAnimation:
                        if (!lvl1Played)
                        {
                            sfxManager.PlaySFX(goalAchievedClip);
                            lvl1Played = true;
                        }
                        door.transform.localRotation = Vector3.LogErp(new Vector3(0, 0, 0), doorTargetRotation, timePassed / timeToOpenDoorInSeconds);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToOpenDoorInSeconds)
                        {
                            currentState = LevelOneAnimationState.Idle;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Idle
                    // Nothing happens here, but this switch is still entered every frame because
                    // hasObjbeenCollected stays true.
                    case LevelOneAnimationState.Idle:

                        break;
                        #endregion

                }
            }
            #endregion



            //Level 2 animation
            #region Level 2
            if (level2CrystalObtain)
            {
                // Same sequence and timings as level 1, gated by level2CrystalObtain and guarded
                // by lvl2Played. Only the crystal curve, its landing clip and the door's start
                // rotation differ.
                switch (currentState)
                {
                    //take out
                    #region Takeout
                    case LevelOneAnimationState.TakeOut:
                        phone.transform.localPosition = Vector3.LogErp(new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, 0f), timePassed / timeToAnimatePhoneOut);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToAnimatePhoneOut)
                        {
                            crystal.SetActive(true);
                            currentState = LevelOneAnimationState.Open;
                            timePassed = 0f;
                            animationStarted = true;
                        }
                        break;
                    #endregion


                    #region Open
                    case LevelOneAnimationState.Open:
                        Phonetop.transform.localPosition = Vector3.LogErp(new Vector3(-0.57f, 0f, 0f), new Vector3(-0.57f, 0.41f, 0f), timePassed / timeToAnimatePhoneOpen);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToAnimatePhoneOpen)
                        {
                            currentState = LevelOneAnimationState.Start;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Start
                    case LevelOneAnimationState.Start:
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeIdleStart)
                        {
                           currentState = animationStarted ? LevelOneAnimationState.MoodCrystalAnimation : LevelOneAnimationState.TakeOut;
                           timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Mood Crystal
                    // Moves the crystal along the crystalCurve2 points. At the end it plays
                    // crystal2 before placing the crystal at the origin.
                    case LevelOneAnimationState.MoodCrystalAnimation:
                        hud.SetActive(false);
                        if (!lvl2Played)
                        {
                            sfxManager.PlaySFX(crystalanim);
                            lvl2Played = true;
                        }
                        hud.SetActive(false);
                        float crystalT = timePassed / timeToMoveMoodCrystal;
                        crystal.transform.localPosition = Vector3.Bezier(
                            crystalCurve2_P0, crystalCurve2_P1, crystalCurve2_P2, crystalCurve2_P3, crystalT);
                        timePassed += Time.deltaTime;
                        if (timePassed >= timeToMoveMoodCrystal)
                        {
                            lvl2Played = false;
                            sfxManager.PlaySFX(crystal2);
                            crystal.transform.localPosition = new Vector3(0, 0f, 0f);

                            currentState = LevelOneAnimationState.PhoneZoomOut;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Mood zoom out
                    case LevelOneAnimationState.PhoneZoomOut:
                        phone.transform.localScale = Vector3.LogErp(new Vector3(0.78f, 0.78f, 0), downScale, timePassed / timeZoomIn);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeZoomIn)
                        {
                            currentState = LevelOneAnimationState.PhoneZoomIn;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Mood zoom in
                    case LevelOneAnimationState.PhoneZoomIn:
                        if (!lvl2Played)
                        {
                            sfxManager.PlaySFX(confetti);
                            lvl2Played = true;
                        }
                        particles.SetActive(true);
                        phone.transform.localScale = Vector3.LogErp(downScale, upScale, timePassed / timeZoomOut);
                        Vector3 rotate1 = new Vector3(0, 0, -2);
                        Vector3 rotate2 = new Vector3(0, 0, 2);
                        float phase = 0.1f;

                        if (timePassed < phase)
                        {
                            float p = timePassed / phase;
                            phone.transform.localRotation = Vector3.LogErp(new Vector3(0,0,0), rotate2, p);

                        }
                        else if (timePassed < phase * 2f)
                        {
                            float p = (timePassed - phase) / phase;
                            phone.transform.localRotation = Vector3.LogErp(rotate2, rotate1, p);
                        }
                        else
                        {
                            float p = (timePassed - phase * 2f) / phase;
                            phone.transform.localRotation = Vector3.LogErp(rotate1, new Vector3(0, 0, 0), p);
                        }
                        timePassed += Time.deltaTime;
                        if (timePassed >= timeZoomOut)
                        {
                            lvl2Played = false;
                            currentState = LevelOneAnimationState.Completed;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Done
                    case LevelOneAnimationState.Completed:
                        
                        timePassed += Time.deltaTime;
                        if (timePassed >= timeIdleEnd)
                        {
                            currentState = LevelOneAnimationState.DoorAnimation;
                            timePassed = 0f;
                            
                            crystal.SetActive(false);
                            phone.SetActive(false);
                            hud.SetActive(true);
                            border.SetActive(false);

                            Borealis.GlobalSettings.IsPlayerMovementDisable = false;
                            Borealis.GlobalSettings.canPause = true;
                            animationStarted = false;
                        }
                        break;    
                    #endregion

                    #region Door Animation
                    case LevelOneAnimationState.DoorAnimation:
                        if (!lvl2Played)
                        {
                            
                            sfxManager.PlaySFX(goalAchievedClip);
                            lvl2Played = true;
                        }
                        // Unlike level 1, the door starts from (-180, 0, -180) rather than from
                        // zero.
                        door.transform.localRotation = Vector3.LogErp(new Vector3(-180, 0, -180), doorTargetRotation, timePassed / timeToOpenDoorInSeconds);
                        timePassed += Time.deltaTime;

                        if (timePassed >= timeToOpenDoorInSeconds)
                        {
                            currentState = LevelOneAnimationState.Idle;
                            timePassed = 0f;
                        }
                        break;
                    #endregion

                    #region Idle
                    case LevelOneAnimationState.Idle:

                        break;
                        #endregion
                }
            }
            #endregion
        }


        /// <summary>
        /// When the key is missing, this only logs. When the key is present, both branches unlock;
        /// only "key_vault" also sets gameOver first, which UnlockObject reads.
        /// </summary>
        public void InteractWithObject()
        {
            if (inventory.HasKey(requiredKeyName))
            {
                Debug.Log("Correct key found: " + requiredKeyName);

                if (requiredKeyName == "key_vault")
                {
                    gameOver = true;

                    UnlockObject();
                }
                else
                {
                    UnlockObject();
                }
            }
            else
            {
                Debug.Log("Missing key item: " + requiredKeyName);
            }
        }




        /// <summary>
        /// Plays goalAchievedClip, moves this object to (-1000, -1000, -1000) instead of destroying
        /// it, then calls inventory.UseKey.
        /// </summary>
        private void UnlockObject()
        {
            Debug.Log($"{gameObject.name} has been unlocked and will be destroyed.");
            if(gameOver)
            {

            }
            sfxManager.PlaySFX(goalAchievedClip);
            this.transform.position = new Vector3(-1000, -1000, -1000);
            inventory.UseKey();


        }
        #region Setup
        /// <summary>
        /// eventDone is only stored and returned by this pair of methods; nothing else in this
        /// class reads it.
        /// </summary>
        public void hasEventCompleted(bool trig)
        {
            eventDone = trig;
        }

        public bool isEventCompleted()
        {
            return eventDone;
        }

        /// <summary>
        /// Starts the level 1 run. timePassed is not reset here; it is 0 after Awake and after a
        /// finished run, and the first Start wait counts from that value.
        /// </summary>
        public void LevelOneCompleted(GameObject obj)
        {
            Borealis.GlobalSettings.IsPlayerMovementDisable = true;
            Borealis.GlobalSettings.canPause = false;

            hud.SetActive(false);
            phone.SetActive(true);
            hudCrystal.SetActive(true);
            border.SetActive(true);
            door = obj;
          
            hasObjbeenCollected = true;
            currentState = LevelOneAnimationState.Start;
            level1to2doorParticle.SetActive(true);

        }
        /// <summary>
        /// Same setup as LevelOneCompleted, but it raises level2CrystalObtain and shows the level 2
        /// to 3 door particle. door becomes the object rotated at the end of the run.
        /// </summary>
        public void LevelTwoCompleted(GameObject obj)
        {

            Borealis.GlobalSettings.IsPlayerMovementDisable = true;
            Borealis.GlobalSettings.canPause = false;

            hud.SetActive(false);
            phone.SetActive(true);
            hudCrystal.SetActive(true);
            border.SetActive(true);
            door = obj;

            level2CrystalObtain = true;
            currentState = LevelOneAnimationState.Start;
            level2to3doorParticle.SetActive(true);
        }
        #endregion

    }
}
