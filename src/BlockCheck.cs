using Borealis;

/// <summary>
/// Holds the colour tag that MultiColorButton compares against "BlockA", "BlockB" or "BlockC".
/// </summary>
public class BlockCheck : MonoBehaviour
{
    public string BlockTag;
    //This script is to store simple data that the multibutton will check when checking the tags.
    public override void Start()
    {
    }
}
