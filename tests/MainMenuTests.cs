/*
 * Drives the start scene's menus as a player would. xUnit makes a fresh instance for each fact, so
 * the constructor rebuilds the scene and steps one frame before any input. Keys move a numbered
 * selection that Return acts on, and direct OnHover and OnRelease calls stand in for mouse clicks.
 * The main check is the page names that ActivePages reports after each step.
 */
using Borealis;
using Xunit;

/// <summary>The start scene's pages, built by the start itself, driven by keys and by the engine's button calls.</summary>
public class MainMenuTests : Frames
{
    StartScene scene;

    public MainMenuTests()
    {
        scene = StartScene.Build();
        Engine.Step(Dt);
    }

    [Fact]
    public void StartMovesTheCameraFadesAndTurnsTheIntroOn()
    {
        // Up from the unselected state gives entry 0. Return then swaps the main camera to the
        // clone at once, and the clone reaches its spot within three seconds. The intro turns on
        // only between three and 6.5 seconds, with the black screen clear.
        Press(KeyCode.UpArrow);
        Assert.Equal(0, scene.menu.GetMenuNum());

        Press(KeyCode.Return);
        Assert.Same(scene.cameraClone, SceneManager.mainCamera);
        Engine.Run(3f);
        Assert.True(Vector3.Distance(new Vector3(-12.98f, -7.13f, -7.56f), scene.cameraClone.transform.localPosition) < 0.1f);
        Assert.False(scene.intro.activeSelf);

        Engine.Run(3.5f);
        Assert.True(scene.intro.activeSelf);
        Assert.Equal(0f, scene.menu.BlackScreen.color.a);
    }

    [Fact]
    public void SelectionWrapsBothWaysAndReturnWithNothingSelectedDoesNothing()
    {
        Press(KeyCode.Return);
        Assert.Equal("MainMenu", scene.ActivePages());
        Assert.Same(scene.camera, SceneManager.mainCamera);

        // Down from no selection gives the last entry, 3, and Up from 3 wraps round to 0, which
        // puts the first arrow at the start row's height plus offset.
        Press(KeyCode.DownArrow);
        Assert.Equal(3, scene.menu.GetMenuNum());
        Press(KeyCode.UpArrow);
        Assert.Equal(0, scene.menu.GetMenuNum());
        Assert.Equal(scene.menu.startGame.transform.localPosition.y + scene.menu.offset, scene.menu.Arrow1.transform.localPosition.y);
    }

    [Fact]
    public void AClickOnCreditsSwitchesScene()
    {
        var credits = scene.menu.credits.GetComponent<MainMenuButtons>();
        // The hover comes before the release, as for every button click in these tests.
        credits.OnHover();
        credits.OnRelease();
        Assert.Equal("credits", SceneManager.activeScene);
    }

    [Fact]
    public void QuitConfirmYesQuitsAndEscapeGoesBack()
    {
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal("SettingsBG, QuitConfirm", scene.ActivePages());

        Press(KeyCode.Escape);
        Assert.Equal("MainMenu", scene.ActivePages());
        Assert.False(SceneManager.quit);

        // The Yes button is built here and bound to the quit confirm page's manager, and its
        // release sets the quit flag.
        Press(KeyCode.Return);
        var button = Make("YesButton").AddComponent<QuitConfirmButtons>();
        button.mgr = scene.quitConfirm.GetComponent<QuitConfirmManager>();
        button.OnHover();
        button.OnRelease();
        Assert.True(SceneManager.quit);
    }

    [Fact]
    public void SettingsOpensEachPageAndComesBack()
    {
        // Two Ups give entry 1, settings; inside it, one Up and Return opens how-to-play.
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        Assert.Equal("SettingsBG, SettingsMenu", scene.ActivePages());

        Press(KeyCode.UpArrow);
        Press(KeyCode.Return);
        Assert.Equal("SettingsBG, HowToPlay", scene.ActivePages());
        Press(KeyCode.Escape);
        Assert.Equal("SettingsBG, SettingsMenu", scene.ActivePages());

        var hub = scene.settingsMenu.GetComponent<MainMenuSettingsManager>();
        var graphics = Make("GraphicsButton").AddComponent<MainMenuSettingsButtons>();
        graphics.mgr = hub;
        graphics.menuNum = 1;
        graphics.OnHover();
        graphics.OnRelease();
        Assert.Equal("SettingsBG, Graphics", scene.ActivePages());
        Press(KeyCode.Escape);

        // Selection 2 in the settings hub is the audio page, just as a button with menuNum 1 was
        // graphics.
        hub.SetMenuNum(2);
        Press(KeyCode.Return);
        Assert.Equal("SettingsBG, Audio", scene.ActivePages());
        Press(KeyCode.Escape);

        Press(KeyCode.Escape);
        Assert.Equal("MainMenu", scene.ActivePages());
    }

    [Fact]
    public void HowToPlayTakesReturnOnlyOnceSelected()
    {
        // Shown directly, the page starts with nothing selected, so Return is ignored until Down
        // picks a row. That row leads to the settings menu alone, without its background.
        scene.mainGroup.SetActive(false);
        scene.howToPlay.SetActive(true);
        Engine.Step(Dt);

        Press(KeyCode.Return);
        Assert.Equal("HowToPlay", scene.ActivePages());
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.Equal("SettingsMenu", scene.ActivePages());
    }
}
