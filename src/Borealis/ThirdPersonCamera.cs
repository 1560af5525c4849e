namespace Borealis
{
    /// <summary>
    /// The player's follow camera; RemoteContoller and UI only hold a reference to it.
    /// </summary>
    public class ThirdPersonCamera : MonoBehaviour
    {
    }
}
