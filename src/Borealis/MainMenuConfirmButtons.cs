/*
 * Forwards hover and release for the row given by menuNum to BackToMainMenuConfirmManager, where 0
 * is Yes and 1 is No.
 */
namespace Borealis
{
    public class MainMenuConfirmButtons : MonoBehaviour
    {
        public BackToMainMenuConfirmManager mgr;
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
