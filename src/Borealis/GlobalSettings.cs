/*
 * Holds game-wide settings in static fields, so the values live without any instance and the menu
 * and pause managers read and write them directly.
 */
namespace Borealis
{
    /// <summary>
    /// Stores settings throughout scene changes.
    /// </summary>

    public class GlobalSettings
    {
        public static int masterVolume = 100;
        public static int musicVolume = 100;
        public static int sfxVolume = 100;

        public static bool fullScreen = true;
        public static bool pauseOn = false;
        public static bool canPause = true;

        public static float gamma = 2.2f;

        public static bool IsPlayerMovementDisable = false;
    }

}
