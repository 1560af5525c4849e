/*
 * Shows a two-line typed subtitle panel for one numbered TV while the player is within
 * activationDistance. Update first settles visibility. In level 2, TV 1 switches to a new dialogue
 * once the player's Lvl2PickUpObjects reports the crystal collected, whatever the distance.
 * Otherwise, leaving range hides the text, fades the rest and resets the dialogue after
 * resetCooldown, while returning restores it. A shared state machine fades the panel in, types
 * characters, pauses, fades the text and asks UpdateDialogueForTV for the next pair until the last
 * pair is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using Borealis;

namespace Borealis
{
    public class TVSubtitle : MonoBehaviour
    {
        /// <summary>
        /// The two Text lines, the background and the player image are shown and hidden together.
        /// Start reads Text, SpriteRenderer and UIAnimator components from them, so each must carry
        /// its component.
        /// </summary>
        public GameObject textObj1, textObj2;
        public GameObject Player;
        public GameObject background;
        public GameObject playerimage;
        public float activationDistance = 20f;
        public int TVNumber;
        /// <summary>
        /// level and TVNumber select the dialogue in UpdateDialogueForTV. Level 2 with TVNumber 1
        /// also enables the crystal branch in Update.
        /// </summary>
        public int level = 1;
        public float audiolevel = 1f;
        public AudioClip tvStaticNoise;

        private SpriteRenderer spritebg;
        private SpriteRenderer spritepimage;
        private Text text1, text2;
        private bool soundPlayed = false;
        /// <summary>
        /// Index of the next part of a multi-part dialogue; 0 means not started. Every reset sets
        /// it back to 0.
        /// </summary>
        private int tracker = 0;
        private enum DialogueState
        {
            Idle,
            FadeIn,
            Typing,
            Pause,
            TextFadeOut,
            UI_FadeOut,
            Display,
        }

        /// <summary>
        /// stateTimer times every dialogue state and also the out-of-range fade. The early return
        /// on the out-of-range path keeps the two uses from running in the same frame.
        /// </summary>
        private DialogueState currentState = DialogueState.Idle;
        private float stateTimer = 0f;

        /// <summary>
        /// Durations are in seconds. A character is added only on a frame where at least 0.03 s
        /// have gathered, and any surplus is dropped. At 60 fps that is every second frame, so a
        /// 40-character line takes about 1.33 s.
        /// </summary>
        private float fadeInDuration = 0.5f;
        private float fadeOutDuration = 1f;
        private float typeDelay = 0.03f;
        private float pauseAfterTyping = 1f;
        private float textFadeDuration = 0.5f;

        private int charIndex1 = 0, charIndex2 = 0;
        private string fullText1 = "", fullText2 = "";
        /// <summary>
        /// dialogueTriggered marks that the current dialogue has started. isLastDialogue holds
        /// UpdateDialogueForTV's result for the pair on screen. isPaused and pausedState remember
        /// an out-of-range interruption.
        /// </summary>
        private bool dialogueTriggered = false;
        private bool isLastDialogue = false;
        private bool isPaused = false;
        DialogueState pausedState;

        /// <summary>
        /// outOfRangeTimer counts continuous seconds out of range and is zeroed on each in-range
        /// frame. After resetCooldown (8 s) the dialogue is reset.
        /// </summary>
        private float outOfRangeTimer = 0f;
        private float resetCooldown = 8f;

        /// <summary>
        /// crystalDialogueActive makes the crystal branch's reset happen only once. tvDisabled, set
        /// by DisableTV, stops the distance-based branch.
        /// </summary>
        private bool crystalDialogueActive = false;
        private bool defaultDialogueShown = false;
        private Lvl2PickUpObjects pickUpRef;
        private bool tvDisabled = false;

         /// <summary>
         /// Caches components, hides the panel and stops the image animation. pickUpRef is read
         /// without a null test for level 2 (TV 1 in Update, TVs 1 and 2 in UpdateDialogueForTV),
         /// so the Player needs that component there.
         /// </summary>
         public override void Start()
        {
            text1 = textObj1.GetComponent<Text>();
            text2 = textObj2.GetComponent<Text>();
            spritebg = background.GetComponent<SpriteRenderer>();
            spritepimage = playerimage.GetComponent<SpriteRenderer>();
            pickUpRef = Player.GetComponent<Lvl2PickUpObjects>();

            textObj1.SetActive(false);
            textObj2.SetActive(false);
            background.SetActive(false);
            playerimage.SetActive(false);
            playerimage.GetComponent<UIAnimator>().isPlaying = false;
        }

      


        /// <summary>
        /// The first block chooses the dialogue or handles range, and the switch below then
        /// advances the current state. The out-of-range path returns before the switch, so the
        /// dialogue stays frozen while the player is away.
        /// </summary>
        public override void Update()
        {

                // Detect crystal collection only once
                if (level == 2 && TVNumber == 1 && pickUpRef.hasCrystalBeenCollected)
            {
            

                // Runs once, when the crystal is first seen collected. It clears tracker and both
                // texts so the dialogue restarts with the crystal lines instead of continuing the
                // earlier one.
                if (!crystalDialogueActive)
                {
                    dialogueTriggered = false;
                    tracker = 0;
                    currentState = DialogueState.Idle;

                    crystalDialogueActive = true;
                    text1.text = "";
                    text2.text = "";

                }

                // Opens the panel at full alpha and goes straight to Typing, skipping FadeIn.
                // dialogueTriggered then stays true, so this repeats only if SetObjectiveCompleted
                // clears it. The branch runs at any distance, and tvDisabled is checked only in
                // the else branch.
                if (!dialogueTriggered)
                {
                    dialogueTriggered = true;
                    textObj1.SetActive(true);
                    textObj2.SetActive(true);
                    background.SetActive(true);
                    playerimage.SetActive(true);

                    SetUIAlpha(1f);
                    text1.text = "";
                    text2.text = "";
                    charIndex1 = charIndex2 = 0;
                    stateTimer = 0f;

                    isLastDialogue = UpdateDialogueForTV();
                    currentState = DialogueState.Typing;
                }
            }


            else
            {
                float dist = Vector3.Distance(Player.transform.position, transform.position);

                // Skips everything, including the state machine, while the TV is disabled;
                // DisableTV has already hidden the panel.
                if (tvDisabled)
                {
                    return; // Skip all TV logic if permanently disabled
                }


                // Outside activation range
                if (dist > activationDistance)
                {
                    soundPlayed = false;


                    // stateTimer is not reset on leaving, so the fade continues from whatever
                    // value the dialogue state left in it. Leaving 0.8 s into a Pause hides the
                    // text at once; otherwise the panel stays at alpha 1 for the first 0.5 s.
                    outOfRangeTimer += Time.deltaTime;
                    stateTimer += Time.deltaTime;

                    // Stay fully visible for text display duration
                    if (stateTimer < textFadeDuration)
                    {
                        SetUIAlpha(1f);
                    }
                    else
                    {
                        if (textObj1.activeSelf || textObj2.activeSelf)
                        {
                            textObj1.SetActive(false);
                            textObj2.SetActive(false);
                        }
                        // Saved on every frame once the text is hidden. On return it decides
                        // whether the text is kept or retyped, and the UI is shown again.
                        pausedState = currentState;  // Save the current dialogue state
                        isPaused = true;


                        // Fade out background and image
                        float backgroundFadeTime = stateTimer - textFadeDuration;
                        // Background alpha falls linearly over fadeOutDuration minus
                        // textFadeDuration. At stateTimer 0.75 it is 1 - 0.25 / 0.5 = 0.5, and at
                        // 1.0 it reaches 0. Unlike SetUIAlpha, this keeps the sprites' own RGB.
                        float backgroundalpha = Mathf.Clamp01(1f - (backgroundFadeTime / (fadeOutDuration - textFadeDuration)));

                        Color bgColor = spritebg.color;
                        bgColor.a = backgroundalpha;
                        spritebg.color = bgColor;

                        Color imgColor = spritepimage.color;
                        imgColor.a = backgroundalpha;
                        spritepimage.color = imgColor;

                    }

                    // After fade-out is done, disable UI
                    if (stateTimer >= fadeOutDuration)
                    {
                        // Repeats every frame while the player stays out of range past the 1 s
                        // mark.
                        textObj1.SetActive(false);
                        textObj2.SetActive(false);
                        background.SetActive(false);
                        playerimage.SetActive(false);
                    }

                    // Reset everything after player is far away for too long
                    if (outOfRangeTimer >= resetCooldown)
                    {
                        // Runs every frame after 8 s, since outOfRangeTimer keeps growing. With
                        // stateTimer zeroed each time, the full-alpha branch above keeps running,
                        // and isPaused stays true.
                        dialogueTriggered = false;
                        tracker = 0;
                        currentState = DialogueState.Idle;

                        text1.text = "";
                        text2.text = "";
                        stateTimer = 0f;

                    }

                    return; // Don't do anything else while far away
                }
                else
                {
                    if (!soundPlayed)
                    {
                        soundPlayed = true;
                    }
                }

                // Any in-range frame restarts the 8 s count, so short exits never reset the
                // dialogue.
                outOfRangeTimer = 0f;  // Reset cooldown timer when player is back in range

                // isPaused is set only after the text was hidden, i.e. at least 0.5 s away. A
                // finished last pair (Display) stays on screen. Any other state retypes the
                // current pair from its first character without fetching a new one, because
                // fullText1, fullText2 and tracker are kept.
                if (isPaused)
                {
                    SetUIAlpha(1f);

                    textObj1.SetActive(true);
                    textObj2.SetActive(true);
                    background.SetActive(true);
                    playerimage.SetActive(true);

                    stateTimer = 0f;

                    if (pausedState == DialogueState.Display)
                    {
                        // Do NOT reset the text
                        currentState = DialogueState.Display;
                    }
                    else
                    {
                        // Restart typing if paused mid-typing or fading
                        text1.text = "";
                        text2.text = "";
                        charIndex1 = 0;
                        charIndex2 = 0;
                        currentState = DialogueState.Typing;
                    }

                    isPaused = false;
                }
                // === Begin Dialogue Immediately ===
                if (!dialogueTriggered)
                {
                    // After a cooldown reset this runs right after the restore above, overriding
                    // the restored state with a FadeIn of the first pair. The pair is fetched
                    // before the text fields are cleared.
                    dialogueTriggered = true;
                    textObj1.SetActive(true);
                    textObj2.SetActive(true);
                    background.SetActive(true);
                    playerimage.SetActive(true);

                    SetUIAlpha(0f); // Start fully transparent
                    isLastDialogue = UpdateDialogueForTV();
                    text1.text = "";
                    text2.text = "";
                    charIndex1 = 0;
                    charIndex2 = 0;
                    stateTimer = 0f;

                    currentState = DialogueState.FadeIn;
                }
            }

            // === Core Dialogue State Machine ===
            switch (currentState)
            {
                // Alpha equals stateTimer / 0.5, so 0.25 s in gives 0.5. When the fade ends,
                // Typing starts with the timer at 0.
                case DialogueState.FadeIn:
                    {
                        stateTimer += Time.deltaTime;
                        float fadeInAlpha = Mathf.Clamp01(stateTimer / fadeInDuration);
                        SetUIAlpha(fadeInAlpha);
                        if (stateTimer >= fadeInDuration)
                        {
                            stateTimer = 0f;
                            currentState = DialogueState.Typing;
                        }
                        playerimage.GetComponent<UIAnimator>().isPlaying = true;
                        break;
                    }

                case DialogueState.Typing:
                    {
                        stateTimer += Time.deltaTime;
                        if (stateTimer >= typeDelay)
                        {
                            stateTimer = 0f;

                            if (charIndex1 < fullText1.Length)
                            {
                                charIndex1++;
                                text1.text = fullText1.Substring(0, charIndex1);
                            }
                            else if (charIndex2 < fullText2.Length)
                            {
                                charIndex2++;
                                text2.text = fullText2.Substring(0, charIndex2);
                            }

                            if (charIndex1 >= fullText1.Length && charIndex2 >= fullText2.Length)
                            {
                                // A last pair goes to Display and stays there. Any other pair
                                // moves on to Pause, then TextFadeOut, then the next fetch.
                                if (isLastDialogue)
                                {
                                    currentState = DialogueState.Display;
                                    stateTimer = 0f;
                                }
                                else
                                {
                                    currentState = DialogueState.Pause;
                                    stateTimer = 0f;
                                }
                            }
                        }
                        playerimage.GetComponent<UIAnimator>().isPlaying = true;
                        break;
                    }

                // Waits pauseAfterTyping (1 s). The image animation is stopped only when the
                // UIAnimator reports endLoop, so a loop in progress can finish.
                case DialogueState.Pause:
                    {
                        stateTimer += Time.deltaTime;
                        if (stateTimer >= pauseAfterTyping)
                        {
                            stateTimer = 0f;
                            currentState = DialogueState.TextFadeOut;
                        }

                        if (playerimage.GetComponent<UIAnimator>().endLoop)
                        {
                            playerimage.GetComponent<UIAnimator>().isPlaying = false;
                        }
                        
                        break;
                    }

                case DialogueState.TextFadeOut:
                    {
                        stateTimer += Time.deltaTime;
                        // Text alpha falls from 1 to 0 over 0.5 s (0.2 s in gives 0.6), while the
                        // background and image stay visible.
                        float fadeOutText = Mathf.Clamp01(1f - (stateTimer / textFadeDuration));
                        SetTextAlpha(fadeOutText);

                        if (stateTimer >= textFadeDuration)
                        {
                            // The next pair is fetched, text alpha is restored to 1 and both lines
                            // are cleared before typing resumes, so the new pair types onto
                            // visible, empty lines.
                            isLastDialogue = UpdateDialogueForTV();
                            SetTextAlpha(1f);
                            text1.text = "";
                            text2.text = "";
                            charIndex1 = 0;
                            charIndex2 = 0;
                            stateTimer = 0f;
                            currentState = DialogueState.Typing;
                        }

                        if (playerimage.GetComponent<UIAnimator>().endLoop)
                        {
                            playerimage.GetComponent<UIAnimator>().isPlaying = false;
                        }
                        break;
                    }

                // Display has no timer. It can end through an out-of-range reset,
                // SetObjectiveCompleted or the one-time crystal branch.
                case DialogueState.Display:
                    // Hold final dialogue until manually handled
                    if (playerimage.GetComponent<UIAnimator>().endLoop)
                    {
                        playerimage.GetComponent<UIAnimator>().isPlaying = false;
                    }
                    break;

                case DialogueState.UI_FadeOut:
                    break;
                case DialogueState.Idle:
                    break;
            }
        }




        /// <summary>
        /// Sets fullText1 and fullText2 for the current level and TVNumber and returns true when
        /// this pair is the dialogue's last. Multi-part entries turn tracker 0 into 1, show the
        /// pair for tracker and advance it; the last part leaves tracker unchanged, so later calls
        /// return the same final pair. A level outside 1 to 3 changes neither text and returns
        /// false, so the same pair is typed, paused and faded again in a loop.
        /// </summary>
        bool UpdateDialogueForTV()
        {
            bool isLast = false;

            switch (level)
            {
               
                //First Level, registered to level 1
                case 1:

              
                    switch (TVNumber)
                    {
                        
                        case 1:
                            fullText1 = "Use WASD to Move and Spacebar to Jump.";
                            fullText2 = "Press Tab to enter Mood Controller mode.";
                            isLast = true;
                            break;
                        case 2:
                            if (tracker == 0)
                                tracker = 1;

                            switch (tracker)
                            {
                                case 1:
                                    fullText1 = "These big blocks are in the way.";
                                    fullText2 = "Try using the controller to shrink them!";
                                    tracker = 2;
                                    break;
                                case 2:
                                    fullText1 = "Use Q and E to toggle between options,";
                                    fullText2 = "and press LMB to activate the ability!";
                                    isLast = true;
                                    break;
                            }
                            break;

                       
                        case 3:
                            fullText1 = "Watch out! These purple chemicals are";
                            fullText2 = "dangerous! Use the Trampoline to jump higher!";
                            isLast = true;
                            break;
                        case 4:
                            fullText1 = "Stay alert! There's a lab rat behind this.";
                            fullText2 = "You need to get past it. But avoid being seen!";
                            isLast = true;
                            break;
                        // For this three-part entry, the first call returns part 1 with tracker 2
                        // and false, and the second returns part 2 with tracker 3 and false. The
                        // third returns part 3 with true, and every later call returns part 3
                        // again.
                        case 5:
                            if (tracker == 0)
                                tracker = 1;

                            switch (tracker)
                            {
                                case 1:
                                    fullText1 = "Well done! Looks like we have to climb up ";
                                    fullText2 = "ahead. Try moving the blocks to help you!";
                                    tracker = 2;
                                    break;
                                case 2:
                                    fullText1 = "You can press E to grab objects, and";
                                    fullText2 = "toggle between 1, 2, 3 for the inventory slots."; // Press E - Grab obj, 1, 2, 3 - toggle inventory slots
                                    tracker = 3;
                                    break;
                                case 3:
                                    fullText1 = "Do you see the Angry Emotion puzzle piece?";
                                    fullText2 = "It's up there with the red blocks. Take it!";
                                    isLast = true;
                                    break;
                            }
                            break;
                        case 6:
                            if (tracker == 0)
                                tracker = 1;

                            switch (tracker)
                            {
                                case 1:
                                    fullText1 = "Sandy, try using the Make Break Ability on glass ";
                                    fullText2 = "objects, which lets you repair or break them.";
                                    tracker = 2;
                                    break;
                                case 2:
                                    fullText1 = "You need to find 3 emotion pieces to unlock the";
                                    fullText2 = "treasure chest and retrieve the Mood Crystal!";
                                    isLast = true;
                                    break;
                            }
                            break;


                        default:
                            fullText1 = "";
                            fullText2 = "";
                            isLast = true;
                            break;
                    }

                    break;
                
                //Second level, registered to level 2
                case 2:
                    switch (TVNumber)
                    {
                        case 1:
                            // The pickup state is read on every call, so this TV shows one pair
                            // before the crystal is collected and a two-part dialogue afterwards.
                            // This entry does not turn tracker 0 into 1; its first part is chosen
                            // at 0.
                            if (pickUpRef.hasCrystalBeenCollected)
                            {
                                if (tracker == 0)
                                {
                                    fullText1 = "You did it, Sandy!";
                                    fullText2 = "The Mood Crystal's power is back!";
                                    tracker = 1;
                                }
                                else if (tracker == 1)
                                {
                                    fullText1 = "Dr. Hollow is waiting behind that door.";
                                    fullText2 = "It's time to end this!";
                                    isLast = true;
                                }
                            }
                            else
                            {
                                fullText1 = "Sandy! The power's out! You need to activate";
                                fullText2 = "4 electricity plates to restore the Mood Crystal!";
                                isLast = true;
                            }
                            break;


                        
                        case 2:
                            if (pickUpRef.hasCrystalBeenCollected)
                            {
                                // After the crystal is collected these texts are whitespace only,
                                // so the panel types two blank lines and holds them in Display.
                                fullText1 = "  ";
                                fullText2 = "  ";
                                isLast = true;
                            }
                            else
                            {
                                fullText1 = "Make Break ability isn't just for breaking glass.";
                                fullText2 = "It can repair glass bridges too! Give it a try!";
                                isLast = true;
                            }
                            break;
                        case 3:
                            fullText1 = "This gate won't open without the right-colored ";
                            fullText2 = "blocks on the buttons. Find and match them!";
                            isLast = true;
                            break;
                        case 4:
                            if (tracker == 0)
                                tracker = 1;

                            switch (tracker)
                            {
                                case 1:
                                    fullText1 = "Jump carefully, Sandy! One wrong move, and ";
                                    fullText2 = "you'll land in the chemical puddle!";
                                    tracker = 2;
                                    break;
                                case 2:
                                    fullText1 = "Use the trampoline to bounce over the";
                                    fullText2 = "chemical puddles and reach the next platform!";
                                    isLast = true;
                                    break;
                            }
                            break;
                        default:
                            fullText1 = "";
                            fullText2 = "";
                            isLast = true;
                            break;
                    }

                    break;
                case 3:
                    // Only one part exists here, so on the first call tracker becomes 1 and this
                    // pair is already the last.
                    switch (TVNumber)
                    {
                        case 1:
                            if (tracker == 0)
                                tracker = 1;

                            switch (tracker)
                            {
                                case 1:
                                    fullText1 = "Sandy, you've done this before. Trust yourself!";
                                    fullText2 = "Everything has a pattern... Look closely!";
                                    isLast = true;
                                    break;
                            }
                            break;
                        default:
                            fullText1 = "";
                            fullText2 = "";
                            isLast = true;
                            break;
                    }
                    break;
            }

            return isLast;
        }

        /// <summary>
        /// Changes only the alpha of both Text colors and keeps their RGB.
        /// </summary>
        void SetTextAlpha(float alpha)
        {
            Color c1 = text1.color;
            Color c2 = text2.color;
            c1.a = alpha;
            c2.a = alpha;
            text1.color = c1;
            text2.color = c2;
        }

        /// <summary>
        /// Sets the background and the image to white with the given alpha, replacing any tint they
        /// had, then applies the same alpha to both text lines.
        /// </summary>
        void SetUIAlpha(float alpha)
        {
            Color bgColor = new Color(1f, 1f, 1f, alpha);
            spritebg.color = bgColor;

            Color imgColor = new Color(1f, 1f, 1f, alpha);
            spritepimage.color = imgColor;

            SetTextAlpha(alpha);
        }

        /// <summary>
        /// Clearing dialogueTriggered makes a later Update start the dialogue over from its first
        /// part. In range it starts with a fade-in, in the crystal branch it starts typing
        /// directly, and out of range it waits until the player returns.
        /// </summary>
        public void SetObjectiveCompleted()
        {
            dialogueTriggered = false;
            tracker = 0;
            currentState = DialogueState.Idle;
        }
        /// <summary>
        /// Hides the panel and stops the range-driven branch of Update; nothing in this class
        /// clears tvDisabled again.
        /// </summary>
        public void DisableTV()
        {
            tvDisabled = true;
            textObj1.SetActive(false);
            textObj2.SetActive(false);
            background.SetActive(false);
            playerimage.SetActive(false);
        }
    }
}
