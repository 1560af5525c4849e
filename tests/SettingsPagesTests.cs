/*
 * Drives the audio and graphics pages of a built StartScene with arrow keys, Escape, Return and
 * simulated slider drags. It checks the volume and gamma values written to GlobalSettings,
 * AudioManager and SceneManager, and the text shown for them. The constructor clears the static
 * used flags of SliderControl and GraphicsSliderControl before building, because static fields
 * outlive each test instance. It also hides mainGroup, so only the page a test activates is live.
 */
using Borealis;
using Xunit;

/// <summary>The audio and graphics pages of the start scene, with the sliders a scene gives them.</summary>
public class SettingsPagesTests : Frames
{
    StartScene scene;

    public SettingsPagesTests()
    {
        SliderControl.used = false;
        GraphicsSliderControl.used = false;
        scene = StartScene.Build();
        scene.mainGroup.SetActive(false);
    }

    /// <summary>
    /// Adds a slider under page, with a Handle child as its drag object. At full volume that handle
    /// starts at local x = 1.
    /// </summary>
    Slider MakeSlider(GameObject page)
    {
        var slider = Make("Slider", page).AddComponent<Slider>();
        slider.drag = Make("Handle", slider.gameObject);
        return slider;
    }

    /// <summary>Clicks the slider, then moves the mouse across by dx over a few frames.</summary>
    static void Drag(System.Action click, float dx)
    {
        // The mouse starts at the viewport centre for the click. Two frames pass before and after
        // the move, so the drag is stepped on both sides of it.
        Input.mouseViewportPosition = new Vector2(0.5f, 0.5f);
        click();
        Engine.Step(Dt);
        Engine.Step(Dt);
        Input.mouseViewportPosition = new Vector2(0.5f + dx, 0.5f);
        Engine.Step(Dt);
        Engine.Step(Dt);
    }

    [Fact]
    public void ArrowsStepTheSelectedVolumeWithinZeroAndHundred()
    {
        scene.audio.SetActive(true);
        var audio = scene.audio.GetComponent<AudioSettingsManager>();
        Engine.Step(Dt);
        // After the first DownArrow the arrows act on master volume: Left lowers it by 5 to 95,
        // and two presses of Right stop at 100.
        Press(KeyCode.DownArrow);

        Press(KeyCode.LeftArrow);
        Assert.Equal("95", audio.MasterNum.text);
        Assert.Equal(0.95f, AudioManager.masterVolume, 3);
        Press(KeyCode.RightArrow);
        Press(KeyCode.RightArrow);
        Assert.Equal(100, GlobalSettings.masterVolume);

        // The next DownArrow reaches music. With musicVolume already 0, Left keeps it at 0.
        Press(KeyCode.DownArrow);
        GlobalSettings.musicVolume = 0;
        Press(KeyCode.LeftArrow);
        Assert.Equal("0", audio.MusicNum.text);
        Assert.Equal(0f, AudioManager.musicVolume);

        Press(KeyCode.Escape);
        Assert.Equal("SettingsMenu", scene.ActivePages());
    }

    [Fact]
    public void DraggingAVolumeSliderSetsItAndBlocksTheOthers()
    {
        var audio = scene.audio.GetComponent<AudioSettingsManager>();
        var music = audio.Music.AddComponent<AudioButtons>();
        music.mgr = audio;
        music.menuNum = 1;
        music.slider = MakeSlider(scene.audio);
        var sfx = audio.SFX.AddComponent<AudioButtons>();
        sfx.mgr = audio;
        sfx.menuNum = 2;
        sfx.slider = MakeSlider(scene.audio);
        scene.audio.SetActive(true);
        Engine.Step(Dt);
        Assert.Equal(1f, music.slider.drag.transform.localPosition.x);

        // Both sliders are clicked in the same frame, but only music takes the drag. Moving half
        // the viewport left takes music from 100 to 75 and leaves sfx at 100.
        Drag(() => { music.OnClickSlider(); sfx.OnClickSlider(); }, -0.5f);
        Assert.Equal(75, GlobalSettings.musicVolume);
        Assert.Equal("75", audio.MusicNum.text);
        Assert.Equal(0.75f, AudioManager.musicVolume, 3);
        Assert.False(sfx.slider.isDragging);
        Assert.Equal(100, GlobalSettings.sfxVolume);

        // Hovering sfx while the music slider is still held ignores LeftArrow. After a Mouse0
        // frame the shared used flag is clear, and the same key lowers sfx to 95.
        sfx.OnHover();
        Engine.Step(Dt, KeyCode.LeftArrow);
        Assert.Equal(100, GlobalSettings.sfxVolume);
        Engine.Step(Dt);
        Engine.Step(Dt, KeyCode.Mouse0);
        Engine.Step(Dt);
        Assert.False(SliderControl.used);
        sfx.OnHover();
        Press(KeyCode.LeftArrow);
        Assert.Equal(95, GlobalSettings.sfxVolume);
    }

    [Fact]
    public void GraphicsSetsTheWindowModeAndLeavesOnlyFromBack()
    {
        scene.graphics.SetActive(true);
        var graphics = scene.graphics.GetComponent<GraphicsSettingsManager>();
        Engine.Step(Dt);
        // After UpArrow, Left selects windowed mode and Right selects fullscreen. Another UpArrow
        // plus Return stays on the page, while hovering and releasing Back returns to
        // SettingsMenu.
        Press(KeyCode.UpArrow);
        Press(KeyCode.LeftArrow);
        Assert.False(WindowManager.fullScreen);
        Assert.Equal("Windowed >", graphics.ModeText.text);
        Press(KeyCode.RightArrow);
        Assert.True(WindowManager.fullScreen);

        Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        Assert.Equal("Graphics", scene.ActivePages());

        var back = graphics.Back.AddComponent<GraphicsButtons>();
        back.mgr = graphics;
        back.menuNum = 2;
        back.OnHover();
        back.OnRelease();
        Assert.Equal("SettingsMenu", scene.ActivePages());
    }

    [Fact]
    public void DraggingTheGammaSliderSetsGamma()
    {
        var graphics = scene.graphics.GetComponent<GraphicsSettingsManager>();
        var gamma = graphics.Gamma.AddComponent<GraphicsButtons>();
        gamma.mgr = graphics;
        gamma.menuNum = 1;
        gamma.slider = MakeSlider(scene.graphics);
        scene.graphics.SetActive(true);
        Engine.Step(Dt);
        Assert.Equal("2.2", graphics.GammaText.text);

        // From the starting 2.2, dragging half the viewport right raises gamma by 2.5 to 4.7,
        // shown with one decimal. Releasing the slider clears GraphicsSliderControl.used.
        Drag(gamma.OnClickSlider, 0.5f);
        Assert.Equal(4.7f, GlobalSettings.gamma, 3);
        Assert.Equal("4.7", graphics.GammaText.text);
        Assert.Equal(4.7f, SceneManager.gamma, 3);
        gamma.OnReleaseSlider();
        Assert.False(GraphicsSliderControl.used);
    }
}
