using Borealis;

namespace Boraelis
{
    public class TrampolineConstraint : MonoBehaviour
    {
        public GameObject child;
        
        //Only used for keeping the platforms in the same relative position as the trampoline object.
        //Not important / used for much.
        public override void Update()
        {
            // Copies the trampoline's local position onto the child each frame.
            child.transform.localPosition = new Vector3
                (
                    gameObject.transform.localPosition
                );
        }
    }
}
