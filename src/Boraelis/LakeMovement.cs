/*
 * Scrolls the mesh material's texture offset along x every frame by an amount that rises and falls
 * with a slow sine wave, so the lake drifts at a pulsing speed.
 */
using Borealis;

namespace Boraelis
{
    public class LakeMovement : MonoBehaviour
    {
        private float accumTime = 0f;
        private float addVal = 0f;
        public float frequency = 0.05f;
        public float amplitude = 0.2f;

        //Scrolls the lake texture by a varying amount every frame.
        public override void Update()
        {
            // Abs keeps the step non-negative, so the offset only grows; accumTime gains 0.05 per
            // second at the default frequency, so one rise and fall of |sin| takes about 63
            // seconds.
            float step = Mathf.Abs(Mathf.Sin(accumTime)) * amplitude;
            addVal += step;
            accumTime += Time.deltaTime * frequency;
            gameObject.GetComponent<MeshRenderer>().material.offset = new Vector2(addVal, 0f);
        }
    }
}
