/*
 * Fades a loading screen in when the player enters this trigger, holds it, darkens it to black,
 * then switches to the scene named by nextLevelString. Update steps through the three phases in
 * order and resets the timer at each hand-off.
 */
namespace Borealis
{
	public class TransitionToNextLevel : MonoBehaviour
	{
		public SpriteRenderer BlackScreen;
		public SpriteRenderer LoadingScreen;

		public float fadeInTime = 2.0f;
		public float hangTime = 2.0f;
		public float fadeToBlackTime = 2.0f;

		private float timer = 0.0f;
		private bool isFadingIn = false;
		private bool isHanging = false;
		private bool isFadingToBlack = false;

		public string nextLevelString;

		public override void Update()
		{
			// Handle fading in
			if (isFadingIn)
			{
				GlobalSettings.canPause = false;
				timer += Time.deltaTime;
				// Clamp01 keeps alpha within 0 to 1; with fadeInTime 2, a timer of 1 gives alpha
				// 0.5.
				float alpha = timer / fadeInTime;
				LoadingScreen.color = new Color(1, 1, 1, Mathf.Clamp01(alpha));

				if (timer >= fadeInTime)
				{
					isFadingIn = false;
					isHanging = true;
					BlackScreen.color = new Color(0, 0, 0, 1);
					timer = 0; // Reset timer for hanging
				}
			}
			// Handle hanging
			else if (isHanging)
			{
				timer += Time.deltaTime;
				if (timer >= hangTime)
				{
					isHanging = false;
					isFadingToBlack = true;
					timer = 0; // Reset timer for fading to black
				}
			}
			// Handle fading to black
			else if (isFadingToBlack)
			{
				timer += Time.deltaTime;
				float alpha = timer / fadeToBlackTime;
				// RGB falls from 1 to 0 at full alpha, which darkens the loading image.
				LoadingScreen.color = new Color(1 - Mathf.Clamp01(alpha), 1 - Mathf.Clamp01(alpha), 1 - Mathf.Clamp01(alpha), 1);

				if (timer >= fadeToBlackTime)
				{
					SceneManager.SetActiveScene(nextLevelString);
					GlobalSettings.canPause = true;
				}
			}
		}

		public override void OnTriggerEnter(Collider other)
		{
			// Only a collider named exactly Player starts the sequence, and doing so locks
			// movement.
			if (other.name == "Player")
			{
				isFadingIn = true;
				timer = 0.0f;
				GlobalSettings.IsPlayerMovementDisable = true;
			}

		}
	}
}
