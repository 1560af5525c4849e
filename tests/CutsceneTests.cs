using System;
using System.Linq;
using System.Reflection;
using Borealis;
using Xunit;

/// <summary>The cutscenes, with blank placeholders for their art, ticked by the frame loop to their end or a skip.</summary>
public class CutsceneTests : PlayerRig
{
    const float Step = 0.013f;

    public CutsceneTests()
    {
        BuildPlayer();
    }

    /// <summary>A cutscene on its own object, its inspector filled; the scripts it leads get blank ones too.</summary>
    T Cutscene<T>() where T : MonoBehaviour, new()
    {
        T cutscene = Make(typeof(T).Name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType == typeof(PlayerFootsteps))
            {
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

    static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += Step) Engine.Step(Step);
    }

    static bool Played(AudioSource source, AudioClip clip) => source.played.Any(p => p.clip == clip);

    [Fact]
    public void TheIntroPlaysItsShotsThenFadesToTheFirstLevel()
    {
        var intro = Cutscene<IntroCutSceneManager>();
        Engine.Step(Step);
        Assert.False(intro.menus.activeSelf);
        Assert.True(Played(intro.bgmObject.bgmSource, intro.BGM));
        var lines = new System.Collections.Generic.HashSet<string>();
        RunUntil(() =>
        {
            lines.Add(intro.Subtitle1.text);
            return SceneManager.activeScene != null;
        }, 300f);
        Assert.Equal("untitled", SceneManager.activeScene);
        Assert.True(lines.Count > 10);
        Assert.InRange(intro.CutSceneFade.color.a, 0.99f, 1f);
        Assert.True(intro.audioSource.played.Count > 5);
    }

    [Fact]
    public void EscapeSkipsTheIntro()
    {
        var intro = Cutscene<IntroCutSceneManager>();
        Engine.Run(5f, Step);
        Assert.Null(SceneManager.activeScene);
        Press(KeyCode.Escape);
        Assert.Equal("untitled", SceneManager.activeScene);
    }

    NewLvl1CutsceneManager LevelOneOpening()
    {
        var opening = Cutscene<NewLvl1CutsceneManager>();
        opening.PlayerCamera.AddComponent<AudioListener>();
        Engine.Step(Step);
        Assert.False(opening.HUD.activeSelf);
        Assert.False(opening.PuzzleBlock1.activeSelf);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.False(GlobalSettings.canPause);
        return opening;
    }

    void AssertLevelOneIsBack(NewLvl1CutsceneManager opening)
    {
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
        Assert.False(opening.CutscenePuzzleBlock1.activeSelf);
        AssertLevelOneIsBack(opening);
    }

    [Fact]
    public void ASkipDuringTheShotFifteenFadeStillGivesTheLevelBack()
    {
        NewLvl1CutsceneManager opening = LevelOneOpening();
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
        Assert.Equal("", opening.Subtitle1.text);
        AssertLevelOneIsBack(opening);
    }
}
