/// <summary>
/// IInteractable.cs
/// 
/// This interface defines a method for interacting with objects in the game, typically 
/// used when the player interacts with something in the scene, such as triggering animations 
/// or showing messages. The `Interact()` method acts as the interaction trigger.
///
/// This interface is implemented by all the thing that the player can interact in the game.
/// </summary>
public interface IInteractable
{
    /// <summary>
    /// Each interactable object decides for itself what happens when the player interacts with it.
    /// </summary>
    void Interact(); // Trigger interaction (e.g., animation or message)
}
