/*
 * Wires the rig's phone to a mood audio manager and to a camera with an occlusion handler, then
 * places tagged objects with ObjectAbilities past the camera along -z to drive it. Tab turns the
 * phone controller on and blocks player movement. Q or E picks an ability, and a left click
 * applies it to the outlined object. The mood source's played clips record which mood sounds
 * played and in what order. Two further facts cover a trigger detector that shows the Tab hint and
 * an icon that hides when the player reaches it.
 */
using System.Linq;
using Borealis;
using Xunit;

/// <summary>The mood phone: Tab to the phone view, Q/E and a click to use an object's abilities, and the objects around it.</summary>
public class MoodPhoneTests : PlayerRig
{
    MoodSwitcherAudioManager moodAudio;
    AudioSource moodSource;

    public MoodPhoneTests()
    {
        BuildPlayer();
        moodAudio = Fill(Make("MoodAudio").AddComponent<MoodSwitcherAudioManager>());
        moodSource = Get<AudioSource>(moodAudio, "audioSource");
        Set(phone, "audioManager", moodAudio);
        // Objects in these facts sit farther along -z than the camera at z -6. The occlusion
        // handler shares the rig's yaw pivot and player model.
        var camera = Make("PlayerCamera");
        camera.transform.localPosition = new Vector3(0, 0, -6);
        var occlusion = camera.AddComponent<CameraOcclusionHandler>();
        occlusion.CamYawPivot = controller.CamYawPivot;
        occlusion.PlayerModel = model;
        phone.occlusionHandlerScript = occlusion;
        Set(phone, "playerCamera", camera);
        Engine.Step(Dt);
    }

    /// <summary>
    /// Each object gets a collider, an outline the phone turns on while targeting it, and rc
    /// pointing at the phone. Its tag picks the ability set: SmallBlock shows as Scale and Brittle
    /// as Glass.
    /// </summary>
    ObjectAbilities Thing(string tag, Vector3 at)
    {
        var thing = Make(tag);
        thing.transform.position = at;
        thing.AddComponent<Collider>();
        thing.AddComponent<OutLine>();
        var abilities = Fill(thing.AddComponent<ObjectAbilities>());
        abilities.objectTag = tag;
        abilities.rc = phone;
        return abilities;
    }

    [Fact]
    public void TabOpensThePhoneAndQOrEWithAClickGrowsOrShrinksABlock()
    {
        ObjectAbilities block = Thing("SmallBlock", new Vector3(0, 0, -12));
        Engine.Step(Dt);
        // Tab switches the controller on and blocks movement at once; the outline and the ability
        // name are checked after the following half second.
        Press(KeyCode.Tab);
        Assert.True(phone.isControllerActive());
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Engine.Run(0.5f);
        Assert.True(block.gameObject.GetComponent<OutLine>().enabled);
        Assert.Equal("Scale", Get<Text>(phone, "abilityNameText").text);

        // With neither Q nor E pressed, the click grows the block to scale 12 and retags it
        // BigBlock; a second click leaves it as it is.
        Press(KeyCode.Mouse0);
        Assert.Equal("BigBlock", block.objectTag);
        Assert.Equal(new Vector3(12, 12, 12), block.transform.localScale);
        Press(KeyCode.Mouse0);
        Assert.Equal("BigBlock", block.objectTag);

        block.transform.position = new Vector3(0, 0, -20);
        Press(KeyCode.E);
        Press(KeyCode.Mouse0);
        Assert.Equal("SmallBlock", block.objectTag);
        Assert.Equal(new Vector3(4, 4, 4), block.transform.localScale);
        var clips = moodSource.played.Select(p => p.clip).ToList();
        // Only the order and presence of mood clips are checked: happy before sad, with the reject
        // clip among them.
        int happy = clips.IndexOf(Clip("happyClip")), sad = clips.IndexOf(Clip("sadClip"));
        Assert.True(happy >= 0 && sad > happy);
        Assert.Contains(Clip("rejectClip"), clips);

        // A second object at z -10 is nearer and takes the outline. Once it is moved away behind a
        // wall collider at z -10, nothing is outlined, the ability text hides, and Q with a click
        // changes nothing.
        ObjectAbilities nearer = Thing("SmallBlock", new Vector3(0, 0, -10));
        Engine.Step(Dt);
        Assert.True(nearer.gameObject.GetComponent<OutLine>().enabled);
        Assert.False(block.gameObject.GetComponent<OutLine>().enabled);
        nearer.transform.position = new Vector3(0, 0, -100);
        Make("Wall").AddComponent<Collider>().transform.position = new Vector3(0, 0, -10);
        Engine.Step(Dt);
        Assert.False(nearer.gameObject.GetComponent<OutLine>().enabled);
        Assert.False(Get<GameObject>(phone, "abilityText").activeSelf);
        Press(KeyCode.Q);
        Press(KeyCode.Mouse0);
        Assert.Equal("SmallBlock", nearer.objectTag);

        Press(KeyCode.Tab);
        Engine.Run(1f);
        Assert.False(phone.isControllerActive());
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
    }

    AudioClip Clip(string field) => Get<AudioClip>(moodAudio, field);

    [Fact]
    public void BreakingAGlassSphereShowsWhatItHidesAndMendingRestoresIt()
    {
        ObjectAbilities glass = Thing("Brittle", new Vector3(0, 0, -12));
        // One sphere lives on the glass object itself with an icon. The other is separate with no
        // icon, and its key's local position is still (3, 0, 0) after the first frame.
        var sphere = glass.gameObject.AddComponent<HideInGlassSphere>();
        sphere.glassSphere = glass;
        sphere.hiddenObject = Make("Treasure");
        sphere.icon = Make("Icon");
        var bare = Make("BareSphere").AddComponent<HideInGlassSphere>();
        bare.glassSphere = glass;
        bare.hiddenObject = Make("Key");
        bare.hiddenObject.transform.localPosition = new Vector3(3, 0, 0);
        Engine.Step(Dt);
        Assert.False(sphere.hiddenObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), bare.hiddenObject.transform.localPosition);

        Press(KeyCode.Tab);
        Engine.Run(0.5f);
        Assert.Equal("Glass", Get<Text>(phone, "abilityNameText").text);
        // E with a click breaks the glass: the broken piece shows, the break clip plays on the
        // glass's own audio source, the treasure appears and the icon hides. Q with a click then
        // mends it.
        Press(KeyCode.E);
        Press(KeyCode.Mouse0);
        Assert.True(glass.GetIsBroken());
        Assert.True(glass.breakObjectLeft.activeSelf);
        Assert.Contains(glass.glassBreakSound, glass.gameObject.GetComponent<AudioSource>().played.Select(p => p.clip));
        Assert.True(sphere.hiddenObject.activeSelf);
        Assert.False(sphere.icon.activeSelf);

        Press(KeyCode.Q);
        Press(KeyCode.Mouse0);
        Assert.False(glass.GetIsBroken());
        Assert.True(glass.makeObject.activeSelf);
    }

    [Fact]
    public void ObjectsNearTheControllerShowTheirIndicatorAndTheTabHint()
    {
        // The detector is a trigger child of the player scaled by 10, so a block at z 4 counts as
        // near and one at z 30 does not. Each move gets 0.1 s before the check.
        var detector = Make("Detector", player);
        detector.transform.localScale = new Vector3(10, 10, 10);
        detector.AddComponent<Collider>().isTrigger = true;
        detector.AddComponent<DetectObjectController>().rc_ref = phone;
        ObjectAbilities block = Thing("SmallBlock", new Vector3(0, 0, 30));
        Engine.Run(0.1f);
        Assert.False(phone.tabHotkey.activeSelf);

        block.transform.position = new Vector3(0, 0, 4);
        Engine.Run(0.1f);
        Assert.True(block.onIndicator);
        Assert.True(phone.tabHotkey.activeSelf);

        block.transform.position = new Vector3(0, 0, 30);
        Engine.Run(0.1f);
        Assert.False(block.onIndicator);
        Assert.False(phone.tabHotkey.activeSelf);
    }

    [Fact]
    public void AnAbilityIconHidesWhenThePlayerTakesIt()
    {
        var icon = Make("AbilityIcon");
        icon.transform.position = new Vector3(0, 0, 5);
        icon.AddComponent<Collider>().isTrigger = true;
        var taken = icon.AddComponent<IconAbilityCollider>();
        taken.child = Make("IconModel", icon);
        // The model shows after the first frame and hides once the player stands inside the icon's
        // trigger.
        Engine.Step(Dt);
        Assert.True(taken.child.activeSelf);
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Step(Dt);
        Assert.False(taken.child.activeSelf);
    }
}
