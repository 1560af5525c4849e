/*
 * Drives the button, gate and level 2 finale components frame by frame and checks the objects they
 * switch, the rotations and positions they reach and the clips they play. The constructor places a
 * collider-bearing player on layer 15 far out at z = -50, plus an SFX manager whose AudioSource
 * keeps a played list. Each test builds pads and targets, moves the player or blocks onto or off
 * pads, steps or runs the engine, and then asserts on activeSelf flags, localRotation, positions
 * and played clips. xUnit creates a new class instance for each test, so every test gets its own
 * player and SFX manager.
 */
using System.Linq;
using Borealis;
using Xunit;

/// <summary>Pressure buttons and gates, colour buttons, the level 2 power buttons and final sequence, by trigger overlaps.</summary>
public class ButtonsTests : Frames
{
    GameObject player;
    SFXManager sfx;

    public ButtonsTests()
    {
        player = Make("Player");
        // Layer 15 is the Player entry in the LayerMask name table, so masks built with
        // GetMask("Player") include this object.
        player.layer = 15;
        player.AddComponent<Collider>();
        // At z = -50 the player overlaps none of the pads the tests place on the z = 0 line, so
        // nothing is triggered until a test moves it.
        player.transform.position = new Vector3(0, 0, -50);
        sfx = Make("SFX").AddComponent<SFXManager>();
        // The tests count clips in this source's played list, so every SFX played through the
        // manager must go to this source.
        sfx.sfxSource = sfx.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Places a trigger box at the given point, adds the component T to it and returns that
    /// component for wiring.
    /// </summary>
    T Pad<T>(Vector3 at) where T : MonoBehaviour, new()
    {
        var pad = Make(typeof(T).Name);
        pad.transform.position = at;
        pad.AddComponent<Collider>().isTrigger = true;
        return Fill(pad.AddComponent<T>());
    }

    /// <summary>
    /// The block starts inactive at z = 50, away from every pad, so it cannot press anything until
    /// a test activates it and moves it. A colour, when given, becomes the tag on a BlockCheck;
    /// with null there is no BlockCheck at all.
    /// </summary>
    GameObject BigBlock(string colour = null)
    {
        var block = Make("Block");
        block.AddComponent<Collider>();
        block.transform.position = new Vector3(0, 0, 50);
        var abilities = Fill(block.AddComponent<ObjectAbilities>());
        abilities.objectTag = "BigBlock";
        abilities.bigBlockScaleF = 1f;
        block.SetActive(false);
        if (colour != null) block.AddComponent<BlockCheck>().BlockTag = colour;
        return block;
    }

    [Fact]
    public void APressureButtonHoldsTheGateOpenUntilTheLastOneLeaves()
    {
        var gate = Fill(Make("Gate").AddComponent<GateController>());
        gate.sfxManager = sfx;
        gate.gateLeftTargetRotation = new Vector3(0, 90, 0);
        var button = Pad<ButtonCollision>(new Vector3(0, 0, 0));
        button.gateController = gate;
        button.sfxManager = sfx;
        GameObject block = BigBlock();
        var small = Make("Small");
        small.AddComponent<Collider>();
        small.transform.position = new Vector3(0, 0, 40);
        Engine.Step(Dt);

        small.transform.position = Vector3.zero;
        // With the default unit scale, Physics.Overlap counts boxes as overlapping when their
        // centres are less than 0.5 + 0.5 = 1 apart on every axis. The player at z = 0.2 and the
        // small object at the centre therefore both sit on the pad.
        player.transform.position = new Vector3(0, 0, 0.2f);
        Engine.Step(Dt);
        Assert.True(button.pressedButton.activeSelf);
        // Straight after the press one wall collider is off while the second is still on.
        Assert.False(gate.wallCollider.activeSelf);
        Assert.True(gate.wallCollider2.activeSelf);
        block.SetActive(true);
        block.transform.position = new Vector3(0, 0, -0.2f);
        // Three seconds with the block also on the pad turn the left gate to within 10 degrees of
        // its 90-degree target.
        Engine.Run(3f);
        Assert.InRange(gate.gateLeft.localRotation.y, 80f, 90f);

        // The player and the small object leave, but the block stays, so the button is expected to
        // remain pressed.
        player.transform.position = new Vector3(0, 0, -50);
        small.transform.position = new Vector3(0, 0, 40);
        Engine.Step(Dt);
        Assert.True(button.pressedButton.activeSelf);
        // The block is the last to leave. After 3 s the button is released, the wall collider is
        // back and the gate has swung to within 10 degrees of 0.
        block.transform.position = new Vector3(0, 0, 50);
        Engine.Run(3f);
        Assert.False(button.pressedButton.activeSelf);
        Assert.True(gate.wallCollider.activeSelf);
        Assert.InRange(gate.gateLeft.localRotation.y, 0f, 10f);
        // Three objects arrive and leave, yet each of these three clips must appear exactly once.
        // The press sound plays only on the first arrival, and the closing sound plays only when
        // the pad empties.
        var clips = sfx.sfxSource.played.Select(p => p.clip).ToList();
        Assert.Equal(1, clips.Count(c => c == gate.goalAchievedClip));
        Assert.Equal(1, clips.Count(c => c == button.buttonPressClip));
        Assert.Equal(1, clips.Count(c => c == gate.gateClosingClip));
    }

    [Fact]
    public void AGateOpensWhenEnoughButtonsArePressedAndAColourButtonTakesOnlyItsColour()
    {
        var gate = Fill(Make("Gate").AddComponent<MultiButtonGateController>());
        gate.sfxManager = sfx;
        // With two pads required, one pressed pad alone must leave the gate unmoved.
        gate.requiredButtonCount = 2;
        var plain = Pad<MultiButton>(new Vector3(0, 0, 0));
        plain.gateController = gate;
        plain.sfxManager = sfx;
        var colour = Pad<MultiColorButton>(new Vector3(10, 0, 0));
        colour.gateController = gate;
        colour.sfxManager = sfx;
        colour.BlockA = true;
        // All three blocks start inactive at z = 50. One is tagged BlockB, one is tagged BlockA
        // and one has no BlockCheck.
        GameObject wrong = BigBlock("BlockB"), right = BigBlock("BlockA"), colourless = BigBlock();
        Engine.Step(Dt);

        player.transform.position = Vector3.zero;
        Engine.Run(1f);
        Assert.True(plain.pressedButton.activeSelf);
        // An exact 0 shows the gate has not begun to turn while only one of its two required pads
        // is pressed.
        Assert.Equal(0f, gate.gateLeft.localRotation.y);

        wrong.SetActive(true);
        wrong.transform.position = new Vector3(10, 0, 0);
        colourless.SetActive(true);
        colourless.transform.position = new Vector3(10, 0, 0);
        Engine.Run(1f);
        // Neither the BlockB block nor the untagged block presses the BlockA pad, even though both
        // overlap it.
        Assert.False(colour.pressedButton.activeSelf);
        Assert.Equal(0f, gate.gateLeft.localRotation.y);

        // These blocks leave by being deactivated rather than moved away.
        wrong.SetActive(false);
        colourless.SetActive(false);
        right.SetActive(true);
        right.transform.position = new Vector3(10, 0, 0);
        Engine.Run(3f);
        Assert.True(colour.pressedButton.activeSelf);
        Assert.InRange(gate.gateLeft.localRotation.y, 80f, 90f);

        // Once the player steps off, only the colour pad is held, one short of the required count,
        // so the gate closes even though that pad stays pressed.
        player.transform.position = new Vector3(0, 0, -50);
        Engine.Run(3f);
        Assert.InRange(gate.gateLeft.localRotation.y, 0f, 10f);
    }

    [Fact]
    public void FourPowerButtonsLightTheirAreasAndRunTheFinale()
    {
        var buttons = new PowerButton[4];
        // The pads are 20 apart along x, so standing on one overlaps no other.
        for (int i = 0; i < 4; i++) buttons[i] = Pad<PowerButton>(new Vector3(20 * i, 0, 0));
        var manager = Fill(Make("PowerButtonManager").AddComponent<PowerButtonManager>());
        manager.sfxManager = sfx;
        var lights = Fill(Make("Lights").AddComponent<LightManager>());
        // The manager and the light manager are given the same four button components.
        manager.button1 = lights.button1 = buttons[0];
        manager.button2 = lights.button2 = buttons[1];
        manager.button3 = lights.button3 = buttons[2];
        manager.button4 = lights.button4 = buttons[3];
        manager.FinalSeq.SetActive(false);
        lights.area1CeilingLight1.SetActive(false);
        lights.area2CeilingLight2.SetActive(false);
        var zap = Make("Zap").AddComponent<ElectricityZapAudio>();
        zap.zapClip = new AudioClip();
        // With no button pressed, 7.5 s must already produce at least one zap.
        Engine.Run(7.5f);
        Assert.NotEmpty(zap.gameObject.GetComponent<AudioSource>().played);

        player.transform.position = buttons[0].transform.position;
        Engine.Step(Dt);
        Engine.Step(Dt);
        Assert.True(lights.area1CeilingLight1.activeSelf);
        Assert.True(lights.button1LED.activeSelf);
        // The press clip is looked for on the button's own audio source, not on the SFX manager.
        Assert.Contains(buttons[0].buttonPressClip, buttons[0].audioSource.played.Select(p => p.clip));
        bool flickered = false;
        // Each of 80 frames is sampled. Area 2's light must come on at least once while its own
        // button is still unpressed.
        for (int i = 0; i < 80; i++)
        {
            Engine.Step(Dt);
            flickered |= lights.area2CeilingLight2.activeSelf;
        }
        Assert.True(flickered);
        Assert.False(manager.FinalSeq.activeSelf);

        foreach (int i in new[] { 1, 2, 3 })
        {
            player.transform.position = buttons[i].transform.position;
            Engine.Step(Dt);
            Engine.Step(Dt);
        }
        Assert.True(manager.FinalSeq.activeSelf);
        // Zaps are counted once the finale is active. Equality at the end means none played during
        // the next 14.1 s.
        int zaps = zap.gameObject.GetComponent<AudioSource>().played.Count;
        Engine.Run(6.1f);
        Assert.True(manager.Chains.activeSelf == false);
        Engine.Run(8f);
        // The lid and the crystal must settle at y = 15 and y = -1, to two decimal places.
        Assert.Equal(15f, manager.Lid.transform.position.y, 2);
        Assert.Equal(-1f, manager.Crystal.transform.position.y, 2);
        Assert.Contains(manager.LevelComplete, sfx.sfxSource.played.Select(p => p.clip));
        Assert.Equal(zaps, zap.gameObject.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void TheLevel2FinalSequenceRunsItsLightsAndGivesTheCameraBack()
    {
        var sequence = Make("FinalSequence");
        sequence.AddComponent<AudioListener>();
        var final = Fill(sequence.AddComponent<Level2FinalSequence>());
        var listener = final.PlayerCamera.AddComponent<AudioListener>();
        Engine.Step(Dt);
        // After the first frame the sequence camera is the main camera and player movement is off.
        Assert.Same(final.SequenceCamera, SceneManager.mainCamera);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.False(final.Light1On.activeSelf);

        // The timeline is checked cumulatively. By 2.2 s the fourth light is on. By 6.2 s the
        // camera sits at CameraPos and the ding has played. By 14.2 s the camera, listener,
        // movement, pause and HUD are handed back.
        Engine.Run(2.2f);
        Assert.True(final.Light4On.activeSelf);
        Engine.Run(4f);
        Assert.Equal(final.CameraPos, final.SequenceCamera.transform.localPosition);
        Assert.Contains(final.DingSound, final.Light2On.GetComponent<AudioSource>().played.Select(p => p.clip));
        Engine.Run(8f);
        Assert.Same(final.MainCamera, SceneManager.mainCamera);
        Assert.Same(listener, AudioListener.current);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.True(GlobalSettings.canPause);
        Assert.True(final.HUD.activeSelf);
    }
}
