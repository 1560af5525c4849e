/*
 * Plain data object that holds only the key name passed to its constructor.
 */
using Borealis;

public class KeyItem
{
    public string keyName;
    
    public KeyItem(string name)
    {
        this.keyName = name;
    }
}
