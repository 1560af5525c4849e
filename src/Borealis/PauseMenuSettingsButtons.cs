namespace Borealis
{
    /// <summary>
    /// handle behaviour of buttons in pause menu (withk mouse hover)
    /// </summary>
    public class PauseMenuSettingsButtons : MonoBehaviour
    {
        public PauseMenuSettingsManager mgr;
        public int menuNum = 0;

        /// <summary>
        /// menuNum must match this button's index in the manager's menu order (0 Resume to 4 Quit).
        /// </summary>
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
