using Borealis;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene's objects in code on an empty engine, with the game's global
/// settings back at their defaults, and drives them through the stand-in's frame loop.
/// </summary>
public abstract class Frames
{
    protected const float Dt = 1f / 60f;

    protected Frames()
    {
        Engine.Reset();
        GlobalSettings.pauseOn = false;
        GlobalSettings.canPause = true;
        GlobalSettings.IsPlayerMovementDisable = false;
        GlobalSettings.masterVolume = GlobalSettings.musicVolume = GlobalSettings.sfxVolume = 100;
        GlobalSettings.fullScreen = true;
        GlobalSettings.gamma = 2.2f;
    }

    /// <summary>One frame with the key down, then one with it up.</summary>
    protected static void Press(KeyCode key)
    {
        Engine.Step(Dt, key);
        Engine.Step(Dt);
    }

    protected static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject();
        made.name = name;
        made.transform.parent = parent;
        return made;
    }
}
