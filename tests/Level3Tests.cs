/*
 * Covers Level 3's block panels, brittle cube, level exit, bomb countdown and game-over menus,
 * cheat keys, block particles and CoroutineManager delays. The constructor builds only a bare
 * player with a collider at z = -50, away from every trigger, and tests that need the full rig
 * call BuildPlayer themselves. NumberedBlock and Bomb assemble the scripts a test needs. Panel
 * progress is read from the static Lvl3Panel.TotalCorrect.
 */
using System.Linq;
using Borealis;
using Xunit;

/// <summary>Level 3's panels, bomb and cheats, brittle cubes, level exits, block particles and delayed actions.</summary>
public class Level3Tests : PlayerRig
{
    public Level3Tests()
    {
        player = Make("Player");
        player.layer = 15;
        player.AddComponent<Collider>();
        player.transform.position = new Vector3(0, 0, -50);
    }

    /// <summary>
    /// Block n starts at (n·10, 0, 50), off every panel. Its scale is set both on the transform and
    /// in smallBlockScaleF.
    /// </summary>
    GameObject NumberedBlock(int number, float scale)
    {
        var block = Make("Block" + number);
        block.transform.position = new Vector3(number * 10, 0, 50);
        block.transform.localScale = new Vector3(scale, scale, scale);
        block.AddComponent<Collider>();
        var abilities = Fill(block.AddComponent<ObjectAbilities>());
        abilities.objectTag = "SmallBlock";
        abilities.smallBlockScaleF = scale;
        block.AddComponent<BlockSnap>();
        return block;
    }

    [Fact]
    public void FivePanelsWithBigEnoughBlocksRaiseTheSectionAndDropTheBarrier()
    {
        var section = Fill(Make("Section").AddComponent<Section1To2Block>());
        section.PosUp = new Vector3(0, 10, 0);
        var text = Make("Count").AddComponent<ShowCorrectText>();
        text.gameObject.AddComponent<Text>();
        text.showTime = 2f;
        var blocks = new GameObject[5];
        var platforms = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Panels 1 to 5 sit at x = 10 to 50 with TargetScale 2. Block 1 starts at scale 1,
            // below the target, and the others at scale 3.
            var panel = Make("Panel" + (i + 1)).AddComponent<Lvl3Panel>();
            panel.PanelNum = i + 1;
            panel.TargetScale = 2f;
            panel.text = text;
            panel.transform.position = new Vector3((i + 1) * 10, 0, 0);
            panel.gameObject.AddComponent<Collider>().isTrigger = true;
            platforms[i] = panel.gameObject;
            blocks[i] = NumberedBlock(i + 1, i == 0 ? 1f : 3f);
        }
        foreach (var block in blocks)
        {
            var snap = block.GetComponent<BlockSnap>();
            // "Block" has five characters, so Substring(5) on "Block3" yields 3.
            snap.BlockNum = int.Parse(block.name.Substring(5));
            snap.platform1 = platforms[0];
            snap.platform2 = platforms[1];
            snap.platform3 = platforms[2];
            snap.platform4 = platforms[3];
            snap.platform5 = platforms[4];
        }
        blocks[2].AddComponent<Collider>();
        // The stray block has the SmallBlock tag but no BlockSnap. Later it is set on panel 5
        // while block 5 is already counted, and the total must stay at 5.
        var stray = Make("Stray5");
        stray.AddComponent<Collider>();
        Fill(stray.AddComponent<ObjectAbilities>()).objectTag = "SmallBlock";
        stray.transform.position = new Vector3(50, 0, 40);
        Engine.Step(Dt);

        // Block 2 on panel 2 counts. Block 4, set down near panel 3, is snapped to (30, 0, 0) but
        // not counted, so the total is 1.
        blocks[1].transform.position = new Vector3(20, 0, 0);
        blocks[3].transform.position = new Vector3(30, 0, 1);
        Engine.Step(Dt);
        Engine.Step(Dt);
        Assert.Equal(1, Lvl3Panel.TotalCorrect);
        Assert.Equal("1/5 Blocks", text.gameObject.GetComponent<Text>().text);
        Assert.Equal(new Vector3(30, 0, 0), blocks[3].transform.position);

        // Block 4 on its own panel counts, but block 1 at scale 1 is too small, giving 2.
        blocks[3].transform.position = new Vector3(40, 0, 0);
        blocks[0].transform.position = new Vector3(10, 0, 0);
        Engine.Step(Dt);
        Assert.Equal(2, Lvl3Panel.TotalCorrect);
        // After Q and scale 3, block 1 is lifted off for a step and set back. The panel then sees
        // a new entry at a large enough size.
        blocks[0].GetComponent<ObjectAbilities>().PerformAbility("Q", true);
        blocks[0].transform.localScale = new Vector3(3, 3, 3);
        blocks[0].transform.position = new Vector3(10, 0, 40);
        Engine.Step(Dt);
        blocks[0].transform.position = new Vector3(10, 0, 0);
        blocks[2].transform.position = new Vector3(30, 0, 0);
        blocks[4].transform.position = new Vector3(50, 0, 0);
        Engine.Step(Dt);
        Assert.Equal(5, Lvl3Panel.TotalCorrect);
        stray.transform.position = new Vector3(50, 0, 0);
        Engine.Step(Dt);
        stray.transform.position = new Vector3(50, 0, 40);
        Engine.Step(Dt);
        Assert.Equal(5, Lvl3Panel.TotalCorrect);
        // After 3 s the section has risen to PosUp, the barrier is off, and the Moving then
        // congrats clips have played. The text cleared after its 2 s showTime.
        Engine.Run(3f);
        Assert.Equal(new Vector3(0, 10, 0), section.transform.localPosition);
        Assert.False(section.Barrier.activeSelf);
        Assert.Equal(new[] { section.Moving, section.congrats }, section.gameObject.GetComponent<AudioSource>().played.Select(p => p.clip));
        Assert.Equal("", text.gameObject.GetComponent<Text>().text);

        // Taking block 5 away drops the total to 4. Within 3 s the section returns to zero and the
        // barrier comes back.
        blocks[4].transform.position = new Vector3(50, 0, 40);
        Engine.Step(Dt);
        Assert.Equal(4, Lvl3Panel.TotalCorrect);
        Engine.Run(3f);
        Assert.Equal(Vector3.zero, section.transform.localPosition);
        Assert.True(section.Barrier.activeSelf);
    }

    [Fact]
    public void ABrittleCubeBreaksUnderThePlayerAndLogsWhatItLacks()
    {
        // Only the trigger has a collider, so the player entering it at the origin is what reaches
        // the cube.
        var cube = Make("Brittle").AddComponent<BrittleCube>();
        cube.moreBrittleSound = new AudioClip();
        var trigger = Make("BrittleTop").AddComponent<BrittleBlockTrigger>();
        trigger.brittleCube = cube;
        trigger.gameObject.AddComponent<Collider>().isTrigger = true;
        Engine.Step(Dt);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        // With isBrittle false, entering leaves the cube in place.
        Assert.Equal(Vector3.zero, cube.transform.position);

        player.transform.position = new Vector3(0, 0, -50);
        Engine.Step(Dt);
        // The player leaves first so that the next entry counts anew. This time the cube is sent
        // to (-1000, -1000, -1000) and logs its missing AudioSource.
        cube.isBrittle = true;
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        Assert.Equal(new Vector3(-1000, -1000, -1000), cube.transform.position);
        Assert.Contains("Error: AudioSource is not assigned!", Debug.messages);

        var sfx = Make("SFX").AddComponent<SFXManager>();
        sfx.sfxSource = sfx.gameObject.AddComponent<AudioSource>();
        cube.audioSource = sfx;
        // Once an SFXManager is assigned, a real clip plays once, while a null clip logs an error
        // instead of playing.
        cube.PlayBrittleSound(cube.moreBrittleSound);
        cube.PlayBrittleSound(null);
        Assert.Single(sfx.sfxSource.played);
        Assert.Contains("Error: Brittle sound clip is not assigned!", Debug.messages);
    }

    [Fact]
    public void TheLevelExitFadesTheLoadingScreenAndSwitchesScene()
    {
        // Fill supplies LoadingScreen and the other references.
        var exit = Fill(Make("Exit").AddComponent<TransitionToNextLevel>());
        exit.nextLevelString = "level2.sc";
        exit.gameObject.AddComponent<Collider>().isTrigger = true;
        Engine.Step(Dt);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        // Entering the exit disables movement at once. By 2.1 s the screen is fully opaque and
        // pausing is off.
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Engine.Run(2.1f);
        Assert.Equal(1f, exit.LoadingScreen.color.a);
        Assert.False(GlobalSettings.canPause);
        // After 4.1 s more, the scene named in nextLevelString is active, the screen's red is 0,
        // and pausing is back on.
        Engine.Run(4.1f);
        Assert.Equal("level2.sc", SceneManager.activeScene);
        Assert.Equal(0f, exit.LoadingScreen.color.r);
        Assert.True(GlobalSettings.canPause);
    }

    /// <summary>
    /// Builds the bomb with a 50 s timer and a flashing light at frequency 0.5. The countdown
    /// object starts inactive, and the game-over and confirm screens start hidden. Yes sits at y =
    /// 1 and No at y = 2, the heights the menu arrow is checked against.
    /// </summary>
    BombTimer Bomb()
    {
        var level = Make("Level3Data");
        var countdownObject = Make("Countdown");
        countdownObject.AddComponent<Text>();
        var countdown = Fill(countdownObject.AddComponent<CountdownTimer>());
        countdownObject.SetActive(false);
        var reset = level.AddComponent<ResetLevel3Data>();
        reset.Player = player;
        reset.countdown = countdown;
        Fill(reset);
        var light = Fill(Make("Flash").AddComponent<FlashingLight>());
        light.frequency = 0.5f;
        var bomb = Make("Bomb").AddComponent<BombTimer>();
        bomb.flashLight = light;
        bomb.resetData = reset;
        bomb.TimerInSeconds = 50f;
        bomb.bombSFX = bomb.gameObject.AddComponent<AudioSource>();
        Fill(bomb);
        bomb.GameOverUI.SetActive(false);
        bomb.ConfirmUI.SetActive(false);
        bomb.Yes.transform.localPosition = new Vector3(0, 1, 0);
        bomb.No.transform.localPosition = new Vector3(0, 2, 0);
        countdown.HUD = bomb.HUD;
        return bomb;
    }

    [Fact]
    public void TheBombCountsDownFlashesFasterAndEndsInGameOverThenEnterRetries()
    {
        BuildPlayer();
        player.transform.position = new Vector3(0, 0, -50);
        BombTimer bomb = Bomb();
        Engine.Run(1.5f);
        // 50 − 1.5 = 48.5 s left, shown as 00:48:…, by which time Hollow03 has played but not
        // Hollow04.
        Assert.StartsWith("00:48:", bomb.bombUIText.text);
        Assert.Contains(bomb.Hollow03, bomb.HollowSource.played.Select(p => p.clip));
        Assert.DoesNotContain(bomb.Hollow04, bomb.HollowSource.played.Select(p => p.clip));

        // With canPause false the timer holds, so a second later it still reads 00:48.
        GlobalSettings.canPause = false;
        Engine.Run(1f);
        Assert.StartsWith("00:48:", bomb.bombUIText.text);
        GlobalSettings.canPause = true;

        // About 35.5 s remain here. The test counts light flips over the next 60 frames (1 s) and
        // expects 3 to 5.
        Engine.Run(12f);
        bool lightOn = bomb.flashLight.Light.activeSelf;
        int flips = 0;
        for (int i = 0; i < 60; i++)
        {
            Engine.Step(Dt);
            if (bomb.flashLight.Light.activeSelf != lightOn) flips++;
            lightOn = bomb.flashLight.Light.activeSelf;
        }
        Assert.InRange(flips, 3, 5);

        // The last 37 s run past zero: game over shows, the game-over camera takes over, movement
        // is disabled and the boom clip plays.
        Engine.Run(37f);
        Assert.True(bomb.GameOverUI.activeSelf);
        Assert.Same(bomb.gameOverCamera, SceneManager.mainCamera);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.Contains(bomb.boom, bomb.bombSFX.played.Select(p => p.clip));

        // The player is moved to check that Enter restores it to (0, 0, -50), where it stood when
        // the reset data was set up.
        player.transform.position = new Vector3(9, 9, 9);
        Press(KeyCode.Enter);
        Assert.False(bomb.GameOverUI.activeSelf);
        Assert.Equal(new Vector3(0, 0, -50), player.transform.position);
        Assert.Same(bomb.MainCamera, SceneManager.mainCamera);
        Assert.True(bomb.resetData.countdown.gameObject.activeSelf);
        Assert.False(GlobalSettings.canPause);
        // Holding W for 90 frames (1.5 s) must not move the player during the restart countdown,
        // which reads "2" with the HUD hidden.
        for (int i = 0; i < 90; i++) Engine.Step(Dt, KeyCode.W);
        Assert.Equal("2", bomb.resetData.countdown.gameObject.GetComponent<Text>().text);
        Assert.Equal(new Vector3(0, 0, -50), player.transform.position);
        Assert.False(bomb.HUD.activeSelf);
        // 1.7 s later the countdown has ended: the HUD, movement and pausing return, and the timer
        // has restarted in the 40s.
        Engine.Run(1.7f);
        Assert.True(bomb.HUD.activeSelf);
        Assert.False(bomb.resetData.countdown.gameObject.activeSelf);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.True(GlobalSettings.canPause);
        Assert.StartsWith("00:4", bomb.bombUIText.text);
    }

    [Fact]
    public void EscapeOnGameOverOpensTheConfirmMenuWhichTakesKeysAndClicks()
    {
        BombTimer bomb = Bomb();
        // A 0.05 s timer runs out well within the 0.2 s of frames.
        bomb.TimerInSeconds = 0.05f;
        Engine.Run(0.2f);
        Assert.True(bomb.GameOverUI.activeSelf);

        Press(KeyCode.Escape);
        Assert.True(bomb.ConfirmUI.activeSelf);
        Assert.False(bomb.GameOverUI.activeSelf);
        // Enter on the confirm menu leaves it open.
        Press(KeyCode.Enter);
        Assert.True(bomb.ConfirmUI.activeSelf);
        // Each UpArrow press moves Arrow1 between No (y = 2) and Yes (y = 1), plus offset,
        // starting with No.
        Press(KeyCode.UpArrow);
        Assert.Equal(2 + bomb.offset, bomb.Arrow1.transform.localPosition.y, 3);
        Press(KeyCode.UpArrow);
        Assert.Equal(1 + bomb.offset, bomb.Arrow1.transform.localPosition.y, 3);
        Press(KeyCode.UpArrow);
        Assert.Equal(2 + bomb.offset, bomb.Arrow1.transform.localPosition.y, 3);
        Press(KeyCode.Escape);
        Assert.True(bomb.GameOverUI.activeSelf);
        Assert.False(bomb.ConfirmUI.activeSelf);

        // Escape reopens the confirm menu. Hovering and releasing a BombConfirmButtons tied to the
        // bomb loads "startscene.sc".
        Press(KeyCode.Escape);
        var yes = Make("YesButton").AddComponent<BombConfirmButtons>();
        yes.mgr = bomb;
        yes.OnHover();
        yes.OnRelease();
        Assert.Equal("startscene.sc", SceneManager.activeScene);
    }

    [Fact]
    public void CheatKeysMoveThePlayerToItsStartAndTwoPlaces()
    {
        var cheat = player.AddComponent<Level3Cheat>();
        cheat.Pos1 = new Vector3(1, 2, 3);
        cheat.Pos2 = new Vector3(4, 5, 6);
        // The first step comes before any key. F5 later returns the player to (0, 0, -50), where
        // it stood at that step.
        Engine.Step(Dt);
        Press(KeyCode.F6);
        Assert.Equal(cheat.Pos1, player.transform.localPosition);
        Press(KeyCode.F7);
        Assert.Equal(cheat.Pos2, player.transform.localPosition);
        Press(KeyCode.F5);
        Assert.Equal(new Vector3(0, 0, -50), player.transform.localPosition);
    }

    [Fact]
    public void BlocksPlayTheirParticlesOnceForGrowingShrinkingLandingAndBreaking()
    {
        var floor = Make("Floor");
        floor.AddComponent<Collider>();
        floor.transform.position = new Vector3(0, -20, 0);
        floor.transform.localScale = new Vector3(50, 1, 50);
        var block = Make("Block");
        block.AddComponent<Collider>();
        var abilities = Fill(block.AddComponent<ObjectAbilities>());
        abilities.objectTag = "SmallBlock";
        var particles = Fill(Make("Particles").AddComponent<BlockParticles>());
        particles.block = block;
        // 1.1 s pass before any ability is used, so each particle system below starts at a count
        // of 0.
        Engine.Run(1.1f);
        ParticleSystem happy = particles.happyParticles.GetComponent<ParticleSystem>();

        abilities.PerformAbility("Q", true);
        Engine.Run(0.2f);
        Assert.Equal(1, happy.starts);
        // E starts the sad particles once and must not start the happy ones again.
        abilities.PerformAbility("E", true);
        Engine.Run(0.2f);
        Assert.Equal(1, particles.sadParticles.GetComponent<ParticleSystem>().starts);
        Assert.Equal(1, happy.starts);

        // The block rests one step at y = -5, then drops to just above the floor. That fires the
        // small-drop particles once and plays smallBlockDropSound.
        block.transform.position = new Vector3(0, -5, 0);
        Engine.Step(Dt);
        block.transform.position = new Vector3(0, -19, 0);
        Engine.Run(0.2f);
        Assert.Equal(1, particles.smallDropParticles.GetComponent<ParticleSystem>().starts);
        Assert.Contains(abilities.smallBlockDropSound, block.GetComponent<AudioSource>().played.Select(p => p.clip));

        var glass = Make("Glass");
        var glassAbilities = Fill(glass.AddComponent<ObjectAbilities>());
        glassAbilities.objectTag = "Brittle";
        glassAbilities.rc = Fill(Make("Phone").AddComponent<RemoteContoller>());
        // audioManager is private on RemoteContoller, so it is assigned through reflection.
        Set(glassAbilities.rc, "audioManager", Fill(Make("MoodAudio").AddComponent<MoodSwitcherAudioManager>()));
        var effect = Fill(glass.AddComponent<GlassParticleEffect>());
        glass.transform.localPosition = new Vector3(3, 4, 5);
        Engine.Step(Dt);
        // E on the Brittle-tagged glass starts its particles once, at the glass's local position
        // (3, 4, 5).
        glassAbilities.PerformAbility("E");
        Assert.Equal(1, effect.glassParticle.GetComponent<ParticleSystem>().starts);
        Assert.Equal(new Vector3(3, 4, 5), effect.glassParticle.transform.localPosition);
    }

    [Fact]
    public void DelayedActionsRunOnceAfterTheirDelayAndASecondManagerRemovesItself()
    {
        var first = Make("Coroutines").AddComponent<CoroutineManager>();
        Engine.Step(Dt);
        // The second manager is added after the first has already had a step. It deactivates
        // itself, and Instance stays the first.
        var second = Make("Coroutines2").AddComponent<CoroutineManager>();
        Engine.Step(Dt);
        Assert.False(second.gameObject.activeSelf);
        Assert.Same(first, CoroutineManager.Instance);

        int runs = 0;
        // After 0.45 s of the 0.5 s delay the action has not run, and by 1.45 s it has run exactly
        // once.
        second.Run(0.5f, () => runs++);
        Engine.Run(0.45f);
        Assert.Equal(0, runs);
        Engine.Run(1f);
        Assert.Equal(1, runs);
    }
}
