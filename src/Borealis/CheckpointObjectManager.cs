/*
 * Keeps one manager per scene that holds static lists of grabbable and brittle objects. SaveAll
 * snapshots the inventory and then each registered object; LoadAll empties the player's hands,
 * restores the inventory and then restores each object. GrabObject adds itself in its Start only
 * if InstanceObjectManager is already set, so this Awake must have run first.
 */
using System.Collections.Generic;
using Borealis;

namespace Borealis
{
    public class CheckpointObjectManager : MonoBehaviour
    {
        
        /// <summary>
        /// Static, so the lists are shared by every instance; Awake clears them so objects
        /// registered under an earlier manager are not kept.
        /// </summary>
        private static List<GrabObject> registeredObjects = new List<GrabObject>();
        private static List<ObjectAbilities> registeredBrittle = new List<ObjectAbilities>();
        public static CheckpointObjectManager InstanceObjectManager { get; private set; }

        public Inventory inventory;
        
        public override void Awake()
        {
            Debug.Log("======================Initilizing CheckPoint manager======================",17);
            // Set up singleton
            if (InstanceObjectManager != null && InstanceObjectManager != this)
            {
                Debug.Log("Destorying the manager",20);
                // A second manager destroys the earlier one's GameObject and takes over, so the
                // newest instance wins.
                Destroy(CheckpointObjectManager.InstanceObjectManager.gameObject);
            }
            Debug.Log("Setting manager",24);
            // We don't use DontDestroyOnLoad - so this only persists for the life of the current scene
            InstanceObjectManager = this;
            registeredObjects.Clear();
            registeredBrittle.Clear();
        }

        public void Register(GrabObject obj)
        {
            registeredObjects.Add(obj);
        }
        public void RegisterBrittle(ObjectAbilities obj)
        {
            registeredBrittle.Add(obj);
        }

        public void SaveAll()
        {
            // The inventory's snapshot is taken at every save, also when no item is held.
            inventory.CheckStateOfSlots();
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                registeredObjects[i].SaveState();
            }

            // Brittle objects are saved after grabbables, and LoadAll restores them after
            // grabbables too, so for an object in both lists the brittle state is applied last.
            for (int i = 0; i < registeredBrittle.Count; i++)
            {
                registeredBrittle[i].SaveStateB();
            }
            
        }
        

        public void LoadAll()
        {
            // Held objects are dropped and the inventory restored before any object's LoadState
            // runs.
            inventory.DropAllObject();
            inventory.RestoreInventory();
            
            for (int i = 0; i < registeredObjects.Count; i++)
            {
                registeredObjects[i].LoadState();
            }
            
            for (int i = 0; i < registeredBrittle.Count; i++)
            {
                registeredBrittle[i].LoadStateB();
            }
        }
    }
}
