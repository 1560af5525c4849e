/*
 * Builds small hand-wired scenes for the pause menu, its back-to-main-menu confirm and the timed
 * screens. It checks them with key presses, Engine.Run time and direct button calls. BuildPause
 * creates four pages inactive and gives the pause menu, the confirm and the PauseManager one
 * shared audio source and references to each other. The timed facts read alpha values, positions
 * and the active scene name at chosen times, so each screen's timing has to fit the times in these
 * asserts.
 */
using Borealis;
using Xunit;

/// <summary>The pause menu and its confirm, the credits, the splash and fade-in screens, the walk-in buttons and AtStart.</summary>
public class PauseAndScreensTests : Frames
{
    static readonly AudioClip Clip = new AudioClip();

    GameObject pauseMenu, settingsBG, howToPlay, confirm;
    PauseManager pauseManager;

    void BuildPause()
    {
        var sound = Make("Sound").AddComponent<AudioSource>();
        settingsBG = Make("SettingsBG");
        howToPlay = Make("HowToPlay");
        confirm = Make("BackToMainMenuConfirm");
        pauseMenu = Make("PauseMenu");
        // Starting every page inactive means the first Escape is what shows the pause menu and its
        // background.
        foreach (var page in new[] { settingsBG, howToPlay, confirm, pauseMenu }) page.SetActive(false);

        var menu = pauseMenu.AddComponent<PauseMenuSettingsManager>();
        menu.Resume = Make("Resume", pauseMenu);
        menu.HowToPlay = Make("HowToPlayRow", pauseMenu);
        menu.Graphics = Make("GraphicsRow", pauseMenu);
        menu.Audio = Make("AudioRow", pauseMenu);
        menu.Quit = Make("QuitRow", pauseMenu);
        menu.Arrow1 = Make("Arrow1", pauseMenu);
        menu.Arrow2 = Make("Arrow2", pauseMenu);
        menu.SettingsBG = settingsBG;
        menu.HowToPlayUI = howToPlay;
        menu.GraphicsUI = Make("Graphics");
        menu.AudioUI = Make("Audio");
        menu.BackToMainMenuConfirmUI = confirm;
        menu.audioSource = sound;

        var yesNo = confirm.AddComponent<BackToMainMenuConfirmManager>();
        yesNo.Yes = Make("Yes", confirm);
        yesNo.No = Make("No", confirm);
        yesNo.Arrow1 = Make("Arrow1", confirm);
        yesNo.Arrow2 = Make("Arrow2", confirm);
        yesNo.SettingsUI = pauseMenu;
        yesNo.audioSource = sound;

        pauseManager = Make("PauseManager").AddComponent<PauseManager>();
        pauseManager.settingsUI = pauseMenu;
        pauseManager.settingsBG = settingsBG;
        pauseManager.audioSource = sound;
        pauseManager.pauseSound = Clip;
        // Both menus get the same PauseManager that the Escape key drives.
        menu.pauseManager = yesNo.pauseManager = pauseManager;
        Engine.Step(Dt);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        BuildPause();
        // Pausing sets the global pause flag and a time scale of 0; the second Escape restores 1
        // and hides the menu.
        Press(KeyCode.Escape);
        Assert.True(GlobalSettings.pauseOn);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pauseMenu.activeSelf && settingsBG.activeSelf);

        Press(KeyCode.Escape);
        Assert.False(GlobalSettings.pauseOn);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pauseMenu.activeSelf);

        Press(KeyCode.Escape);
        Assert.True(GlobalSettings.pauseOn);

        // A button left at its default menuNum acts as resume. After its release and a frame, a
        // single Escape pauses again, so the key's toggle stays in step with the button.
        var resume = Make("ResumeButton").AddComponent<PauseMenuSettingsButtons>();
        resume.mgr = pauseMenu.GetComponent<PauseMenuSettingsManager>();
        resume.OnHover();
        resume.OnRelease();
        Engine.Step(Dt);
        Assert.False(GlobalSettings.pauseOn);
        Press(KeyCode.Escape);
        Assert.True(GlobalSettings.pauseOn);
    }

    [Fact]
    public void EscapeIsIgnoredWhilePausingIsOff()
    {
        BuildPause();
        // With canPause off, Escape neither sets the flag nor shows the menu.
        GlobalSettings.canPause = false;
        Press(KeyCode.Escape);
        Assert.False(GlobalSettings.pauseOn);
        Assert.False(pauseMenu.activeSelf);
    }

    [Fact]
    public void PauseMenuOpensAPageAndTheBackToMainMenuConfirm()
    {
        BuildPause();
        Press(KeyCode.Escape);
        // menuNum 1 opens the how-to-play page in place of the pause menu.
        var howTo = Make("HowToPlayButton").AddComponent<PauseMenuSettingsButtons>();
        howTo.mgr = pauseMenu.GetComponent<PauseMenuSettingsManager>();
        howTo.menuNum = 1;
        howTo.OnHover();
        howTo.OnRelease();
        Assert.True(howToPlay.activeSelf);
        Assert.False(pauseMenu.activeSelf);

        // The page is closed and the menu reopened by hand before the keyboard path is tried. Down
        // then Return reaches the confirm, and Escape returns from it to the pause menu.
        howToPlay.SetActive(false);
        pauseMenu.SetActive(true);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Assert.True(confirm.activeSelf);

        Press(KeyCode.Escape);
        Assert.True(pauseMenu.activeSelf);
        Assert.False(confirm.activeSelf);

        // Yes loads startscene.sc and also clears the pause flag and sets the time scale back to
        // 1.
        var yes = Make("YesButton").AddComponent<MainMenuConfirmButtons>();
        yes.mgr = confirm.GetComponent<BackToMainMenuConfirmManager>();
        yes.OnHover();
        yes.OnRelease();
        Assert.Equal("startscene.sc", SceneManager.activeScene);
        Assert.False(GlobalSettings.pauseOn);
        Assert.Equal(1f, Time.timeScale);
    }

    CreditsPanner Credits()
    {
        var credits = Make("Credits").AddComponent<CreditsPanner>();
        credits.startPos = new Vector3(0, 0, 0);
        credits.endPos = new Vector3(0, 30, 0);
        credits.BlackScreen = Make("Black").AddComponent<SpriteRenderer>();
        return credits;
    }

    [Fact]
    public void CreditsFadeInPanFadeOutAndReturnToTheStart()
    {
        CreditsPanner credits = Credits();
        // With a pan from y 0 to y 30, the trace runs as follows. The black screen is clear by 1.6
        // s and the credits are between y 13 and 17 at 3.1 s. There is no scene change yet at 4.7
        // s. By 6.3 s the screen is fully black and startscene.sc is loaded.
        Engine.Run(1.6f);
        Assert.Equal(0f, credits.BlackScreen.color.a);
        Engine.Run(1.5f);
        Assert.InRange(credits.transform.localPosition.y, 13f, 17f);
        Engine.Run(1.6f);
        Assert.Null(SceneManager.activeScene);
        Engine.Run(1.6f);
        Assert.Equal(1f, credits.BlackScreen.color.a);
        Assert.Equal("startscene.sc", SceneManager.activeScene);
    }

    [Fact]
    public void EnterSkipsTheCreditsToTheFadeOut()
    {
        CreditsPanner credits = Credits();
        // Enter at 0.75 s skips the pan: startscene.sc loads within 0.8 s and the credits never
        // leave y 0.
        Engine.Run(0.75f);
        Press(KeyCode.Enter);
        Engine.Run(0.8f);
        Assert.Equal("startscene.sc", SceneManager.activeScene);
        Assert.Equal(0f, credits.transform.localPosition.y);
    }

    SplashScreen Splash()
    {
        var splash = Make("Splash").AddComponent<SplashScreen>();
        splash.TeamLogo = Make("Team");
        splash.MirerelLogo = Make("Mirerel");
        splash.FmodLogo = Make("Fmod");
        foreach (var logo in new[] { splash.TeamLogo, splash.MirerelLogo, splash.FmodLogo }) logo.AddComponent<SpriteRenderer>();
        return splash;
    }

    [Fact]
    public void SplashShowsTheLogosInTurnThenTheStartScene()
    {
        SplashScreen splash = Splash();
        // The logos come up in an order unlike their assignment. The second one assigned is at
        // full alpha at 2 s, the third at 7 s with the second gone, and the first by 12 s. The
        // start scene loads between 12 and 14 s.
        Engine.Run(2f);
        Assert.Equal(1f, splash.MirerelLogo.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, splash.FmodLogo.GetComponent<SpriteRenderer>().color.a);
        Engine.Run(5f);
        Assert.Equal(0f, splash.MirerelLogo.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, splash.FmodLogo.GetComponent<SpriteRenderer>().color.a);
        Engine.Run(5f);
        Assert.Equal(1f, splash.TeamLogo.GetComponent<SpriteRenderer>().color.a);
        Assert.Null(SceneManager.activeScene);
        Engine.Run(2f);
        Assert.Equal("startscene.sc", SceneManager.activeScene);
    }

    [Fact]
    public void ASkipKeyShortensTheSplash()
    {
        Splash();
        // Space at the start brings the start scene in by 2.2 s instead of 14.
        Press(KeyCode.Space);
        Engine.Run(2.2f);
        Assert.Equal("startscene.sc", SceneManager.activeScene);
    }

    [Fact]
    public void FadeinScreenTakesTheOverlayFromOpaqueToClear()
    {
        var fade = Make("Fade").AddComponent<FadeinScreen>();
        fade.Overlay = Make("Overlay");
        var overlay = fade.Overlay.AddComponent<SpriteRenderer>();
        // The overlay's alpha is about 0.5 after half a second and 0 by 1.1 s, roughly a
        // one-second fade from opaque.
        Engine.Run(0.5f);
        Assert.InRange(overlay.color.a, 0.45f, 0.55f);
        Engine.Run(0.6f);
        Assert.Equal(0f, overlay.color.a);
    }

    [Fact]
    public void WalkingOntoTheButtonsStartsTheGameOrQuits()
    {
        var player = Make("Player");
        player.AddComponent<Collider>();
        var start = Make("StartButton").AddComponent<StartButton>();
        start.loadingScreen = start.gameObject.AddComponent<SpriteRenderer>();
        start.gameObject.AddComponent<Collider>().isTrigger = true;
        start.transform.position = new Vector3(5, 0, 0);
        var exit = Make("ExitButton").AddComponent<ExitButton>();
        exit.blackScreen = exit.gameObject.AddComponent<SpriteRenderer>();
        exit.gameObject.AddComponent<Collider>().isTrigger = true;
        exit.transform.position = new Vector3(-5, 0, 0);
        // Two seconds with the player away from both trigger buttons change nothing. Standing in
        // the start trigger shows the loading screen fully and loads untitled within 4.2 s.
        // Standing in the exit trigger sets the quit flag within 1.1 s.
        Engine.Run(2f);
        Assert.Null(SceneManager.activeScene);

        player.transform.position = new Vector3(5, 0, 0);
        Engine.Run(4.2f);
        Assert.Equal(1f, start.loadingScreen.color.a);
        Assert.Equal("untitled", SceneManager.activeScene);
        Assert.False(SceneManager.quit);

        player.transform.position = new Vector3(-5, 0, 0);
        Engine.Run(1.1f);
        Assert.True(SceneManager.quit);
    }

    [Fact]
    public void AtStartSetsTheObjectsActiveStateFromItsFlag()
    {
        // The flag is false unless set, which deactivates the object on its first frame.
        var off = Make("Off").AddComponent<AtStart>();
        var on = Make("On").AddComponent<AtStart>();
        on.atStart = true;
        Engine.Step(Dt);
        Assert.False(off.gameObject.activeSelf);
        Assert.True(on.gameObject.activeSelf);
    }
}
