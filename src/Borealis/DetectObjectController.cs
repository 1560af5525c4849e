/*
 * Tracks the objects with ObjectAbilities that are inside this object's trigger. Each tracked
 * object's indicator is on while it is inside, and the referenced remote controller is told
 * whether any tracked object remains near. Awake creates the list, so it must run before any
 * trigger event.
 */
using System.Collections.Generic;
using System.Linq;

namespace Borealis
{
    public class DetectObjectController : MonoBehaviour
	{
		
		[Header("reference to remote controller")]
		public RemoteContoller rc_ref;

		private List<GameObject> nearbyObjects;

        public override void Awake()
        {
			nearbyObjects = new List<GameObject>();
        }
        public override void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.HasComponent<ObjectAbilities>())
			{
				ObjectAbilities obj = other.gameObject.GetComponent<ObjectAbilities>();
				obj.onIndicator = true;
				rc_ref.isObjAbilityNear = true;
				nearbyObjects.Add(other.gameObject);
			}
		}
		public override void OnTriggerExit(Collider other)
		{
			if (other.gameObject.HasComponent<ObjectAbilities>())
			{
				var obj = other.gameObject.GetComponent<ObjectAbilities>();

				//remove the item from the list
				for (int i = 0; i < nearbyObjects.Count; ++i)
				{
					if (nearbyObjects[i] == obj.gameObject) 
					{ 
						nearbyObjects.RemoveAt(i);
						break;
					}
				}


				obj.onIndicator = false;

				// The near flag clears only when the last tracked object leaves.
				if (nearbyObjects.Count == 0)
				{
					rc_ref.isObjAbilityNear = false;
				}
			}
		}
	}
}
