/*
 * Drags a handle along local x between minX and maxX by following the mouse's horizontal viewport
 * movement, and exposes the position as value from 0 to 1. Init places the handle from a value.
 * Setting startDrag makes the next Update record the mouse and handle positions and begin
 * dragging; only outside code clears isDragging to stop.
 */
using Borealis;

namespace Borealis {
    public class Slider : MonoBehaviour
    {

        public GameObject drag;
        public float minX = -1f;
        public float maxX = 1f;
        public bool startDrag = false;
        public bool isDragging = false;

        private float startMouseX = 0f;
        private float startDragX = 0f;
        public float value = 1f;

        // Initialize the slider with a normalized value between 0 and 1.
        public void Init(float normValue)
        {
            value = normValue;
            // Example: minX -1, maxX 1 and value 0.25 put the handle at x -0.5.
            float dragX = Mathf.Lerp(minX, maxX, value);
            Vector3 localPos = drag.transform.localPosition;
            localPos.x = dragX;
            drag.transform.localPosition = localPos;
        }

        public override void Update()
        {
            if (isDragging)
            {
                float mouseX = Input.mouseViewportPosition.x;
                float mouseDiff = mouseX - startMouseX;
                // Viewport movement maps one to one onto local x: from handle 0, moving the mouse
                // 0.3 across the view gives 0.3, clamped to the range.
                float dragX = Mathf.Clamp(startDragX + mouseDiff, minX, maxX);

                // Inverse of Init's Lerp; x 0.3 in the range -1 to 1 gives value 0.65.
                value = (dragX - minX) / (maxX - minX);
                Vector3 localPos = drag.transform.localPosition;
                localPos.x = dragX;
                drag.transform.localPosition = localPos;
            }
            else if (startDrag)
            {
                startMouseX = Input.mouseViewportPosition.x;
                startDragX = drag.transform.localPosition.x;
                // The start values are taken one frame before dragging, so every drag frame
                // measures from where the mouse and handle were when dragging began.
                startDrag = false;
                isDragging = true;
            }
        }
    }

}
