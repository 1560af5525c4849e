/*
 * Drives the player built by PlayerRig through engine frames: held keys move it, Space jumps it,
 * and trampoline, chemical-waste, enemy-catch, checkpoint and footstep fixtures act on it through
 * trigger colliders. The constructor builds the rig and steps one frame, so each test starts from
 * the player at the origin. Tests then advance time with Engine.Step, Engine.Run, Press or Hold.
 * They assert positions, the animator's current animation and the clips each AudioSource has
 * recorded.
 */
using System.Linq;
using Borealis;
using Boraelis;
using Xunit;

/// <summary>The player: moving, jumping, bouncing, knockback, death and respawn, checkpoints, sounds.</summary>
public class PlayerTests : PlayerRig
{
    public PlayerTests()
    {
        BuildPlayer();
        Engine.Step(Dt);
    }

    /// <summary>
    /// Steps once per Dt with the keys held while the accumulated time is below seconds. With no
    /// keys it only lets frames pass.
    /// </summary>
    static void Hold(float seconds, params KeyCode[] keys)
    {
        for (float t = 0f; t < seconds; t += Dt) Engine.Step(Dt, keys);
    }

    AudioClip[] Played(GameObject holder) => holder.GetComponent<AudioSource>().played.Select(p => p.clip).ToArray();

    [Fact]
    public void KeysWalkTheWayTheCameraFacesAndTurnTheModel()
    {
        // One second of W ends near z = -5, so with the camera unrotated, forward is negative z at
        // about five units per second.
        Hold(1f, KeyCode.W);
        Assert.InRange(player.transform.position.z, -5.2f, -4.8f);
        Assert.Same(controller.walkAnimation, controller.animatorComponent.currentAnimation);

        // With the yaw pivot at 90 degrees, the same key moves the player along negative x and the
        // model turns to yaw 270.
        controller.CamYawPivot.transform.rotation = new Vector3(0, 90, 0);
        Hold(1f, KeyCode.W);
        Assert.InRange(player.transform.position.x, -5.2f, -4.8f);
        Assert.Equal(270f, model.transform.rotation.y, 2);

        Engine.Step(Dt);
        Engine.Step(Dt);
        Assert.Same(controller.idleAnimation, controller.animatorComponent.currentAnimation);

        // A fresh rig with walkParticles set to null must still walk and then stop into idle.
        Engine.Reset();
        BuildPlayer();
        controller.walkParticles = null;
        Hold(0.5f, KeyCode.W);
        Hold(0.1f);
        Assert.True(player.transform.position.z < -2f);
        Assert.Same(controller.idleAnimation, controller.animatorComponent.currentAnimation);
    }

    [Fact]
    public void OppositeKeysCancelPauseAndDisabledMovementHoldThePlayer()
    {
        Hold(0.5f, KeyCode.W, KeyCode.S);
        Assert.Equal(Vector3.zero, player.transform.position);

        GlobalSettings.pauseOn = true;
        Hold(0.5f, KeyCode.W);
        Assert.Equal(Vector3.zero, player.transform.position);

        GlobalSettings.pauseOn = false;
        controller.DisablePlayerMovement(true);
        Hold(0.5f, KeyCode.D);
        Assert.Equal(Vector3.zero, player.transform.position);

        controller.DisablePlayerMovement(false);
        Engine.Run(15.1f);
        var voice = controller.playerAudioManager;
        Assert.Equal(new[] { voice.idleSound1 }, voice.audioSource.played.Select(p => p.clip));
    }

    [Fact]
    public void SpaceJumpsOnceAndLandingGoesBackToIdle()
    {
        Press(KeyCode.Space);
        Assert.False(controller.isPlayerGround());
        Assert.Contains(footsteps.JumpVoiceLine, Played(feet));
        float highest = 0f;
        // Space is pressed on the even frames below 30, fifteen presses in all, yet the peak stays
        // between 0.4 and 0.47. Presses made in the air therefore add no height.
        for (int i = 0; i < 60; i++)
        {
            Engine.Step(Dt, i % 2 == 0 && i < 30 ? new[] { KeyCode.Space } : new KeyCode[0]);
            highest = System.Math.Max(highest, player.transform.position.y);
        }
        Assert.InRange(highest, 0.4f, 0.47f);
        Assert.True(controller.isPlayerGround());
        Assert.Equal(0f, player.transform.position.y);
        Assert.Same(controller.idleAnimation, controller.animatorComponent.currentAnimation);
        Engine.Run(0.3f);
        Assert.Contains(footsteps.glassJumpClips, Played(feet));
        Assert.True(controller.landingParticles.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ATrampolineBouncesThePlayerAndPatrolsBetweenItsPoints()
    {
        // The trampoline sits at z = 3 with a trigger collider, patrols from x = 0 to x = 10, and
        // has a constraint whose child is the spring.
        var trampoline = Make("Trampoline").AddComponent<Trampoline>();
        trampoline.controller = controller;
        trampoline.PlayerTrigger = player;
        trampoline.trampolineSound = new AudioClip();
        trampoline.gameObject.AddComponent<Collider>().isTrigger = true;
        trampoline.transform.position = new Vector3(0, 0, 3);
        var patrol = trampoline.gameObject.AddComponent<TrampolinePatrol>();
        patrol.Point01 = new Vector3(0, 0, 3);
        patrol.Point02 = new Vector3(10, 0, 3);
        var spring = Make("Spring");
        trampoline.gameObject.AddComponent<TrampolineConstraint>().child = spring;
        Engine.Step(Dt);

        // One frame after the player is put on the trampoline, the player is off the ground and
        // trampolineSound has played. Half a second later its height is between 3 and 5.2.
        player.transform.position = trampoline.transform.position;
        Engine.Step(Dt);
        Assert.False(controller.isPlayerGround());
        Assert.Contains(trampoline.trampolineSound, Played(trampoline.gameObject));
        Engine.Run(0.5f);
        Assert.InRange(player.transform.position.y, 3f, 5.2f);

        // After eight more seconds, the spring's local position equals the trampoline's, x is
        // within the patrol points, and yaw is within 0.1 of 90 or 270.
        Engine.Run(8f);
        Assert.Equal(trampoline.transform.localPosition, spring.transform.localPosition);
        float x = trampoline.transform.position.x;
        Assert.InRange(x, 0f, 10f);
        float yaw = trampoline.transform.rotation.y;
        Assert.True(System.Math.Abs(yaw - 90f) < 0.1f || System.Math.Abs(yaw - 270f) < 0.1f);
    }

    [Fact]
    public void ChemicalWasteKnocksThePlayerBackThenItStands()
    {
        var waste = Make("Waste").AddComponent<ChemicalWaste>();
        waste.Footstep = feet;
        waste.player = controller;
        waste.audioSource = waste.gameObject.AddComponent<AudioSource>();
        waste.puddleSound1 = new AudioClip();
        waste.gameObject.AddComponent<Collider>().isTrigger = true;
        // At z = 1.5 the waste does not reach the player at the origin, so the first frame plays
        // nothing. At z = 0.8 the two overlap.
        waste.transform.position = new Vector3(0, 0, 1.5f);
        Engine.Step(Dt);
        Assert.Empty(waste.audioSource.played);

        player.transform.position = new Vector3(0, 0, 0.8f);
        Engine.Step(Dt);
        Assert.Single(waste.audioSource.played);
        var voice = controller.playerAudioManager;
        Assert.Equal(new[] { voice.injuredSound1 }, voice.audioSource.played.Select(p => p.clip));
        Assert.Same(controller.knockbackAnimation, controller.animatorComponent.currentAnimation);
        // The first second throws the player past z = -100. The next 1.1 seconds end in idle with
        // less than 60 further units backwards, so most of the distance comes in the first second.
        Engine.Run(1f);
        float halfway = player.transform.position.z;
        Assert.True(halfway < -100f);
        Engine.Run(1.1f);
        Assert.Same(controller.idleAnimation, controller.animatorComponent.currentAnimation);
        Assert.True(player.transform.position.z - halfway > -60f);
    }

    [Fact]
    public void CaughtThePlayerFadesRespawnsAtItsStartAndRestoresEnemies()
    {
        // Start runs with the player at (4,0,4) and the rat at (9,0,9). Both are then moved, so
        // the respawn can be seen to put them back.
        player.transform.position = new Vector3(4, 0, 4);
        var rat = Make("Rat").AddComponent<EnemyAI>();
        rat.transform.position = new Vector3(9, 0, 9);
        status.Enemy1 = rat;
        status.Start();
        Engine.Step(Dt);
        rat.transform.position = new Vector3(1, 0, 1);
        player.transform.position = new Vector3(20, 0, 20);

        // Calling PlayerCaughtByEnemy on every frame for 4.5 seconds leaves the death screen at
        // alpha 1 and pausing off, with the player not yet moved.
        for (float t = 0f; t < 4.5f; t += Dt)
        {
            status.PlayerCaughtByEnemy();
            Engine.Step(Dt);
        }
        Assert.False(GlobalSettings.canPause);
        Assert.Equal(1f, status.DeathScreen.color.a);
        Assert.Equal(new Vector3(20, 0, 20), player.transform.position);
        // Another 1.6 seconds bring both back to where they were when Start ran. Two more seconds
        // fade the screen out, allow pausing again and clear deathSequenceActive.
        Engine.Run(1.6f);
        Assert.Equal(new Vector3(4, 0, 4), player.transform.position);
        Assert.Equal(new Vector3(9, 0, 9), rat.transform.position);
        Engine.Run(2f);
        Assert.Equal(0f, status.DeathScreen.color.a);
        Assert.True(GlobalSettings.canPause);
        Assert.False(status.deathSequenceActive);
    }

    [Fact]
    public void CheckpointsSaveHigherOnlyAndRespawnRestoresObjects()
    {
        var manager = Make("CheckpointManager").AddComponent<CheckpointObjectManager>();
        manager.inventory = inventory;
        Engine.Step(Dt);
        var block = Make("Block");
        block.AddComponent<Collider>();
        var grab = Fill(block.AddComponent<GrabObject>());
        grab.playerTransform = player;
        block.transform.position = new Vector3(30, 0, 0);
        Engine.Step(Dt);

        // Checkpoint 2 at z = 10 is reached before checkpoint 1 at z = 20. Touching 2 deactivates
        // it, while touching 1 afterwards leaves 1 active.
        var second = Checkpoint(2, new Vector3(0, 0, 10));
        var first = Checkpoint(1, new Vector3(0, 0, 20));
        Engine.Step(Dt);
        player.transform.position = second.transform.position;
        Engine.Step(Dt);
        Assert.False(second.gameObject.activeSelf);
        player.transform.position = first.transform.position;
        Engine.Step(Dt);
        Assert.True(first.gameObject.activeSelf);

        block.transform.position = new Vector3(40, 0, 0);
        // K plus 6.5 seconds respawns the player at checkpoint 2 and moves the block from x = 40
        // back to x = 30, where it was when that checkpoint was reached.
        Press(KeyCode.K);
        Engine.Run(6.5f);
        Assert.Equal(new Vector3(0, 0, 10), player.transform.position);
        Assert.Equal(new Vector3(30, 0, 0), block.transform.position);
    }

    Checkpoint Checkpoint(int number, Vector3 at)
    {
        var checkpoint = Make("Checkpoint" + number).AddComponent<Checkpoint>();
        checkpoint.CheckpointNum = number;
        checkpoint.Player = player;
        checkpoint.playerStatus = status;
        checkpoint.gameObject.AddComponent<Collider>().isTrigger = true;
        checkpoint.transform.position = at;
        return checkpoint;
    }

    [Fact]
    public void FootstepsPlayOnTheFootFramesWithTheSurfaceWalkedOn()
    {
        var animator = controller.animatorComponent;
        var stone = Make("Stone");
        stone.tag = "Stone";
        stone.AddComponent<Collider>().isTrigger = true;
        stone.transform.position = new Vector3(0, 0, 5);
        var odd = Make("Odd");
        odd.tag = "Lava";
        odd.AddComponent<Collider>().isTrigger = true;
        odd.transform.position = new Vector3(0, 0, 10);

        // The player touches the Stone trigger and then one tagged Lava. Although Lava came last,
        // the footsteps played afterwards carry Surface = Stone.
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Step(Dt);
        player.transform.position = new Vector3(0, 0, 10);
        Engine.Step(Dt);
        // Setting currentTime and calling AudioUpdate stands in for the animation reaching each
        // frame. Two of the four frames produce a step.
        foreach (float frame in new[] { 5f, 14f, 20f, 36f })
        {
            animator.currentTime = frame;
            footsteps.AudioUpdate();
        }
        var steps = feet.GetComponent<AudioSource>().played;
        Assert.Equal(2, steps.Count);
        Assert.All(steps, s => Assert.Equal(new[] { "Stone" }, s.values));
        Assert.All(steps, s => Assert.Equal(new[] { "Surface" }, s.names));
    }
}
