/*
 * Checks music and ambience, the sound relay, HUD prompts and counters, the game-over fade, TV
 * subtitles and voice lines, the doctor's footsteps and hint lines, each against one built player.
 * The constructor tags the player "Player" and parks it at z = -50, away from the zones that tests
 * place at the origin or at z = 20. Tests then move the player or another object in and out of
 * those zones and step frames between the moves.
 */
using System.Linq;
using Borealis;
using Boraelis;
using Xunit;

/// <summary>Music and ambience, the sound relay, the HUD's prompts and counters, TV subtitles, footsteps and hint lines.</summary>
public class SoundAndHudTests : PlayerRig
{
    public SoundAndHudTests()
    {
        BuildPlayer();
        player.tag = "Player";
        player.transform.position = new Vector3(0, 0, -50);
    }

    /// <summary>
    /// Builds a trigger zone at the given position with the given tag, scaled by 4 on each axis;
    /// "Untagged" is the default tag.
    /// </summary>
    GameObject Zone(string name, Vector3 at, string tag = "Untagged")
    {
        var zone = Make(name);
        zone.tag = tag;
        zone.transform.position = at;
        zone.transform.localScale = new Vector3(4, 4, 4);
        zone.AddComponent<Collider>().isTrigger = true;
        return zone;
    }

    [Fact]
    public void MusicAndAmbiencePlayAndTheAmbienceStopsIndoors()
    {
        // After one second, music has played sadBGM once, ambience is playing, the puddle has
        // played its clip once, and the lake material's x offset has grown. The offset keeps
        // growing over the next second.
        var music = Fill(Make("Music").AddComponent<BGMManagerWithTransitions>());
        var ambience = Fill(Make("Ambience").AddComponent<AmbientSoundManager>());
        var indoors = Zone("Indoors", Vector3.zero).AddComponent<IndoorTrigger>();
        indoors.ambientManager = ambience;
        var puddle = Make("Puddle").AddComponent<PuddleAudio>();
        puddle.puddleClip = new AudioClip();
        var lake = Make("Lake");
        lake.AddComponent<MeshRenderer>().material = new Material();
        lake.AddComponent<LakeMovement>();
        var crate = Make("Crate");
        crate.AddComponent<Collider>();
        Engine.Run(1f);
        Assert.Equal(new[] { music.sadBGM }, music.bgmSource.played.Select(p => p.clip));
        Assert.True(ambience.ambientSource.isPlaying);
        Assert.Equal(new[] { puddle.puddleClip }, puddle.audioSource.played.Select(p => p.clip));
        float drift = lake.GetComponent<MeshRenderer>().material.offset.x;
        Assert.True(drift > 0f);
        Engine.Run(1f);
        Assert.True(lake.GetComponent<MeshRenderer>().material.offset.x > drift);

        // A crate entering the indoor zone leaves ambience playing; only the player stops it.
        // Leaving restarts it, which gives the ambient source two recorded plays.
        crate.transform.position = Vector3.zero;
        Engine.Step(Dt);
        Assert.True(ambience.ambientSource.isPlaying);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        Assert.False(ambience.ambientSource.isPlaying);
        player.transform.position = new Vector3(0, 0, -50);
        Engine.Step(Dt);
        Assert.True(ambience.ambientSource.isPlaying);
        Assert.Equal(2, ambience.ambientSource.played.Count);
    }

    [Fact]
    public void TheSoundRelayPlaysAClipAndSkipsAMissingClipOrSource()
    {
        // The clip is played before sfxSource is set, and null is played after it is set. Only the
        // last call, with both present, is recorded.
        var relay = Make("Relay").AddComponent<SFXManager>();
        var clip = new AudioClip();
        relay.PlaySFX(clip);
        relay.sfxSource = relay.gameObject.AddComponent<AudioSource>();
        relay.PlaySFX(null);
        relay.PlaySFX(clip);
        Assert.Equal(new[] { clip }, relay.sfxSource.played.Select(p => p.clip));
    }

    [Fact]
    public void TheHudFollowsPromptsAndItsCountersStayWithinTheirTotals()
    {
        Engine.Step(Dt);
        ui.ShowGrabMessage(true, MessagePrompt.CannotDrop);
        Assert.Equal("Cannot drop object here", ui.grabMessageText.text);
        Assert.True(ui.grabMessageText.gameObject.activeSelf);
        ui.ShowObjective(true, ObjectivePrompt.LevelTwo_Objective_Exit);
        Assert.Equal("Confront Dr. Hollow", ui.instructions.text);

        // The puzzle counter stops at its total: five calls passing 1 show 3/3, and five calls
        // passing 2 bring it to 0/3 and no lower. Six button calls show 4/4, which
        // GetNumOfPowerSwitch also returns.
        for (int i = 0; i < 5; i++) ui.ShowObjectiveProgress(true, ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece, 1);
        Assert.Equal("(3/3) Puzzle Piece collected", ui.progress.text);
        for (int i = 0; i < 5; i++) ui.ShowObjectiveProgress(true, ObjectivePrompt.LevelOne_Msg_NumberOfPuzzlePiece, 2);
        Assert.Equal("(0/3) Puzzle Piece collected", ui.progress.text);
        for (int i = 0; i < 6; i++) ui.ShowObjectiveProgress(true, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
        Assert.Equal("Activate Electricity Plates (4/4)", ui.progress.text);
        Assert.Equal(4, ui.GetNumOfPowerSwitch());
        ui.ShowObjectiveProgress(false, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
        Assert.False(ui.progress.gameObject.activeSelf);

        // GameOver starts with its canvas hidden. TriggerGameOver shows the canvas, text and
        // screen, hides the HUD and starts the screen at alpha 0. The alpha reaches 1 within 1.6
        // seconds, and the "DONE FADE" line is logged only then.
        var over = Fill(Make("GameOver").AddComponent<GameOver>());
        Engine.Step(Dt);
        Assert.False(over.GameOver_Canvas.activeSelf);
        over.TriggerGameOver();
        Assert.True(over.GameOver_Canvas.activeSelf && over.gameOverText.activeSelf && over.GameOver_Screen.gameObject.activeSelf);
        Assert.False(over.HUD.activeSelf);
        Assert.Equal(0f, over.GameOver_Screen.color.a);
        Assert.DoesNotContain("Log: DONE FADE", Debug.messages);
        Engine.Run(1.6f);
        Assert.Equal(1f, over.GameOver_Screen.color.a);
        Assert.Contains("Log: DONE FADE", Debug.messages);
    }

    /// <summary>
    /// A level 1, TV number 1 subtitle tied to this player.
    /// </summary>
    TVSubtitle Tv()
    {
        var tv = Make("TV").AddComponent<TVSubtitle>();
        tv.Player = player;
        tv.level = 1;
        tv.TVNumber = 1;
        return Fill(tv);
    }

    [Fact]
    public void NearATvItsLinesTypeOutAndLeavingPausesThem()
    {
        // Far from the TV no line shows. At z = 5, text has typed out after 1.5 seconds, with the
        // player image animating and the background opaque.
        TVSubtitle tv = Tv();
        Engine.Run(0.5f);
        Assert.False(tv.textObj1.activeSelf);

        player.transform.position = new Vector3(0, 0, 5);
        Engine.Run(1.5f);
        string typed = tv.textObj1.GetComponent<Text>().text;
        Assert.NotEqual("", typed);
        Assert.True(tv.playerimage.GetComponent<UIAnimator>().isPlaying);
        Assert.Equal(1f, tv.background.GetComponent<SpriteRenderer>().color.a);

        // After 0.75 seconds away the text is hidden, and one frame back shows it again with the
        // background opaque. After 2 seconds away the background is inactive too, and one frame
        // back reactivates it.
        player.transform.position = new Vector3(0, 0, -50);
        Engine.Run(0.75f);
        Assert.False(tv.textObj1.activeSelf);
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Step(Dt);
        Assert.True(tv.textObj1.activeSelf);
        Assert.Equal(1f, tv.background.GetComponent<SpriteRenderer>().color.a);

        player.transform.position = new Vector3(0, 0, -50);
        Engine.Run(2f);
        Assert.False(tv.background.activeSelf);
        Assert.False(tv.textObj1.activeSelf);
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Step(Dt);
        Assert.True(tv.background.activeSelf);

        // Entering the objective zone, which has both TVs attached, hides this TV's background and
        // text within half a second.
        var objective = Zone("TVObjective", new Vector3(0, 0, 20)).AddComponent<TVObjectiveTrigger>();
        objective.Player = player;
        objective.tvNum1 = tv;
        objective.tvNum2 = Tv();
        player.transform.position = new Vector3(0, 0, 20);
        Engine.Run(0.5f);
        Assert.False(tv.background.activeSelf);
        Assert.False(tv.textObj1.activeSelf);
    }

    [Fact]
    public void TheTvVoiceLinePlaysNearbyStopsOnPauseAndOnLeaving()
    {
        // The voice line starts when the player enters, stops while pauseOn is true and starts
        // again on unpause, which gives two recorded plays. Leaving the zone stops it.
        var voice = Zone("TVVoice", Vector3.zero).AddComponent<TVAudioTrigger>();
        voice.audioSource = voice.gameObject.AddComponent<AudioSource>();
        voice.TVVoiceline1 = new AudioClip();
        Engine.Step(Dt);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        Assert.True(voice.audioSource.isPlaying);
        GlobalSettings.pauseOn = true;
        Engine.Step(Dt);
        Assert.False(voice.audioSource.isPlaying);
        GlobalSettings.pauseOn = false;
        Engine.Step(Dt);
        Assert.True(voice.audioSource.isPlaying);
        Assert.Equal(2, voice.audioSource.played.Count);
        player.transform.position = new Vector3(0, 0, -50);
        Engine.Step(Dt);
        Assert.False(voice.audioSource.isPlaying);
    }

    [Fact]
    public void TheDoctorsStepsPlayEveryHalfSecondWithTheSurfaceUnderfoot()
    {
        // At the origin, outside the Wood zone, StartWalking gives two steps valued Grass in 0.9
        // seconds, which fits one step per half second. On the Wood zone the latest step carries
        // Wood. After StopWalking the count stays fixed for a further second.
        var doctor = Make("DrHollow");
        doctor.AddComponent<Collider>();
        var source = doctor.AddComponent<AudioSource>();
        var steps = doctor.AddComponent<DrHollowWalkingAudio>();
        steps.grassStep = new AudioClip();
        Zone("Floorboards", new Vector3(0, 0, 20), "Wood");
        Engine.Step(Dt);
        steps.StartWalking();
        Engine.Run(0.9f);
        Assert.Equal(2, source.played.Count);
        Assert.All(source.played, p => Assert.Equal(new[] { "Grass" }, p.values));

        doctor.transform.position = new Vector3(0, 0, 20);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "Wood" }, source.played.Last().values);
        steps.StopWalking();
        int played = source.played.Count;
        Engine.Run(1f);
        Assert.Equal(played, source.played.Count);
    }

    [Fact]
    public void AHintLinePlaysOnceWhenThePlayerEnters()
    {
        // The hint plays on the first entry, and leaving and entering again records no second
        // play.
        var hint = Zone("HintZone", Vector3.zero).AddComponent<HintTrigger>();
        hint.audioSource = hint.gameObject.AddComponent<AudioSource>();
        hint.hintVoiceline1 = new AudioClip();
        Engine.Step(Dt);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        player.transform.position = new Vector3(0, 0, -50);
        Engine.Step(Dt);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
        Assert.Single(hint.audioSource.played);
    }
}
