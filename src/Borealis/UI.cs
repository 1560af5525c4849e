/*
 * Drives three on-screen text lines: a prompt line chosen by MessagePrompt, an objective line
 * chosen by ObjectivePrompt, and a progress line that also keeps the puzzle-piece and power-switch
 * counters. Start hides the prompt and progress lines and shows the objective line. If a fade
 * sprite is assigned, Start also hides it and makes it fully transparent black. Each Show method
 * toggles its element first and rewrites text only when showing, so hiding keeps the last text for
 * next time. The counters live only in this component, and other code reads them through the
 * getters.
 */
using System;

namespace Borealis
{
    public class UI : MonoBehaviour
    {
        [Header("Crosshair Settings")]
        public Transform crosshairUI; // Assign the UI crosshair in the Inspector
        public GameObject playerCamera;

        [Header("UI Elements")]
        public Text grabMessageText; // Assign the UI text element in the Inspector
        public Text instructions; // Assign the UI text element in the Inspector
        public Text progress;
        
        [Header("Fade Settings")]
        public SpriteRenderer fadeImage; // Assign this in the Inspector (UI Image for fade effect)

        [Header("Game Over Sprites")]
        public SpriteRenderer gameOverSprite1;
        public SpriteRenderer gameOverSprite2;

        [Header("References")]
        public ThirdPersonCamera thirdPersonCamera;


        private bool showingControls = false;
        /// <summary>
        /// These counters appear as x/3 and x/4 in the progress line. They persist between calls
        /// and change only through the methods below.
        /// </summary>
        private int NumOfPuzzleCollected = 0;
        private int NumOfPowerSwitch = 0;

        
        public override void Start()
        {
            
            grabMessageText.gameObject.SetActive(false);
            instructions.gameObject.SetActive(true);
            progress.gameObject.SetActive(false);
            if (fadeImage != null)
            {
                fadeImage.gameObject.SetActive(false);
                // Alpha zero keeps the sprite invisible even if something reactivates it before
                // setting a colour.
                fadeImage.color = new Color(0, 0, 0, 0);
            }

            
        }

        public override void Update()
        {
            // GetKeyDown fires only on the frame of the press, so holding T flips the flag once.
            if (Input.GetKeyDown(KeyCode.T))
            {
                ToggleGuidance();
            }
        }

        public void ToggleGuidance()
        {
            showingControls = !showingControls;
        }

        void UpdateGuidanceText()
        {
        }

        /// <summary>
        /// Shows or hides the "Press 'E' to grab" message.
        /// </summary>
        /// <param name="show">True to display, False to hide</param>
        public void ShowGrabMessage(bool show, MessagePrompt prompt)
        {
            grabMessageText.gameObject.SetActive(show);
            if (show)
            {
                // Prompts mapped to an empty string leave the element active but blank, which
                // clears any earlier prompt text. An unlisted value leaves the previous text in
                // place.
                switch (prompt) 
                {
                    case MessagePrompt.Grab:
                        grabMessageText.text = "Press 'E' to grab";
                        break;
                    case MessagePrompt.TV:
                        grabMessageText.text = "";
                        break;
                    case MessagePrompt.Drag:
                        grabMessageText.text = "Hold 'LMB' to Drag around";
                        break;
                    case MessagePrompt.Place:
                        grabMessageText.text = "Press 'E' to Place Object";
                        break;
                    case MessagePrompt.Place_NoObj:
                        grabMessageText.text = "";
                        break;
                    case MessagePrompt.WrongObject:
                        grabMessageText.text = "";
                        // WrongObject is the only prompt that also writes the objective line. It
                        // does so without activating that line, so the words show only if the
                        // objective element is already visible.
                        instructions.text = "Wrong Object";
                        break;
                    case MessagePrompt.Balloon:
                        grabMessageText.text = "Press 'E' to Place Balloon";
                        break;
                    case MessagePrompt.ObjYes:
                        grabMessageText.text = "Press 'E' to use item";
                        break;
                    case MessagePrompt.Key:
                        grabMessageText.text = "";
                        break;
                    case MessagePrompt.KeyObtain:
                        grabMessageText.text = "Press 'E' to Obtain Item";
                        break;
                    case MessagePrompt.Break:
                        grabMessageText.text = "Click 'LMB' to break Object";
                        break;
                    case MessagePrompt.Hint:
                        grabMessageText.text = "Press 'E' To view Object";
                        break;
                    case MessagePrompt.Trash:
                        grabMessageText.text = "";
                        break;
                    case MessagePrompt.CannotDrop:
                        grabMessageText.text = "Cannot drop object here";
                        break;
                    default: break;
                }
                   
            }
                
        }

        public void ShowObjective(bool show, ObjectivePrompt prompt)
        {
            instructions.gameObject.SetActive(show);
            if (show)
            {
                // Unlisted prompts, including the message prompts handled in
                // ShowObjectiveProgress, leave the earlier objective text in place.
                switch (prompt)
                {
                    case ObjectivePrompt.LevelOne_Objective_ObtainPuzzle:
                        instructions.text = "Obtain the Puzzle Pieces";
                        break;
                    case ObjectivePrompt.LevelOne_Objective_UnlockPuzzle:
                        instructions.text = "Unlock the Treasure Chest";
                        break;
                    case ObjectivePrompt.LevelOne_Objective_Exit:
                        instructions.text = "Move onto the next area";
                        break;
                    case ObjectivePrompt.Objective_ObtainCrystal:
                        instructions.text = "Yippie!! Pick up the Crystal";
                        break;
                    case ObjectivePrompt.LevelTwo_Objective_Power:
                        instructions.text = "Power the mood board!";
                        break;
                    case ObjectivePrompt.LevelTwo_Objective_Exit:
                        instructions.text = "Confront Dr. Hollow";
                        break;
                    case ObjectivePrompt.LevelThree_Objective_YoullNeverStopMeAuroraTheCrystalIsMineMuwhahahahaha:
                        instructions.text = "Reach the end before time's up!";
                        break;
                    default: break;
                }
            }
               
        }

        /// <summary>
        /// Objective chooses the counter change: 1 adds one, 2 removes one (puzzle pieces only),
        /// and any other value, such as the default 0, only redraws the text.
        /// </summary>
        public void ShowObjectiveProgress(bool show, ObjectivePrompt prompt, int Objective = 0)
        {
            progress.gameObject.SetActive(show);
            if (show)
            {
                switch (prompt)
                { 
                    case ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece:
                        // The count stops at the total of 3 the text shows.
                        if (Objective == 1 && NumOfPuzzleCollected < 3)
                        {
                            NumOfPuzzleCollected++;
                        }
                        // Removal stops at zero. For example, with 0 collected a removal leaves 0
                        // and shows (0/3).
                        if (Objective == 2 && NumOfPuzzleCollected > 0)
                        {
                            NumOfPuzzleCollected--;
                        }
                            // The text is rewritten on every call for this prompt, even when the
                            // count did not change.
                            progress.text = $"({NumOfPuzzleCollected}/3) Puzzle Piece collected";
                        break;

                    case ObjectivePrompt.LevelTwo_Msg_NumberOfButton:
                        // The count stops at the total of 4 the text shows, and nothing here ever
                        // lowers it.
                        if (Objective == 1 && NumOfPowerSwitch < 4)
                        {
                            NumOfPowerSwitch++;
                        }
                        progress.text = $"Activate Electricity Plates ({NumOfPowerSwitch}/4)";
                        break;
                // Any other prompt toggles the progress element but leaves its text unchanged.
                default: break;
                }
            }
        }

        public void ClearMessage()
        {
            // All three elements are hidden, but their text and the counters are kept, so the next
            // Show call can bring them back.
            grabMessageText.gameObject.SetActive(false);
            instructions.gameObject.SetActive(false);
            progress.gameObject.SetActive(false);
        }

        /// <summary>
        /// The returned count reflects every increment, decrement, subtraction and reset made
        /// through this component.
        /// </summary>
        public int GetNumOfPuzzle()
        {
            return NumOfPuzzleCollected;
        }

        /// <summary>
        /// Subtracts num from the count, and nothing stops the result going below zero. For example
        /// 3 - 2 gives 1.
        /// </summary>
        public void SubtractNumOfPuzzle(int num)
        {
            NumOfPuzzleCollected -= num;
        }

        /// <summary>
        /// Resetting does not redraw the progress text, so the old count stays on screen until
        /// ShowObjectiveProgress runs again.
        /// </summary>
        public void ResetNumOfPuzzle()
        {
            NumOfPuzzleCollected = 0;
        }

        /// <summary>
        /// Within this class the power-switch counter only increases, to at most 4, so this returns
        /// a value from 0 to 4.
        /// </summary>
        public int GetNumOfPowerSwitch()
        {
            return NumOfPowerSwitch;
        }
    }

}
