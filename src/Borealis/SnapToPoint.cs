/*
 * Each frame, when the parent's InstanceID is 0 and the object is within 15 units of a fixed
 * point, it snaps its local x and z there.
 */
namespace Borealis
{
    public class SnapToPoint : MonoBehaviour
    {
        public override void Update()
        {
            if (transform.parent.InstanceID == 0)
            {
                if (Vector3.Distance(transform.position, new Vector3(-12.2f, -5.1f, -358.11f)) < 15)
                {
                    transform.localPosition = new Vector3(-12.2f, transform.position.y, -358.11f);
                }
            }
        }
    }
}
