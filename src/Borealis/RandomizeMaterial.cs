/*
 * Gives each balloon head the next of five textures in turn and stores the matching UI sprite in
 * objectUISprite. The counter is static, so all instances share one sequence in the order their
 * Start runs.
 */
using UnityEngine;
namespace Borealis
{
    public class RandomizeMaterial : MonoBehaviour
    {
        public Sprite texture1; // kaka,chocolate
        public Sprite texture2; // broccoli,vegetable
        public Sprite texture3; // fish, bone
        public Sprite texture4; // icecream, snack
        public Sprite texture5; // watermelon, fruit
        private Sprite[] textures;

        public Sprite textureUISprite1; // kaka,chocolate
        public Sprite textureUISprite2; // broccoli,vegetable
        public Sprite textureUISprite3; // fish, bone
        public Sprite textureUISprite4; // icecream, snack
        public Sprite textureUISprite5; // watermelon, fruit
        private Sprite[] textureUISprites;
        public MeshRenderer balloonHeadRenderer;
        public Sprite objectUISprite;

        /// <summary>
        /// Shared by all instances: with five textures they receive indices 0, 1, 2, 3, 4, 0 and so
        /// on.
        /// </summary>
        private static int nextIndex = 0;

        public override void Start()
        {
            textures = new Sprite[] {texture1, texture2, texture3, texture4, texture5 };
            textureUISprites = new Sprite[] { textureUISprite1, textureUISprite2, textureUISprite3, textureUISprite4, textureUISprite5 };
            // Ensure textures and UI sprites arrays are of the same size
            if (textures.Length != textureUISprites.Length)
            {
                Debug.LogError("Textures and UI sprites arrays must have the same length.");
                return;
            }

            // When the renderer is missing the index is not advanced, so the next object gets the
            // same texture.
            if (balloonHeadRenderer != null && textures.Length > 0)
            {
                balloonHeadRenderer.material.mainTexture = textures[nextIndex];
                objectUISprite = textureUISprites[nextIndex];
                nextIndex = (nextIndex + 1) % textures.Length;
            }
            else
            {
                Debug.LogWarning("No textures assigned or Renderer is missing.");
            }
        }
    }
}
