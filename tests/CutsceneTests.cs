/*
 * Plays each cutscene manager frame by frame in 0.013 s steps on a player rig built in the
 * constructor. It then checks what the cutscene leaves behind: active objects, the main camera,
 * the current audio listener, GlobalSettings flags, the loaded scene and the clips recorded on
 * audio sources. Cutscene<T> creates a manager and supplies footsteps, BGM and the rig's
 * controller to the fields of those types. RunUntil advances time until a condition holds, and its
 * condition also samples subtitles or positions on every frame. Skip tests run a cutscene for a
 * few seconds, press Escape, Enter or Return, and then assert either at once or after waiting.
 */
using System;
using System.Linq;
using System.Reflection;
using Borealis;
using Xunit;

/// <summary>The cutscenes, with blank placeholders for their art, ticked by the frame loop to their end or a skip.</summary>
public class CutsceneTests : PlayerRig
{
    /// <summary>
    /// At 0.013 s per frame, a 120 s RunUntil covers at most about 9,231 frames.
    /// </summary>
    const float Step = 0.013f;

    public CutsceneTests()
    {
        BuildPlayer();
    }

    /// <summary>A cutscene on its own object, its inspector filled; the scripts it leads get blank ones too.</summary>
    T Cutscene<T>() where T : MonoBehaviour, new()
    {
        T cutscene = Make(typeof(T).Name).AddComponent<T>();
        // Only public instance fields of the three types below are given objects here. Every other
        // field is left for the Fill call that follows the loop.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType == typeof(PlayerFootsteps))
            {
                // The footsteps object carries its own AudioSource and Animator, and its
                // TargetObject points back at itself.
                GameObject steps = Make(field.Name);
                steps.AddComponent<AudioSource>();
                steps.AddComponent<Animator>();
                var footsteps = Fill(steps.AddComponent<PlayerFootsteps>());
                footsteps.TargetObject = steps;
                field.SetValue(cutscene, footsteps);
            }
            else if (field.FieldType == typeof(BGMManagerWithTransitions))
                field.SetValue(cutscene, Fill(Make(field.Name).AddComponent<BGMManagerWithTransitions>()));
            else if (field.FieldType == typeof(ThirdPersonController))
                field.SetValue(cutscene, controller);
        }
        return Fill(cutscene);
    }

    /// <summary>
    /// The condition is checked before each step, so it also serves as a once-per-frame probe. The
    /// loop stops on true or once the simulated time reaches the given seconds. Nothing is
    /// returned, so callers assert afterwards, and a timeout shows up as that assertion failing.
    /// </summary>
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += Step) Engine.Step(Step);
    }

    /// <summary>
    /// Returns true if any recorded play on the source used the clip.
    /// </summary>
    static bool Played(AudioSource source, AudioClip clip) => source.played.Any(p => p.clip == clip);

    [Fact]
    public void TheIntroPlaysItsShotsThenFadesToTheFirstLevel()
    {
        var intro = Cutscene<IntroCutSceneManager>();
        Engine.Step(Step);
        Assert.False(intro.menus.activeSelf);
        Assert.True(Played(intro.bgmObject.bgmSource, intro.BGM));
        var lines = new System.Collections.Generic.HashSet<string>();
        // Each frame adds the current subtitle to a set, so the set holds only distinct texts. The
        // loop ends when a scene load sets activeScene.
        RunUntil(() =>
        {
            lines.Add(intro.Subtitle1.text);
            return SceneManager.activeScene != null;
        }, 300f);
        Assert.Equal("untitled", SceneManager.activeScene);
        // The checks require more than 10 distinct subtitles, a fade with alpha from 0.99 to 1,
        // and more than five plays on the cutscene's source.
        Assert.True(lines.Count > 10);
        Assert.InRange(intro.CutSceneFade.color.a, 0.99f, 1f);
        Assert.True(intro.audioSource.played.Count > 5);
    }

    [Fact]
    public void EscapeSkipsTheIntro()
    {
        var intro = Cutscene<IntroCutSceneManager>();
        // After 5 s no scene is loaded yet, so the scene asserted after Escape comes from the
        // skip.
        Engine.Run(5f, Step);
        Assert.Null(SceneManager.activeScene);
        Press(KeyCode.Escape);
        Assert.Equal("untitled", SceneManager.activeScene);
    }

    NewLvl1CutsceneManager LevelOneOpening()
    {
        var opening = Cutscene<NewLvl1CutsceneManager>();
        Engine.Step(Step);
        Assert.False(opening.HUD.activeSelf);
        Assert.False(opening.PuzzleBlock1.activeSelf);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.False(GlobalSettings.canPause);
        return opening;
    }

    void AssertLevelOneIsBack(NewLvl1CutsceneManager opening)
    {
        // Waits up to 10 s for the manager's own object to switch off, then checks the level is
        // restored. The last clip on its source must be the level 1 voice line, so no cutscene
        // clip plays after it.
        RunUntil(() => !opening.gameObject.activeSelf, 10f);
        Assert.False(opening.gameObject.activeSelf);
        Assert.True(opening.HUD.activeSelf);
        Assert.True(opening.PuzzleBlock1.activeSelf && opening.OffRat.activeSelf && opening.OffDoor2.activeSelf);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.True(GlobalSettings.canPause);
        Assert.Same(opening.PlayerCamera, SceneManager.mainCamera);
        Assert.Same(opening.PlayerCamera.GetComponent<AudioListener>(), AudioListener.current);
        Assert.Equal(opening.lvl1voiceline, opening.audioSource.played.Last().clip);
    }

    [Fact]
    public void TheLevelOneOpeningPlaysThroughAndGivesTheLevelBack()
    {
        NewLvl1CutsceneManager opening = LevelOneOpening();
        bool doctorSpoke = false;
        RunUntil(() =>
        {
            doctorSpoke |= opening.Subtitle1.text != "";
            return opening.HUD.activeSelf;
        }, 120f);
        Assert.True(doctorSpoke);
        // Once the full opening has played, the cutscene's copy of the puzzle block is hidden.
        Assert.False(opening.CutscenePuzzleBlock1.activeSelf);
        AssertLevelOneIsBack(opening);
    }

    [Fact]
    public void ASkipDuringTheShotFifteenFadeStillGivesTheLevelBack()
    {
        NewLvl1CutsceneManager opening = LevelOneOpening();
        // Stops once shot15Time falls below 0.4, where the fade must be exactly opaque, so Enter
        // is pressed while the screen is faded out.
        RunUntil(() => opening.shot15Time < 0.4f, 120f);
        Assert.Equal(1f, opening.CutSceneFade.color.a);
        Press(KeyCode.Enter);
        AssertLevelOneIsBack(opening);
    }

    [Fact]
    public void EnterSkipsTheLevelOneOpeningMidway()
    {
        NewLvl1CutsceneManager opening = LevelOneOpening();
        Engine.Run(6f, Step);
        Press(KeyCode.Enter);
        // The subtitle is cleared immediately on the skip, before any further frame is run here.
        Assert.Equal("", opening.Subtitle1.text);
        AssertLevelOneIsBack(opening);
    }

    [Fact]
    public void TheOlderLevelOneOpeningGivesBackTheCameraHudAndMovement()
    {
        var opening = Cutscene<Lvl1CutsceneManager>();
        Engine.Step(Step);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.False(opening.HUD.activeSelf);
        bool shotFour = false;
        RunUntil(() =>
        {
            // Vector3 == treats positions as equal when their squared distance is below 1e-10, so
            // this catches any frame on which the manager stands at MgrPosition04.
            shotFour |= opening.transform.localPosition == opening.MgrPosition04;
            return !opening.gameObject.activeSelf;
        }, 120f);
        Assert.True(shotFour);
        Assert.Same(opening.PlayerCamera, SceneManager.mainCamera);
        Assert.True(opening.HUD.activeSelf && opening.RatToHide.activeSelf);
        Assert.False(opening.DrHollow.activeSelf || opening.Door.activeSelf || opening.Rat.activeSelf);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.True(Played(opening.audioSource, opening.voiceline4));

        // A second manager in the same test is skipped 3 s in. Right after Enter it must be
        // switched off with the HUD shown.
        var skipped = Cutscene<Lvl1CutsceneManager>();
        Engine.Run(3f, Step);
        Press(KeyCode.Enter);
        Assert.False(skipped.gameObject.activeSelf);
        Assert.True(skipped.HUD.activeSelf);
    }

    [Fact]
    public void TheLevelTwoOpeningGivesTheLevelBackAndAListenerToAPlayerCameraWithNone()
    {
        var opening = Cutscene<Lvl2CutsceneManager>();
        // The fresh PlayerCamera has no AudioListener. The end of the test asserts that one exists
        // on it and is the current listener.
        opening.PlayerCamera = Make("PlayerCamera");
        Engine.Step(Step);
        Assert.False(opening.Player.activeSelf);
        Assert.False(GlobalSettings.canPause);
        bool subtitled = false;
        RunUntil(() =>
        {
            subtitled |= opening.Subtitle1.text != "";
            return !opening.gameObject.activeSelf;
        }, 120f);
        Assert.True(subtitled);
        Assert.True(opening.Player.activeSelf && opening.HUD.activeSelf && opening.PurpleDoor.activeSelf);
        Assert.True(GlobalSettings.canPause);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.Same(opening.PlayerCamera, SceneManager.mainCamera);
        Assert.NotNull(opening.PlayerCamera.GetComponent<AudioListener>());
        Assert.Same(opening.PlayerCamera.GetComponent<AudioListener>(), AudioListener.current);
        Assert.Equal(opening.lvl2voiceline, opening.audioSource.played.Last().clip);
    }

    [Fact]
    public void EnterSkipsTheLevelTwoOpening()
    {
        var opening = Cutscene<Lvl2CutsceneManager>();
        opening.PlayerCamera.AddComponent<AudioListener>();
        Engine.Run(4f, Step);
        Press(KeyCode.Enter);
        RunUntil(() => !opening.gameObject.activeSelf, 5f);
        Assert.True(opening.Player.activeSelf);
        Assert.True(GlobalSettings.canPause);
    }

    Level3Cutscene LevelThreeOpening()
    {
        var opening = Cutscene<Level3Cutscene>();
        // The manager needs an AudioSource on its object. The countdown starts hidden, carrying a
        // Text and a CountdownTimer, so the opening can reveal it.
        opening.gameObject.AddComponent<AudioSource>();
        opening.mainCamera.AddComponent<AudioListener>();
        opening.countdown.SetActive(false);
        opening.countdown.AddComponent<Text>();
        Fill(opening.countdown.AddComponent<CountdownTimer>());
        Engine.Step(Step);
        Assert.False(GlobalSettings.canPause);
        Assert.False(opening.PlayerModel.activeSelf);
        return opening;
    }

    [Fact]
    public void TheLevelThreeOpeningEndsOnThePlayerCameraAndStartsTheCountdown()
    {
        Level3Cutscene opening = LevelThreeOpening();
        // The countdown becoming active marks the end of the opening.
        RunUntil(() => opening.countdown.activeSelf, 120f);
        Assert.True(opening.countdown.activeSelf);
        Assert.Same(opening.mainCamera, SceneManager.mainCamera);
        Assert.Same(opening.mainCamera.GetComponent<AudioListener>(), AudioListener.current);
        Assert.True(opening.PlayerModel.activeSelf && opening.RedLights.activeSelf);
        Assert.Equal(opening.lvl3voiceline, opening.gameObject.GetComponent<AudioSource>().played.Last().clip);
        // Clips from the manager's source and the door source are pooled, and each of the four
        // sounds must appear exactly once across both.
        var clips = opening.gameObject.GetComponent<AudioSource>().played.Concat(opening.DoorAudioSource.played).Select(p => p.clip).ToList();
        Assert.All(new[] { opening.DoorClosing, opening.LockClosing, opening.SwooshForward, opening.SwooshBackward }, clip => Assert.Equal(1, clips.Count(c => c == clip)));
        // Pause and movement are only checked after a further 3.2 s.
        Engine.Run(3.2f, Step);
        Assert.True(GlobalSettings.canPause);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
    }

    [Fact]
    public void EnterSkipsTheLevelThreeOpening()
    {
        Level3Cutscene opening = LevelThreeOpening();
        Engine.Run(2f, Step);
        Press(KeyCode.Enter);
        Assert.True(opening.countdown.activeSelf);
        Assert.Equal("", opening.subtitle.text);
    }

    Ending3DCutsceneManager Ending()
    {
        // The 2D manager starts inactive with an AudioSource. The 3D manager points at it and also
        // starts inactive. The sensor is a trigger at z = 20 whose cutscene field is the 3D
        // object.
        var ending2D = Cutscene<EndingCutSceneManager>();
        ending2D.gameObject.AddComponent<AudioSource>();
        ending2D.gameObject.SetActive(false);
        var ending3D = Cutscene<Ending3DCutsceneManager>();
        ending3D.Cutscene2DMgr = ending2D.gameObject;
        ending3D.CutsceneCamera.AddComponent<AudioListener>();
        ending3D.gameObject.SetActive(false);
        var sensor = Fill(Make("EndingSensor").AddComponent<EndingCutsceneSensor>());
        sensor.cutscene = ending3D.gameObject;
        sensor.gameObject.AddComponent<Collider>().isTrigger = true;
        sensor.transform.position = new Vector3(0, 0, 20);
        // One frame runs with the player off the sensor. The player is then moved onto it, and the
        // next frame must activate the 3D cutscene and switch off the sensor's Rat1 and Light.
        Engine.Step(Step);
        player.transform.position = new Vector3(0, 0, 20);
        Engine.Step(Step);
        Assert.True(ending3D.gameObject.activeSelf);
        Assert.False(sensor.Rat1.activeSelf || sensor.Light.activeSelf);
        return ending3D;
    }

    [Fact]
    public void TheEndingRunsInThreeDThenTwoDThenTheCredits()
    {
        Ending3DCutsceneManager ending = Ending();
        var ending2D = ending.Cutscene2DMgr;
        RunUntil(() => ending.phone.activeSelf, 120f);
        // Five seconds after the phone appears, the 2D part still has not begun, so progress waits
        // on clicks.
        Engine.Run(5f, Step);
        Assert.False(ending2D.activeSelf);
        // Runs up to 4000 frames (52 s), holding Mouse0 on even frames and releasing it on odd
        // ones so each click is a fresh press. The loop ends early once the 2D part switches on.
        for (int i = 0; i < 4000 && !ending2D.activeSelf; i++) Engine.Step(Step, i % 2 == 0 ? new[] { KeyCode.Mouse0 } : new KeyCode[0]);
        Assert.True(ending2D.activeSelf);
        Assert.Same(ending.CutsceneCamera, SceneManager.mainCamera);
        // Each of the five clips must appear exactly once on aSource, and pausing stays off
        // throughout.
        var clips = Get<AudioSource>(ending, "aSource").played.Select(p => p.clip).ToList();
        Assert.All(new[] { ending.SandyClip01, ending.HollowClip01, ending.SandyClip02, ending.HollowClip02, ending.tvStaticEnd }, clip => Assert.Equal(1, clips.Count(c => c == clip)));
        Assert.False(GlobalSettings.canPause);
        bool subtitled = false;
        var subtitles = ending2D.GetComponent<EndingCutSceneManager>();
        // Samples the 2D subtitle every frame for up to 200 s, until a scene load. The loaded
        // scene must be "credits", with pausing allowed again.
        RunUntil(() =>
        {
            subtitled |= subtitles.subtitle.text != "";
            return SceneManager.activeScene != null;
        }, 200f);
        Assert.True(subtitled);
        Assert.Equal("credits", SceneManager.activeScene);
        Assert.True(GlobalSettings.canPause);
    }

    [Fact]
    public void EscapeSkipsTheThreeDEndingAndReturnTheTwoD()
    {
        Ending3DCutsceneManager ending = Ending();
        // Escape is pressed 3 s in. The 2D part must start within 10 s, and Return pressed 1 s
        // later must load the credits within 3 s.
        Engine.Run(3f, Step);
        Press(KeyCode.Escape);
        RunUntil(() => ending.Cutscene2DMgr.activeSelf, 10f);
        Assert.True(ending.Cutscene2DMgr.activeSelf);
        Engine.Run(1f, Step);
        Press(KeyCode.Return);
        RunUntil(() => SceneManager.activeScene != null, 3f);
        Assert.Equal("credits", SceneManager.activeScene);
    }
}
