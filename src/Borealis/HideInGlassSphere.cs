/*
 * Keeps an object hidden inside a glass sphere until the sphere reports it is broken, then shows
 * the object and hides a floating icon. Until then, each frame puts the hidden object back at its
 * starting local position, keeps it inactive and bobs the icon on a sine wave. Once the object is
 * revealed, the broke flag stops all further updates. SetBrokeCheck can set or clear that flag
 * from outside.
 */
namespace Borealis
{
    public class HideInGlassSphere : MonoBehaviour
    {
        [Header("Reference to Hidden Object")]
        public GameObject hiddenObject;
        [Header("Reference to Glass Sphere")]
        public ObjectAbilities glassSphere;
        [Header("Reference to Icon")]
        public GameObject icon;

        bool broke = false;

        private float timePassed = 0f;
        private Vector3 initial = new Vector3(0f, 0f, 0f);
        private Vector3 initialblock = new Vector3(0f, 0f, 0f);

        public void SetBrokeCheck(bool set)
        {
            broke = set;
        }

        public override void Start()
        {
            hiddenObject.SetActive(false);
            if (icon != null)
            {
                icon.SetActive(true);
                initial = icon.transform.localPosition;
            }
            initialblock = hiddenObject.transform.localPosition;
        }

        public override void Update()
        {
            if (broke)
                return;
            if (glassSphere.GetIsBroken())
            {
                if (icon != null)
                    icon.SetActive(false);

                hiddenObject.SetActive(true);
                broke = true;
            }
            else
            {
                if (icon != null) 
                {
                    AnimateFloating();
                    icon.SetActive(true);
                }

                // Resetting every frame undoes any movement applied to the object while it is
                // hidden.
                hiddenObject.transform.localPosition = initialblock;
                hiddenObject.SetActive(false);
            }
        }

        private void AnimateFloating()
        {

            float amplitude = 0.4f;
            float freq = 0.5f;
            timePassed += Time.deltaTime;

            // A 0.5 Hz sine wave with height 0.4 moves the icon up to 0.4 above and below its
            // start, repeating every 2 seconds. At 0.5 s the sine is at its peak, giving +0.4.
            float y = Mathf.Sin(timePassed * freq * 2 * Mathf.PI) * amplitude;

            icon.transform.localPosition = initial + new Vector3(0, y, 0);
        }
    }

}
