/*
 * Every frame, pulls this object onto any of five assigned platforms it is close to. It takes the
 * platform's x and z, keeps its own height and clears its rotation.
 */
namespace Borealis
{
    public class BlockSnap : MonoBehaviour
    {
        public GameObject platform1;
        public GameObject platform2;
        public GameObject platform3;
        public GameObject platform4;
        public GameObject platform5;

        public int BlockNum;

        public override void Update()
        {
            // All five checks measure from this one captured position, so when two platforms are
            // in range the later one in the list wins.
            Vector3 currentPosition = transform.localPosition;
            CheckDistance(platform1, currentPosition);
            CheckDistance(platform2, currentPosition);
            CheckDistance(platform3, currentPosition);
            CheckDistance(platform4, currentPosition);
            CheckDistance(platform5, currentPosition);
        }
        private void CheckDistance(GameObject platform, Vector3 currentPosition)
        {
            float distance = Vector3.Distance(currentPosition, platform.transform.localPosition);

            // Example: a platform with x scale 1.5 snaps anything nearer than 3 units, and that
            // distance includes height.
            if (distance < platform.transform.localScale.x * 2)
            {
                transform.localPosition = new Vector3(platform.transform.localPosition.x, transform.localPosition.y,
                    platform.transform.localPosition.z);
                transform.localRotation = new Vector3(0, 0, 0);
            }
        }
    }
}
