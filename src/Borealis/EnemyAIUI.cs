/*
 * Shows an enemy's alert status. Start enables the alert text and eye sprite, and Update copies
 * the enemyAI Text component's text into alertIndicatorText every frame.
 */
namespace Borealis
{
    public class EnemyAIUI : MonoBehaviour
    {
        [Header("Enemy AI")]
        public GameObject enemyAI;

        [Header("UI Elements")]
        //alert
        public Text alertIndicatorText;

        [Header("Eye Icon spirte")]
        public SpriteRenderer eyeImage;

        public override void Start()
        {
            alertIndicatorText.gameObject.SetActive(true);
            eyeImage.gameObject.SetActive(true);
        }

        public override void Update()
        {
            //alert
            alertIndicatorText.text = enemyAI.GetComponent<Text>().text;
        }
    }
}
