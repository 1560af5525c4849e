using System.Reflection;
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

    /// <summary>Reads a serialized field that the script keeps private, as the inspector does (a type's static field for a Type).</summary>
    protected static T Get<T>(object script, string field) => (T)Info(script, field).GetValue(script);

    /// <summary>Sets a serialized field that the script keeps private, as the inspector does.</summary>
    protected static void Set(object script, string field, object value) => Info(script, field).SetValue(script, value);

    static FieldInfo Info(object script, string field) => script is System.Type type
        ? type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        : script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// Does what a scene's inspector does for the fields a test leaves empty: each engine object
    /// or asset field gets a blank placeholder, each GameObject one that holds the usual render and
    /// sound components. Fields holding the game's own scripts are left to the test.
    /// </summary>
    protected static T Fill<T>(T script) where T : MonoBehaviour
    {
        for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.GetValue(script) != null || !(field.IsPublic || field.IsDefined(typeof(SerializeFieldAttribute)))) continue;
                object value = Placeholder(field.FieldType, field.Name);
                if (value != null) field.SetValue(script, value);
            }
        }
        return script;
    }

    static object Placeholder(System.Type type, string name)
    {
        if (type == typeof(AudioClip)) return new AudioClip();
        if (type == typeof(Sprite)) return new Sprite();
        if (type == typeof(Material)) return new Material();
        if (type == typeof(Animation)) return new Animation(0);
        if (type == typeof(GameObject)) return Art(name);
        if (type == typeof(Transform)) return Art(name).transform;
        if (type.Assembly != typeof(Engine).Assembly || !typeof(Component).IsAssignableFrom(type)
            || typeof(Collider).IsAssignableFrom(type) || type == typeof(CharacterController)) return null;
        GameObject holder = Art(name);
        return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(holder, null)
            ?? typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(holder, null);
    }

    static GameObject Art(string name)
    {
        GameObject art = Make(name);
        art.AddComponent<SpriteRenderer>();
        art.AddComponent<Animator>();
        art.AddComponent<AudioSource>();
        art.AddComponent<MeshRenderer>().material = new Material();
        art.AddComponent<Text>();
        art.AddComponent<ParticleSystem>();
        art.AddComponent<Rigidbody>();
        art.AddComponent<UIAnimator>();
        art.AddComponent<OutLine>();
        return art;
    }
}
