/*
 * Accepts held objects onto a placement point. Objects whose name contains "Balloon" or
 * "PuzzleBlock" pass. Any other object shows a wrong-object prompt and has its collider switched
 * back on.
 */
using UnityEngine;

namespace Borealis
{
    public class PlaceableArea : MonoBehaviour
    {
        [Header("Placement Transform")]
        public Transform placementPoint;
        public UI uiScript;

        private MessagePrompt prompts;

        private bool IsValidPrefab(GameObject heldObject)
        {
            if (heldObject.name.Contains("Balloon"))
            {
                return true;
            }
            if (heldObject.name.Contains("PuzzleBlock"))
            {
                return true;
            }

            return false;
        }

        public void LockObjectInPlace(GameObject heldObject)
        {
            Debug.Log(heldObject.InstanceID);
            if (!IsValidPrefab(heldObject))
            {
                prompts = MessagePrompt.WrongObject;
                uiScript.ShowGrabMessage(true, prompts);
                heldObject.GetComponent<Collider>().enabled = true;
                return;
            }
            if (heldObject.name.Contains("PuzzleBlock"))
            {
                // Only puzzle blocks are repositioned; balloons pass the check but are left where
                // they are. A block's local position becomes the placement point's world position
                // plus (1, -1.5, 0), turned -90 degrees about y.
                heldObject.transform.localPosition = placementPoint.position + new Vector3(1, -1.5f, 0);
                heldObject.transform.localRotation = new Vector3(0, -90, 0);
            }
        }
    }
}
