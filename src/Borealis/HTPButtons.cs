/*
 * Forwards hover and release to HowToPlayManager, which takes no row number.
 */
namespace Borealis
{
    public class HTPButtons : MonoBehaviour
    {
        public HowToPlayManager mgr;

        public void OnHover()
        {
            mgr.SetMenuNum();
        }

        public void OnRelease()
        {
            mgr.Confirm();
        }
    }
}
