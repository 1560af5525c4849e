namespace Borealis
{
    /// <summary>
    /// Enum that stores the list of tutorial messages shown to the player.
    /// Each value corresponds to a specific in-game prompt,
    /// such as instructions for interaction, puzzle hints, or key actions.
    /// </summary>
    public enum MessagePrompt
    {
        Grab,
        TV,
        TV1,
        TV2,
        Drag,
        Place,
        Place_NoObj,
        WrongObject,
        Balloon,
        ObjYes,
        ObjNo,
        KeyObjNo,
        Key,
        KeyObtain,
        Break,
        Hint,
        Trash,
        /// <summary>
        /// CannotDrop is shown when the player is holding an item and aims at something they cannot
        /// interact with.
        /// </summary>
        CannotDrop
    };
}
