/*
 * F5, F6 and F7 move this object to one of three local positions. F5 restores the position it had
 * at Awake, and F6 and F7 use the two positions assigned from outside.
 */
namespace Borealis
{
    public class Level3Cheat : MonoBehaviour
    {
        private Vector3 Pos0;
        public Vector3 Pos1;
        public Vector3 Pos2;

        public override void Awake()
        {
            Pos0 = new Vector3(gameObject.transform.localPosition);
        }

        public override void Update()
        {
            if (Input.GetKeyDown(KeyCode.F5))
            {
                gameObject.transform.localPosition = Pos0;
            }
            if (Input.GetKeyDown(KeyCode.F6))
            {
                gameObject.transform.localPosition = Pos1;
            }
            if (Input.GetKeyDown(KeyCode.F7))
            {
                gameObject.transform.localPosition = Pos2;
            }
        }
    }
}
