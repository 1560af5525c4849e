namespace Borealis
{
    /// <summary>
    /// On an object the player can drag: between StartPushingOrPulling and StopPushingOrPulling it
    /// keeps the offset it had from the player when the drag began.
    /// </summary>
    public class PushAndPull : MonoBehaviour
    {
        public bool isBeingPushedOrPulled = false;

        private Transform player;
        private Vector3 offsetFromPlayer;

        public void StartPushingOrPulling(Transform player)
        {
            this.player = player;
            offsetFromPlayer = transform.position - player.position;
            isBeingPushedOrPulled = true;
        }

        public void StopPushingOrPulling()
        {
            isBeingPushedOrPulled = false;
            player = null;
        }

        /// <summary>
        /// Called each frame while dragged.
        /// </summary>
        public void MoveWithPlayer()
        {
            transform.position = player.position + offsetFromPlayer;
        }
    }
}
