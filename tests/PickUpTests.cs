/*
 * Exercises level 1's interaction chain from the player. PlayerRig's pick-up, inventory, UI and
 * sfx pieces are joined by a Lvl1PickUpObjects script on the player, which also holds the block
 * puzzle, three placement areas and, in some facts, a balloon puzzle. A fact puts an object before
 * the model with InFront, lets Look run, then acts with E, the left mouse button or slot keys. It
 * checks the prompt and instruction texts, the held slot item, parents, collider states and the
 * clips the sfx source played. Puzzle blocks wait at x 50 to 54 and the areas at x -40 to -60,
 * away from the spot InFront uses.
 */
using System.Linq;
using Borealis;
using Xunit;

/// <summary>Pick-up, inventory, keys, placing and the level 1 block puzzle, driven from the player as level 1 holds it.</summary>
public class PickUpTests : PlayerRig
{
    Lvl1PickUpObjects level;
    BlockPuzzle puzzle;

    public PickUpTests()
    {
        BuildPlayer();
        level = player.AddComponent<Lvl1PickUpObjects>();
        level.pickUp = pickUp;
        level.inventorySystem = inventory;
        level.playerModel = model.transform;
        puzzle = Make("BlockPuzzle").AddComponent<BlockPuzzle>();
        puzzle.sfxManager = sfx;
        puzzle.Block01 = Block("PuzzleBlock1", new Vector3(50, 0, 0));
        puzzle.Block02 = Block("PuzzleBlock2", new Vector3(52, 0, 0));
        puzzle.Block03 = Block("PuzzleBlock3", new Vector3(54, 0, 0));
        Fill(puzzle);
        level.blockPuzzle = puzzle;
        level.PlaceArea1 = Area("blockSlot1", new Vector3(-40, 0, 0));
        level.PlaceArea2 = Area("blockSlot2", new Vector3(-50, 0, 0));
        level.PlaceArea3 = Area("blockSlot3", new Vector3(-60, 0, 0));
        Fill(level);
        Engine.Step(Dt);
    }

    /// <summary>A grabbable object on the PickUp layer.</summary>
    GameObject Block(string name, Vector3 at)
    {
        GameObject block = Make(name);
        block.layer = 8;
        block.transform.position = at;
        block.AddComponent<Collider>();
        block.AddComponent<OutLine>();
        block.AddComponent<MeshRenderer>();
        // The player is the parent a held block is moved under, and objectUISprite is the picture
        // the slot icon shows; both are checked right after a pick-up.
        var grab = block.AddComponent<GrabObject>();
        grab.rb = block.AddComponent<Rigidbody>();
        grab.playerTransform = player;
        grab.playerModelTransform = model.transform;
        grab.objectUISprite = new Sprite();
        return block;
    }

    GameObject Area(string name, Vector3 at)
    {
        GameObject area = Make(name);
        area.transform.position = at;
        area.AddComponent<OutLine>();
        area.AddComponent<MeshRenderer>();
        var place = area.AddComponent<PlaceableArea>();
        // Each area uses its own transform as the placement point.
        place.placementPoint = area.transform;
        place.uiScript = ui;
        return area;
    }

    /// <summary>Puts the object where the player's aim, the model's -forward, meets it.</summary>
    static void InFront(GameObject target) => target.transform.position = new Vector3(0, 0.5f, 1.5f + target.transform.scale.z / 2);

    /// <summary>A frame for the level script to see what is aimed at, and one for the prompt to follow.</summary>
    static void Look()
    {
        Engine.Step(Dt);
        Engine.Step(Dt);
    }

    /// <summary>
    /// Waits 1.1 s after the grab so the pick-up cooldown has passed and the next E acts again.
    /// </summary>
    GameObject PickUp(GameObject block)
    {
        InFront(block);
        Look();
        Press(KeyCode.E);
        Engine.Run(1.1f);
        return block;
    }

    [Fact]
    public void AimingPromptsAndEPicksUpThenDropsWhenTheCooldownIsOver()
    {
        GameObject block = Block("WoodBlock", new Vector3(30, 0, 0));
        // InFront sets z to 1.5 plus half the scale's z, so a depth of 1 gives z 2. After Look the
        // block is outlined and the grab prompt shows.
        InFront(block);
        Look();
        Assert.Equal("Press 'E' to grab", ui.grabMessageText.text);
        Assert.True(block.GetComponent<OutLine>().enabled);

        // A grab parents the block to the player at local (0, 0, 6), disables its collider and
        // shows its sprite in slot 1. An E straight after is ignored. Only after 1.1 s does E drop
        // it, undoing all three and hiding the icon.
        Press(KeyCode.E);
        Assert.Same(block, inventory.GetCurrentSlotItem());
        Assert.Same(player, block.transform.parent);
        Assert.False(block.GetComponent<Collider>().enabled);
        Assert.Same(block.GetComponent<GrabObject>().objectUISprite, inventory.icon1.sprite);
        Assert.Equal(new Vector3(0, 0, 6), block.transform.localPosition);

        Press(KeyCode.E);
        Assert.Same(block, inventory.GetCurrentSlotItem());

        Engine.Run(1.1f);
        Press(KeyCode.E);
        Assert.Null(inventory.GetCurrentSlotItem());
        Assert.NotSame(player, block.transform.parent);
        Assert.True(block.GetComponent<Collider>().enabled);
        Assert.False(inventory.icon1.gameObject.activeSelf);
    }

    [Fact]
    public void WalkingSidewaysUpToABlockTurnsTheAimToItAndEGrabsIt()
    {
        GameObject block = Block("WoodBlock", new Vector3(3, 0.5f, 0));
        // Twelve frames holding D are enough for the aim to reach a block sitting at x 3 beside
        // the player.
        for (int i = 0; i < 12; i++) Engine.Step(Dt, KeyCode.D);
        Look();
        Press(KeyCode.E);
        Assert.Same(block, inventory.GetCurrentSlotItem());
    }

    [Fact]
    public void SlotKeysSwitchTheHeldItemAndTheBorders()
    {
        GameObject first = PickUp(Block("WoodBlock", new Vector3(30, 0, 0)));
        // Switching slots moves the border at once, while the held item hides 0.6 s later and
        // leaves the new slot empty.
        Press(KeyCode.Alpha2);
        Assert.False(inventory.border1.gameObject.activeSelf);
        Assert.True(inventory.border2.gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.False(first.activeSelf);
        Assert.Null(inventory.GetCurrentSlotItem());

        GameObject second = PickUp(Block("StoneBlock", new Vector3(32, 0, 0)));
        Assert.Same(second, inventory.GetCurrentSlotItem());
        // Pressing 1 then 3 in successive frames ends on the empty third slot. Back on slot 1, the
        // first block reappears at scale 4 within 1.2 s.
        Press(KeyCode.Alpha1);
        Press(KeyCode.Alpha3);
        Engine.Run(0.6f);
        Assert.False(second.activeSelf);
        Press(KeyCode.Alpha1);
        Engine.Run(1.2f);
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        Assert.Equal(new Vector3(4, 4, 4), first.transform.localScale);
        Assert.Same(first, inventory.GetCurrentSlotItem());
    }

    [Fact]
    public void AFullSlotRefusesAnotherItem()
    {
        GameObject held = PickUp(Block("WoodBlock", new Vector3(30, 0, 0)));
        // StoreObject returns false while the current slot is taken and leaves the held item in
        // place.
        Assert.False(inventory.StoreObject(Block("StoneBlock", new Vector3(32, 0, 0)), null));
        Assert.Same(held, inventory.GetCurrentSlotItem());
    }

    [Fact]
    public void AClickOnABrittleCubeAndAStepOntoItBreakItAndFreeTheKey()
    {
        GameObject key = Make("PurpleKey");
        key.layer = 18;
        key.AddComponent<Collider>();
        key.AddComponent<OutLine>();
        // The key sits at z 2 on the cube's line of aim and is obtained only after the cube has
        // gone to x -1000.
        key.transform.position = new Vector3(0, 0.5f, 2);
        key.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        GameObject cubeObject = Make("BrittleCube");
        cubeObject.layer = 18;
        cubeObject.AddComponent<Collider>();
        cubeObject.AddComponent<OutLine>();
        var cube = cubeObject.AddComponent<BrittleCube>();
        cube.audioSource = sfx;
        cube.moreBrittleSound = new AudioClip();
        InFront(cubeObject);
        var top = Make("BrittleTop").AddComponent<BrittleBlockTrigger>();
        top.brittleCube = cube;
        top.gameObject.AddComponent<Collider>().isTrigger = true;
        top.transform.position = new Vector3(0, 1.2f, 2);
        Look();
        Assert.Equal("Click 'LMB' to break Object", ui.grabMessageText.text);

        // The click is not checked by itself. Once the player stands on the top trigger, one frame
        // moves the cube away, and moreBrittleSound is the only clip the sfx source has played.
        Press(KeyCode.Mouse0);
        player.transform.position = new Vector3(0, 1.2f, 2);
        Engine.Step(Dt);
        Assert.Equal(-1000f, cubeObject.transform.position.x);
        Assert.Equal(new[] { cube.moreBrittleSound }, sfx.sfxSource.played.Select(p => p.clip));

        player.transform.position = Vector3.zero;
        Look();
        Engine.Step(Dt, KeyCode.E);
        Assert.True(inventory.HasKey("PurpleKey"));
    }

    [Fact]
    public void AKeyIsStoredAskedForByNameAndUsedUp()
    {
        Assert.False(inventory.HasKey("PurpleKey"));
        GameObject key = Make("PurpleKey");
        key.layer = 18;
        key.AddComponent<Collider>();
        key.AddComponent<OutLine>();
        InFront(key);
        Look();
        Assert.Equal("Press 'E' to Obtain Item", ui.grabMessageText.text);
        // Holding E for one frame obtains the key, which is then known by its object name and
        // moved to x -1000.
        Engine.Step(Dt, KeyCode.E);
        Assert.True(inventory.HasKey("PurpleKey"));
        Assert.False(inventory.HasKey("key_vault"));
        Assert.Equal(-1000f, key.transform.position.x);

        var door = Make("Door");
        var objective = door.AddComponent<ObjectiveEvent>();
        objective.requiredKeyName = "key_vault";
        objective.inventory = inventory;
        objective.sfxManager = sfx;
        // With key_vault missing, the door stays at the origin and the log names the key. With
        // PurpleKey it goes to -1000 on every axis and the key is used up, so HasKey turns false.
        objective.InteractWithObject();
        Assert.Equal(Vector3.zero, door.transform.position);
        Assert.Contains("Log: Missing key item: key_vault", Debug.messages);

        objective.requiredKeyName = "PurpleKey";
        objective.InteractWithObject();
        Assert.Equal(new Vector3(-1000, -1000, -1000), door.transform.position);
        Assert.False(inventory.HasKey("PurpleKey"));
    }

    void Place(GameObject block, GameObject area)
    {
        // The player stands on the area's position to aim at it, then returns to the origin so the
        // next pick-up aims from the usual spot.
        PickUp(block);
        player.transform.position = area.transform.position;
        Look();
        Assert.Equal("Press 'E' to Place Object", ui.grabMessageText.text);
        Press(KeyCode.E);
        player.transform.position = Vector3.zero;
        Engine.Step(Dt);
    }

    [Fact]
    public void ThreeRightBlocksOpenTheChest()
    {
        Place(puzzle.Block01, level.PlaceArea1);
        Place(puzzle.Block02, level.PlaceArea2);
        Assert.False(puzzle.CheckIfPuzzleCompleted());
        Place(puzzle.Block03, level.PlaceArea3);
        Assert.True(puzzle.CheckIfPuzzleCompleted());
        // Once the puzzle is solved, an area no longer shows the place prompt even with a block
        // held.
        PickUp(Block("WoodBlock", new Vector3(30, 0, 0)));
        player.transform.position = level.PlaceArea1.transform.position;
        Look();
        Assert.NotEqual("Press 'E' to Place Object", ui.grabMessageText.text);
        Assert.False(puzzle.Chains.activeSelf);
        Engine.Run(8f);
        Assert.Equal(15f, puzzle.Lid.transform.position.y, 2);
        Assert.Equal(-8.25f, puzzle.Crystal.transform.position.y, 2);
        // Only these three clips are kept from the played list, so other sounds may fall between
        // them, but the order must be feedback, box open, level complete.
        Assert.Equal(new[] { puzzle.correctFeedbackClip, puzzle.boxOpen, puzzle.LevelComplete },
            sfx.sfxSource.played.Select(p => p.clip).Where(c => c == puzzle.correctFeedbackClip || c == puzzle.boxOpen || c == puzzle.LevelComplete));
        Assert.Equal("Yippie!! Pick up the Crystal", ui.instructions.text);
    }

    [Fact]
    public void PlacingOneOfThreeHeldPiecesKeepsTheCountAndTheUnlockObjective()
    {
        PickUp(puzzle.Block01);
        // Each piece goes to its own slot, with 0.6 s after each switch for the held piece to
        // hide, so three pieces are held at once.
        Press(KeyCode.Alpha2);
        Engine.Run(0.6f);
        PickUp(puzzle.Block02);
        Press(KeyCode.Alpha3);
        Engine.Run(0.6f);
        PickUp(puzzle.Block03);
        Assert.Equal("(3/3) Puzzle Piece collected", ui.progress.text);
        player.transform.position = level.PlaceArea3.transform.position;
        Look();
        // Placing the third slot's piece empties that slot but keeps the piece count at 3 and the
        // unlock objective text.
        Press(KeyCode.E);
        Assert.Null(inventory.GetCurrentSlotItem());
        Assert.Equal(3, pickUp.GetNumberOfPuzzlePiece());
        Assert.Equal("Unlock the Treasure Chest", ui.instructions.text);
    }

    [Fact]
    public void AWrongBlockResetsThePuzzleAndAnythingElseIsTheWrongObject()
    {
        Place(puzzle.Block02, level.PlaceArea1);
        Place(puzzle.Block01, level.PlaceArea2);
        Place(puzzle.Block03, level.PlaceArea3);
        Assert.False(puzzle.CheckIfPuzzleCompleted());
        // After a wrong full set, the count falls to 0, Block01 is at local (199, -7, -535), the
        // incorrect clip has played and the chains are active.
        Assert.Equal(0, pickUp.GetNumberOfPuzzlePiece());
        Assert.Contains(puzzle.incorrectFeedbackClip, sfx.sfxSource.played.Select(p => p.clip));
        Assert.Equal(new Vector3(199f, -7f, -535f), puzzle.Block01.transform.localPosition);
        Assert.True(puzzle.Chains.activeSelf);

        GameObject crate = Block("WoodBlock", new Vector3(30, 0, 0));
        PickUp(crate);
        player.transform.position = level.PlaceArea1.transform.position;
        Look();
        // Any other block on a slot gives "Wrong Object" and leaves the hand empty, yet PickUp can
        // grab it again from the origin.
        Engine.Step(Dt, KeyCode.E);
        Assert.Equal("Wrong Object", ui.instructions.text);
        Assert.Null(inventory.GetCurrentSlotItem());

        player.transform.position = Vector3.zero;
        PickUp(crate);
        Assert.Same(crate, inventory.GetCurrentSlotItem());
    }

    [Fact]
    public void ARespawnGivesBackTheHeldItemWithItsGrabObject()
    {
        var manager = Make("CheckpointManager").AddComponent<CheckpointObjectManager>();
        manager.inventory = inventory;
        Engine.Step(Dt);
        GameObject crate = PickUp(Block("WoodBlock", new Vector3(30, 0, 0)));
        // The load restores the slot item and the pick-up's GrabObject together; the E after the
        // cooldown then drops the crate as usual.
        manager.SaveAll();
        manager.LoadAll();
        Assert.Same(crate, inventory.GetCurrentSlotItem());
        Assert.Same(crate.GetComponent<GrabObject>(), pickUp.GetGrabObject());

        Engine.Run(1.1f);
        Press(KeyCode.E);
        Assert.Null(inventory.GetCurrentSlotItem());
        Assert.NotSame(player, crate.transform.parent);

        // A save made with empty hands loads as empty hands, without pulling the dropped crate
        // back under the player.
        manager.SaveAll();
        manager.LoadAll();
        Assert.Null(inventory.GetCurrentSlotItem());
        Assert.NotSame(player, crate.transform.parent);
    }

    [Fact]
    public void EOnAHintShowsItsPictureAndEAgainHidesIt()
    {
        GameObject board = Make("HintBoard");
        board.layer = 19;
        board.AddComponent<Collider>();
        board.AddComponent<OutLine>();
        var hint = Fill(board.AddComponent<Hint>());
        // The overlay renderer is read from the hint's hintOverlay field so its alpha can be
        // checked.
        var overlay = Get<SpriteRenderer>(hint, "hintOverlay");
        InFront(board);
        Look();
        Assert.Equal("Press 'E' To view Object", ui.grabMessageText.text);
        Assert.False(hint.isImageActive());

        // E and 1.1 s show the picture at full alpha without storing the board. With the board
        // moved out of aim to z 40, a second E still hides it, so closing does not depend on the
        // aim.
        Press(KeyCode.E);
        Engine.Run(1.1f);
        Assert.True(hint.isImageActive());
        Assert.Equal(1f, overlay.color.a);
        Assert.Null(inventory.GetCurrentSlotItem());

        board.transform.position = new Vector3(0, 0, 40);
        Press(KeyCode.E);
        Engine.Run(1.1f);
        Assert.False(hint.isImageActive());
        Assert.Equal(0f, overlay.color.a);
    }

    [Fact]
    public void AClickDragsAnObjectAndASecondClickLetsGoAgainAndAgain()
    {
        GameObject cart = Make("Cart");
        cart.layer = 12;
        cart.AddComponent<Collider>();
        cart.AddComponent<OutLine>();
        var drag = cart.AddComponent<PushAndPull>();
        cart.transform.position = new Vector3(0, 0.5f, 2);
        Look();
        Assert.Equal("Hold 'LMB' to Drag around", ui.grabMessageText.text);

        // Each click toggles dragging and the movement lock, and two rounds show it toggles
        // repeatedly.
        for (int round = 0; round < 2; round++)
        {
            Press(KeyCode.Mouse0);
            Assert.True(drag.isBeingPushedOrPulled);
            Assert.True(GlobalSettings.IsPlayerMovementDisable);
            Press(KeyCode.Mouse0);
            Assert.False(drag.isBeingPushedOrPulled);
            Assert.False(GlobalSettings.IsPlayerMovementDisable);
        }

        // While dragging, moving the player 3 along x moves the cart by the same 3 in one frame,
        // keeping y and z.
        Press(KeyCode.Mouse0);
        player.transform.position = new Vector3(3, 0, 0);
        Engine.Step(Dt);
        Assert.Equal(new Vector3(3, 0.5f, 2), cart.transform.position);
    }

    /// <summary>
    /// Five balloons at x 100 to 140 use the level's first two areas as their slots, and each has
    /// ObjectAbilities bound to the phone so Q and E can resize it.
    /// </summary>
    BalloonPuzzle Balloons()
    {
        var balloons = Make("BalloonPuzzle").AddComponent<BalloonPuzzle>();
        balloons.sfxManager = sfx;
        balloons.balloonSlot1 = level.PlaceArea1.transform;
        balloons.balloonSlot2 = level.PlaceArea2.transform;
        GameObject[] all = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            all[i] = Block("Balloon0" + (i + 1), new Vector3(100 + 10 * i, 0, 0));
            all[i].AddComponent<MeshRenderer>();
            Fill(all[i].AddComponent<ObjectAbilities>()).rc = phone;
        }
        balloons.Balloon01 = all[0];
        balloons.Balloon02 = all[1];
        balloons.Balloon03 = all[2];
        balloons.Balloon04 = all[3];
        balloons.Balloon05 = all[4];
        Fill(balloons);
        level.balloonPuzzle = balloons;
        Engine.Step(Dt);
        return balloons;
    }

    static GameObject[] All(BalloonPuzzle balloons) => new[] { balloons.Balloon01, balloons.Balloon02, balloons.Balloon03, balloons.Balloon04, balloons.Balloon05 };

    /// <summary>Makes a balloon small with the controller's E, if its start roll made it big.</summary>
    static void Small(GameObject balloon)
    {
        if (balloon.name == "BigBalloon") Assert.True(balloon.GetComponent<ObjectAbilities>().PerformAbility("E"));
    }

    [Fact]
    public void TheBigBlueAndSmallYellowBalloonsOpenTheCrystalCase()
    {
        // Sizes are rolled at start, so twenty fresh puzzles are built to see both names appear.
        // The sorted x positions show the five spots are kept, whatever order they are given out
        // in.
        var rolled = Enumerable.Range(0, 20).SelectMany(_ => All(Balloons())).Select(b => b.name).ToList();
        Assert.Contains("BigBalloon", rolled);
        Assert.Contains("SmallBalloon", rolled);

        BalloonPuzzle balloons = Balloons();
        GameObject blue = balloons.Balloon01, yellow = balloons.Balloon02;
        Assert.Same(balloons.BlueMaterial, blue.GetComponent<MeshRenderer>().material);
        Assert.Same(balloons.YellowMaterial, yellow.GetComponent<MeshRenderer>().material);
        var spots = All(balloons).Select(b => b.transform.position.x).OrderBy(x => x);
        Assert.Equal(new[] { 100f, 110f, 120f, 130f, 140f }, spots);

        Small(blue);
        Small(yellow);
        Assert.Equal("SmallBalloon", blue.name);

        // E on a small balloon is refused and returns false, while Q makes it BigBalloon at scale
        // 5.
        Assert.False(blue.GetComponent<ObjectAbilities>().PerformAbility("E"));
        Assert.True(blue.GetComponent<ObjectAbilities>().PerformAbility("Q"));
        Assert.Equal("BigBalloon", blue.name);
        Assert.Equal(new Vector3(5, 5, 5), blue.transform.localScale);

        // Big blue in slot 1 turns the slab yellow. Small yellow in slot 2 then turns it green and
        // hides the chains, and 13 s later the lid is at y 8 and the crystal at y -7.25.
        Place(blue, level.PlaceArea1);
        Assert.Same(balloons.YellowMaterial, balloons.Slab.GetComponent<MeshRenderer>().material);
        Place(yellow, level.PlaceArea2);
        Assert.Same(balloons.GreenMaterial, balloons.Slab.GetComponent<MeshRenderer>().material);
        Assert.False(balloons.Chains.activeSelf);
        Engine.Run(13f);
        Assert.Equal(8f, balloons.Lid.transform.position.y, 2);
        Assert.Equal(-7.25f, balloons.Crystal.transform.position.y, 2);
        Assert.Contains(balloons.LevelComplete, sfx.sfxSource.played.Select(p => p.clip));
    }

    [Fact]
    public void TwoWrongBalloonsFlashTheSlabRedAndReshuffle()
    {
        BalloonPuzzle balloons = Balloons();
        // A small blue balloon fails whatever size the yellow one rolled. The slab goes red, the
        // chains come back and Balloon01 lands between x 100 and 140. After 2.1 s the slab is
        // white and the balloon can be picked up again.
        Small(balloons.Balloon01);
        Place(balloons.Balloon01, level.PlaceArea1);
        Place(balloons.Balloon02, level.PlaceArea2);
        Assert.Same(balloons.RedMaterial, balloons.Slab.GetComponent<MeshRenderer>().material);
        Assert.Contains(balloons.incorrectFeedbackClip, sfx.sfxSource.played.Select(p => p.clip));
        Assert.True(balloons.Chains.activeSelf);
        Assert.InRange(balloons.Balloon01.transform.position.x, 100f, 140f);
        Engine.Run(2.1f);
        Assert.Same(balloons.WhiteMaterial, balloons.Slab.GetComponent<MeshRenderer>().material);
        PickUp(balloons.Balloon01);
        Assert.Same(balloons.Balloon01, inventory.GetCurrentSlotItem());
    }

    [Fact]
    public void EOnTheCrystalRunsTheRewardAndOpensTheDoor()
    {
        GameObject crystal = Make("Crystal_BtmLeft");
        crystal.layer = 14;
        crystal.AddComponent<Collider>();
        crystal.AddComponent<OutLine>();
        var reward = Fill(crystal.AddComponent<ObjectiveEvent>());
        reward.sfxManager = sfx;
        InFront(crystal);
        Look();
        Assert.Equal("Press 'E' to Obtain Item", ui.grabMessageText.text);

        // Obtaining the crystal locks movement and pausing and moves it to x -1000. Within 20 s
        // both come back, the level door's rotation y reads -90 and the goal clip has played.
        Engine.Step(Dt, KeyCode.E);
        Assert.True(GlobalSettings.IsPlayerMovementDisable);
        Assert.False(GlobalSettings.canPause);
        Assert.Equal(-1000f, crystal.transform.position.x);
        Engine.Run(20f);
        Assert.False(GlobalSettings.IsPlayerMovementDisable);
        Assert.True(GlobalSettings.canPause);
        Assert.Equal(-90f, level.level1Door.transform.localRotation.y, 1);
        Assert.Contains(reward.goalAchievedClip, sfx.sfxSource.played.Select(p => p.clip));
    }
}
