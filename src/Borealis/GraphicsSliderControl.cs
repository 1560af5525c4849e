namespace Borealis
{
    /// <summary>
    /// Shared flag so that only one graphics slider can be dragged at a time, kept apart from the
    /// audio flag.
    /// </summary>
    public class GraphicsSliderControl
    {
        //should only have one slide done at a time
        public static bool used = false;
    }
}
