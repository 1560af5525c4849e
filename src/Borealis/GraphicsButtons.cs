/*
 * Binds one graphics-menu row to GraphicsSettingsManager. It forwards hover, confirm and the
 * fullscreen and windowed releases with its menuNum, and sets up an optional gamma slider in
 * Awake. Drags are gated by GraphicsSliderControl.used, a flag separate from the
 * SliderControl.used flag of the audio sliders. While dragging, Update sends the slider to the
 * manager each frame and clears the drag on mouse-up.
 */
namespace Borealis
{
    public class GraphicsButtons : MonoBehaviour
    {
        public GraphicsSettingsManager mgr;
        public int menuNum = 0;
        public Slider slider;
        public override void Awake()
        {
            if (slider != null)
            {
                mgr.InitGammaSlider(slider);
            }
        }

        public void OnHover()
        {
            if (GraphicsSliderControl.used)
                return;

            mgr.SetMenuNum(menuNum);
        }

        public void OnReleaseFullScreen()
        {
            mgr.SetFullscreen(menuNum);
        }

        public void OnReleaseWindowed()
        {
            mgr.SetWindowed(menuNum);
        }


        public void OnRelease()
        {
            mgr.Confirm(menuNum);
        }

        public void OnClickSlider()
        {
            if (GraphicsSliderControl.used)
                return;

            slider.startDrag = true;
            GraphicsSliderControl.used = true;
        }

        public void OnReleaseSlider()
        {
            GraphicsSliderControl.used = false;
            slider.isDragging = false;
            mgr.PlayConfirmAudio();
        }

        public override void Update()
        {
            if (slider != null)
                if (slider.isDragging)
                {
                    mgr.SliderGamma(slider);
                    if (Input.GetMouseUp(0))
                    {
                        GraphicsSliderControl.used = false;
                        slider.isDragging = false;
                    }

                }


        }

    }
}
