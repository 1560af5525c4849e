using Borealis;
using Xunit;

public class MainMenuTests : Frames
{
    [Fact]
    public void StartMovesTheCameraFadesAndTurnsTheIntroOn()
    {
        StartScene scene = StartScene.Build();
        Engine.Step(Dt);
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
}
