/*
 * Forwards hover and release for its menuNum row to QuitConfirmManager, where 0 quits and 1
 * cancels.
 */
namespace Borealis
{
    public class QuitConfirmButtons : MonoBehaviour
    {
        public QuitConfirmManager mgr;
        public int menuNum = 0;

        public void OnHover()
        {
            mgr.SetMenuNum(menuNum);
        }

        public void OnRelease()
        {
            mgr.Confirm(menuNum);
        }
    }
}
