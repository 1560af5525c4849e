namespace Borealis
{
    /// <summary>
    /// Enum representing the main objectives or story progression points 
    /// shown to the player in each level.
    /// These are typically used to guide players through level goals or triggers.
    /// </summary>
    public enum ObjectivePrompt
    {
        /// <summary>
        /// The player has yet to obtain the Crystal,
        /// or the collectible item required to complete or unlocked
        /// the level end condition.
        /// </summary>
        Objective_ObtainCrystal,


        // Level One
        LevelOne_Objective_ObtainPuzzle,
        LevelOne_Objective_UnlockPuzzle,
        LevelOne_Msg_NumberOfPuzzlePiece,
        LevelOne_Objective_Exit,

        // Level Two
        LevelTwo_Objective_Power,
        LevelTwo_Msg_NumberOfButton,
        LevelTwo_Objective_Exit,

        // Level Three
        LevelThree_Objective_YoullNeverStopMeAuroraTheCrystalIsMineMuwhahahahaha,
    }
}
