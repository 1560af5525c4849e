/*
 * Records the object's position at Start so it can be read later as its starting position.
 */
using Borealis;

namespace Boraelis
{
    public class EnemyAI : MonoBehaviour
    {
        [HideInInspector]
        public Vector3 originalposition;

        public override void Start()
        {
            originalposition = transform.position;
        }
    }
}
