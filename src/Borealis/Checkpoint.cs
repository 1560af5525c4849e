/*
 * Records a respawn point when the Player object enters this trigger, and only moves forward: a
 * checkpoint fires only if its number is above the highest one reached so far, which is kept in a
 * static field shared by every checkpoint. When it fires, it stores its position in the player
 * status and hides itself. If enabled, it also asks the checkpoint object manager singleton to
 * save everything.
 */
namespace Borealis
{
    /// <summary>
    /// Basically all of the stuff that has to do with checkpoints.
    /// </summary>

    public class Checkpoint : MonoBehaviour
    {
        public bool useCheckpointMgr = true;
        public PlayerStatus playerStatus;
        public GameObject Player;

        public int CheckpointNum;
        /// <summary>
        /// Every instance's Awake sets this back to 0, so a checkpoint needs a CheckpointNum of at
        /// least 1 to ever fire.
        /// </summary>
        static int currentCheckpointNum;

        public override void Awake()
        {
            currentCheckpointNum = 0;
        }

        public override void OnTriggerEnter(Collider other)
        {
            // Example: after checkpoint 3 fires, entering 2 or 3 again does nothing, but entering
            // 4 fires.
            if (CheckpointNum > currentCheckpointNum)
                if (other.GetInstanceID() == Player.GetInstanceID())
                    if (playerStatus != null)
                    {
                        playerStatus.SetCheckpoint(transform.position);
                        gameObject.SetActive(false);

                        if(useCheckpointMgr)
                        {
                            CheckpointObjectManager cpm = CheckpointObjectManager.InstanceObjectManager;
                            if (cpm != null)
                            {
                                cpm.SaveAll();
                            }
                        }
                        currentCheckpointNum = CheckpointNum;
	                    Debug.Log("Checkpoint updated to: " + transform.position.ToString(), 42);
                    }
        }
    }

}
