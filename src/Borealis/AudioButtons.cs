/*
 * Binds one audio-menu row to AudioSettingsManager. Hover selects the row by menuNum, release
 * confirms it, and an optional slider is set from the stored volume in Awake. Dragging is gated by
 * the static SliderControl.used flag, so only one slider drags at a time. While a drag lasts,
 * Update feeds the slider to the manager each frame and ends the drag on mouse-up.
 */
namespace Borealis
{
    public class AudioButtons : MonoBehaviour
    {
        public AudioSettingsManager mgr;
        public int menuNum = 0;
        public Slider slider;
        public override void Awake()
        {
            if (slider != null)
            {
                mgr.InitVolumeSlider(menuNum, slider);
            }
        }

        public void OnHover()
        {
            if (SliderControl.used)
                return;

            mgr.SetMenuNum(menuNum);
        }

        public void OnClickSlider()
        {
            if (SliderControl.used)
                return;

            slider.startDrag = true;
            SliderControl.used = true;
        }

        public void OnReleaseSlider()
        {
            SliderControl.used = false;
            slider.isDragging = false;
            mgr.PlayConfirmAudio();
        }

        public void OnRelease()
        {
            mgr.Confirm(menuNum);
        }

        public override void Update()
        {
            if (slider != null)
                if (slider.isDragging)
                {
                    mgr.SliderVol(menuNum, slider);
                    if (Input.GetMouseUp(0))
                    {
                        SliderControl.used = false;
                        slider.isDragging = false;
                    }
                }
        }
    }
}
