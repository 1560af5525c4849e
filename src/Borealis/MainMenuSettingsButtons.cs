namespace Borealis
{
    /// <summary>
    /// handle behaviour of buttons in main menu
    /// </summary>
    public class MainMenuSettingsButtons : MonoBehaviour
    {
        /// <summary>
        /// menuNum must match the settings index (0 HowToPlay to 3 Back).
        /// </summary>
        public MainMenuSettingsManager mgr;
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
