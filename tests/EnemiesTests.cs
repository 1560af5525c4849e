/*
 * Drives the rat and gnome behaviour-tree nodes by building each enemy's GameObject, components
 * and tree in code and advancing the frame loop with Engine.Run and Engine.Step. After each run,
 * the tests check position, rotation, current animation and played clips. The constructor resets
 * RatSoundManager's static timing state before BuildPlayer, because static fields outlive a test
 * and would otherwise carry voice-line cooldowns and registered rats into the next test. Rat
 * assembles one patrolling, chasing rat, and Voice reads back the clips that rat spoke, in play
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Borealis;
using Xunit;

/// <summary>Rats and the gnome: the real node classes hung in a tree under the stand-in's selector, ticked by the frame loop.</summary>
public class EnemiesTests : PlayerRig
{
    public EnemiesTests()
    {
        // RatSoundManager's fields are static, so the Type itself is passed to Set and Get instead
        // of an instance.
        var sounds = typeof(RatSoundManager);
        Set(sounds, "globalTime", 0f);
        // A time of -1000 makes every cooldown read as long expired when globalTime starts at 0.
        Set(sounds, "lastSoundPlayedTime", -1000f);
        Set(sounds, "currentVoicelineType", "");
        // Clearing both per-rat dictionaries drops rats registered by earlier tests, so only this
        // test's rats compete for voice lines.
        Get<Dictionary<ulong, float>>(sounds, "ratDistances").Clear();
        Get<Dictionary<ulong, float>>(sounds, "ratTimes").Clear();
        var last = Get<Dictionary<string, float>>(sounds, "lastPlayedTime");
        // Keys are copied with ToList first, because assigning into the dictionary while
        // enumerating its live Keys collection throws.
        foreach (string key in last.Keys.ToList()) last[key] = -1000f;
        BuildPlayer();
    }

    /// <summary>
    /// Builds a rat at `at` with MovementSpeed 6 that patrols between points[0] and points[1], so
    /// points must hold at least two entries. Its boundary box spans -40 to 40 on x and z. The
    /// Selector tries the L_IsPlayerWithinLOS2 branch wrapping L_Patrol2 first and falls back to
    /// L_MoveTowardsTarget2.
    /// </summary>
    EnemyStorage Rat(Vector3 at, params Vector3[] points)
    {
        var rat = Make("Rat");
        rat.transform.position = at;
        rat.AddComponent<CharacterController>();
        var storage = rat.AddComponent<EnemyStorage>();
        storage.MovementSpeed = 6f;
        storage.Checkpoint1 = points[0];
        storage.Checkpoint2 = points[1];
        storage.boundaryMin = new Vector3(-40, 0, -40);
        storage.boundaryMax = new Vector3(40, 0, 40);
        // The footstep script sits on its own child with its own AudioSource, apart from the rat's
        // voice source.
        var ratFeet = Make("RatFeet", rat);
        ratFeet.AddComponent<AudioSource>();
        storage.audioForFootsteps = Fill(ratFeet.AddComponent<PlayerFootsteps>());
        // Fill only sets fields that are still null, so it keeps audioForFootsteps and the values
        // set above. It must run before the next line, because animatorComponent is null until
        // Fill supplies it.
        Fill(storage);
        storage.audioForFootsteps.TargetObject = storage.animatorComponent.gameObject;
        rat.AddComponent<BehaviourTree>().root = new Selector()
            .AddChild(new L_IsPlayerWithinLOS2().AddChild(new L_Patrol2()))
            .AddChild(new L_MoveTowardsTarget2());
        return storage;
    }

    /// <summary>
    /// rat.audioSource is the placeholder Fill created, so it holds only this rat's voice lines.
    /// </summary>
    IEnumerable<AudioClip> Voice(EnemyStorage rat) => rat.audioSource.played.Select(p => p.clip);

    [Fact]
    public void ARatWalksItsPointsTurningItsHeadAndSpeaksOnceInItsCooldown()
    {
        // The player stands 60 units away on x, so the rat is expected to keep patrolling.
        player.transform.position = new Vector3(60, 0, 0);
        EnemyStorage rat = Rat(Vector3.zero, new Vector3(0, 0, 30), new Vector3(0, 0, -30));
        Engine.Run(3f);
        // At 6 units/s, 3 s covers 18 units toward z = 30, which falls inside the 15 to 20 window.
        Assert.InRange(rat.transform.position.z, 15f, 20f);
        Assert.Equal(0f, rat.transform.rotation.y, 2);
        Assert.Equal(new[] { rat.ratPatrolSound1 }, Voice(rat));

        // Five seconds in total is enough to cover the 30 units to the first checkpoint, so by now
        // the rat is expected to have turned.
        Engine.Run(2f);
        Assert.Equal(13049991431083055081ul, rat.animatorComponent.currentAnimation.assetId);
        float turned = rat.transform.position.z;
        Engine.Run(3f);
        // Heading back toward z = -30, the rat must lose more than 3 units of z in 3 s. Its single
        // patrol line shows no repeat within the cooldown.
        Assert.True(rat.transform.position.z < turned - 3f);
        Assert.Equal(180f, rat.transform.rotation.y, 2);
        Assert.Equal(new[] { rat.ratPatrolSound1 }, Voice(rat));

        Vector3 paused = rat.transform.position;
        // With timeScale at 0, a further second of frames must leave the rat exactly where it was.
        Time.timeScale = 0f;
        Engine.Run(1f);
        Assert.Equal(paused, rat.transform.position);
    }

    [Fact]
    public void ARatChasesThePlayerItSeesKnocksItBackOnceAndGivesUpOutsideItsBoundary()
    {
        // The checkpoints lie behind on -z and the player stands ahead on +z. The first step's 6 ×
        // 1/60 = 0.1 unit gain in z therefore shows the chase branch won.
        player.transform.position = new Vector3(0, 0, 20);
        EnemyStorage rat = Rat(Vector3.zero, new Vector3(0, 0, -30), new Vector3(0, 0, -60));
        Engine.Step(Dt);
        Assert.Equal(6f * Dt, rat.transform.position.z, 3);
        Assert.Equal(14307485213893437164ul, rat.animatorComponent.currentAnimation.assetId);
        Assert.Equal(new[] { rat.ratAttackSound1 }, Voice(rat));

        // After 3 s the player has been pushed past z = 30. A single injured clip means the
        // knock-back hit only once.
        Engine.Run(3f);
        Assert.True(player.transform.position.z > 30f);
        var injured = controller.playerAudioManager.audioSource.played;
        Assert.Single(injured);

        // With boundaryMax z lowered to 37, the rat at z = 38 starts outside its box. Once it
        // gives up, its z must stop rising.
        player.transform.position = new Vector3(0, 0, 45);
        rat.transform.position = new Vector3(0, 0, 38);
        rat.boundaryMax = new Vector3(40, 0, 37);
        Engine.Run(2.5f);
        float gaveUp = rat.transform.position.z;
        Engine.Run(0.5f);
        Assert.True(rat.transform.position.z <= gaveUp);
    }

    [Fact]
    public void WithThreeRatsTheNextVoiceLineWaitsFiveSecondsOfPlay()
    {
        // nearest moves at 1 unit/s, so it stays close to the origin. The other two rats stand 60
        // units off on x, and the player starts at z = -50.
        player.transform.position = new Vector3(0, 0, -50);
        EnemyStorage nearest = Rat(Vector3.zero, new Vector3(0, 0, 30), new Vector3(0, 0, -30));
        nearest.MovementSpeed = 1f;
        Rat(new Vector3(60, 0, 0), new Vector3(60, 0, 30), new Vector3(60, 0, -30));
        Rat(new Vector3(-60, 0, 0), new Vector3(-60, 0, 30), new Vector3(-60, 0, -30));
        Engine.Run(1f);
        Assert.Single(Voice(nearest));

        player.transform.position = new Vector3(0, 0, 20);
        // Counting from nearest's first line, 1 s + 3.5 s = 4.5 s is still under five seconds, so
        // the attack line must not have played yet.
        Engine.Run(3.5f);
        Assert.Single(Voice(nearest));
        EnemyStorage late = Rat(new Vector3(-40, 0, 0), new Vector3(-40, 0, 30), new Vector3(-40, 0, -30));
        Engine.Run(1f);
        // One more second brings the total to 5.5 s, past the five-second gap, and the newest clip
        // is the attack line.
        Assert.Equal(nearest.ratAttackSound1, Voice(nearest).Last());

        // With nearest inactive, the late rat gets a turn at speaking within 40 s.
        nearest.gameObject.SetActive(false);
        Engine.Run(40f);
        Assert.NotEmpty(Voice(late));
    }

    [Fact]
    public void APlayerBehindAWallIsNotSeen()
    {
        // The wall at z = -8 stands between the rat at the origin and the player at z = -15. The
        // 180° turn points the rat toward -z, at the player.
        player.transform.position = new Vector3(0, 0, -15);
        var wall = Make("Wall");
        wall.layer = 16;
        wall.AddComponent<Collider>();
        wall.transform.position = new Vector3(0, 0, -8);
        wall.transform.localScale = new Vector3(10, 10, 1);
        EnemyStorage rat = Rat(Vector3.zero, new Vector3(0, 0, 30), new Vector3(0, 0, -30));
        rat.transform.rotation = new Vector3(0, 180, 0);
        Engine.Run(1f);
        // Blocked by the wall, the rat keeps patrolling toward +z, and no injured clip plays.
        Assert.True(rat.transform.position.z > 0f);
        Assert.Empty(injuredSounds());

        wall.SetActive(false);
        rat.transform.position = Vector3.zero;
        rat.transform.rotation = new Vector3(0, 180, 0);
        // With the wall inactive, a single step already carries the rat toward the player.
        Engine.Step(Dt);
        Assert.True(rat.transform.position.z < 0f);

        wall.SetActive(true);
        wall.transform.position = new Vector3(0, 0, -3);
        rat.transform.position = Vector3.zero;
        rat.transform.rotation = new Vector3(0, 180, 0);
        player.transform.position = new Vector3(0, 0, -6);
        // The tree is cut down to the chase node alone, with the wall at z = -3 between the rat
        // and the player at z = -6. This checks that the chase node by itself does not injure
        // through the wall.
        rat.gameObject.GetComponent<BehaviourTree>().root = new L_MoveTowardsTarget2();
        Engine.Step(Dt);
        Assert.Empty(injuredSounds());
    }

    List<PlayedClip> injuredSounds() => controller.playerAudioManager.audioSource.played;

    [Fact]
    public void NodesWithNoPlayerWarnAndADecoratorWithNoChildFails()
    {
        // Moving the player to layer 0 leaves the LOS node unable to find it, as the expected
        // warning shows.
        player.layer = 0;
        // This decorator is given no child, so Enter logs a warning and it fails.
        var lonely = new L_IsPlayerWithinLOS2();
        var thing = Make("Thing");
        thing.AddComponent<BehaviourTree>().root = lonely;
        Engine.Step(Dt);
        Assert.Contains("Warning: [Decorator LOS] No player found on Enter.", Debug.messages);
        Assert.Contains("Error: [Decorator LOS] No valid child node assigned! Failing.", Debug.messages);
        Assert.True(lonely.HasFailed());
    }

    [Fact]
    public void TheGnomePatrolsFacingItsWayAndItsMeterCatchesThePlayer()
    {
        // The gnome's Selector tries five nodes in order. The player starts 300 units away on x.
        player.transform.position = new Vector3(300, 0, 0);
        var gnome = Make("Gnome");
        gnome.transform.position = new Vector3(130.72f, -5.64f, -577f);
        gnome.AddComponent<CharacterController>();
        gnome.AddComponent<Text>();
        var ui = Fill(Make("GnomeUI").AddComponent<EnemyAIUI>());
        ui.enemyAI = gnome;
        gnome.AddComponent<BehaviourTree>().root = new Selector()
            .AddChild(new L_IsPlayerWithinLOS().AddChild(new L_Patrol()))
            .AddChild(new L_IsCheeseWithinRange())
            .AddChild(new L_MoveTowardsCheeseAction())
            .AddChild(new L_MoveTowardsTarget())
            .AddChild(new L_IsEnemyWithinBoundary());
        Engine.Step(Dt);
        // The first step is expected to face the gnome at 45° on y, and the next second to move it
        // about 8 units.
        Assert.Equal(45f, gnome.transform.rotation.y, 1);
        Vector3 start = gnome.transform.position;
        Engine.Run(1f);
        Assert.InRange((gnome.transform.position - start).magnitude, 7.8f, 8.2f);

        gnome.transform.position = new Vector3(100f, -5.64f, -540f);
        gnome.transform.rotation = Vector3.zero;
        player.transform.position = new Vector3(100f, -5.64f, -520f);
        Engine.Step(Dt);
        // With the player 20 units ahead, one step must advance z by 8 × 1/60 ≈ 0.133.
        Assert.Equal(-540f + 8f * Dt, gnome.transform.position.z, 3);

        gnome.transform.position = new Vector3(80f, -5.64f, -560f);
        gnome.transform.rotation = Vector3.zero;
        player.transform.position = new Vector3(80f, -5.64f, -545f);
        Engine.Run(1.5f);
        // The gnome's Text holds the alert meter. After 1.5 s with the player 15 units ahead, it
        // reads 5-something, and the UI's alertIndicatorText mirrors it.
        Assert.StartsWith("5", gnome.GetComponent<Text>().text);
        Assert.Equal(gnome.GetComponent<Text>().text, ui.alertIndicatorText.text);

        player.transform.position = new Vector3(300, 0, 0);
        Engine.Run(0.6f);
        // With the player gone for 0.6 s, the meter falls to 3-something. 0.3 s back in view
        // raises it to 4-something without triggering death, and 1.9 s more does.
        Assert.StartsWith("3", gnome.GetComponent<Text>().text);
        gnome.transform.position = new Vector3(80f, -5.64f, -560f);
        gnome.transform.rotation = Vector3.zero;
        player.transform.position = new Vector3(80f, -5.64f, -545f);
        Engine.Run(0.3f);
        Assert.StartsWith("4", gnome.GetComponent<Text>().text);
        Assert.False(status.deathSequenceActive);
        Engine.Run(1.9f);
        Assert.True(status.deathSequenceActive);
    }

    [Fact]
    public void RatFootstepsPlayEveryThirdOfASecondWhileWalking()
    {
        var feetAudio = Make("RatSteps");
        var source = feetAudio.AddComponent<AudioSource>();
        var walking = feetAudio.AddComponent<RatWalkingAudio>();
        walking.grassStep = new AudioClip();
        // Before StartWalking, a second of frames plays nothing. While walking, one second yields
        // three grassStep plays, and after StopWalking the count stays at 3.
        Engine.Run(1f);
        Assert.Empty(source.played);
        walking.StartWalking();
        Engine.Run(1f);
        Assert.Equal(3, source.played.Count);
        walking.StopWalking();
        Engine.Run(1f);
        Assert.Equal(3, source.played.Count);
    }
}
