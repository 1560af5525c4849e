namespace Borealis
{
    /// <summary>
    /// Handle the behaviour of buttons in the main menu
    /// </summary>
    public class MainMenuButtons : MonoBehaviour
    {
        /// <summary>
        /// menuNum must match this button's index in MainMenuManager (0 Start to 3 Quit).
        /// </summary>
        public MainMenuManager mgr;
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
