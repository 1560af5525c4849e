/*
 * On start, shows or hides its own game object according to atStart.
 */
using System.Numerics;

namespace Borealis
{
    public class AtStart : MonoBehaviour
    {
        public bool atStart = false;
        public override void Start()
        {
            this.gameObject.SetActive(atStart);
        }
    }
}
