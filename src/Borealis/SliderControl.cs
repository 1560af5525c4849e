namespace Borealis
{
    /// <summary>
    /// Shared flag so that only one volume slider can be dragged at a time.
    /// </summary>
    public class SliderControl
    {
        //should only have one slide done at a time
        public static bool used = false;
    }
}
