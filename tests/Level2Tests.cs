/*
 * Runs Level 2's objective flow from the player: the constructor adds Lvl2PickUpObjects to the
 * rig's player and lines up four trigger plates with PowerButton scripts, which serve as the cheat
 * buttons. The test steps on each plate, checks the progress and instruction texts, then places a
 * crystal in front of the player and presses E.
 */
using Borealis;
using Xunit;

/// <summary>Level 2's power plates and crystal, driven from the player as level 2 holds it.</summary>
public class Level2Tests : PlayerRig
{
    Lvl2PickUpObjects level;
    GameObject[] plates = new GameObject[4];

    public Level2Tests()
    {
        BuildPlayer();
        level = player.AddComponent<Lvl2PickUpObjects>();
        level.pickUp = pickUp;
        level.inventorySystem = inventory;
        level.playerModel = model.transform;
        for (int i = 0; i < 4; i++)
        {
            plates[i] = Make("Plate" + i);
            // The plates sit at x = 20, 40, 60 and 80, so a player at the origin stands on none of
            // them.
            plates[i].transform.position = new Vector3(20 * (i + 1), 0, 0);
            plates[i].AddComponent<Collider>().isTrigger = true;
            Fill(plates[i].AddComponent<PowerButton>());
        }
        level.cheat_btn1 = plates[0];
        level.cheat_btn2 = plates[1];
        level.cheat_btn3 = plates[2];
        level.cheat_btn4 = plates[3];
        // Fill runs last, so it keeps the plates and rig references assigned above.
        Fill(level);
        Engine.Step(Dt);
    }

    /// <summary>
    /// Standing on a plate for 0.1 s and then returning to the origin for 0.1 s makes the next
    /// StepOn a fresh trigger entry.
    /// </summary>
    void StepOn(GameObject plate)
    {
        player.transform.position = plate.transform.position;
        Engine.Run(0.1f);
        player.transform.position = Vector3.zero;
        Engine.Run(0.1f);
    }

    [Fact]
    public void EachPlateCountsOnceAndAllFourTurnTheObjectiveToTheCrystal()
    {
        Engine.Step(Dt);
        Assert.Equal("Power the mood board!", ui.instructions.text);
        StepOn(plates[0]);
        Assert.Equal("Activate Electricity Plates (1/4)", ui.progress.text);
        Assert.True(plates[0].GetComponent<PowerButton>().pressedButton.activeSelf);
        // Stepping on the same plate again must leave the count at 1/4.
        StepOn(plates[0]);
        Assert.Equal("Activate Electricity Plates (1/4)", ui.progress.text);
        foreach (int i in new[] { 1, 2, 3 }) StepOn(plates[i]);
        Assert.Equal("Activate Electricity Plates (4/4)", ui.progress.text);
        Engine.Step(Dt);
        Assert.Equal("Yippie!! Pick up the Crystal", ui.instructions.text);
        // A later call with a count of 1 must not roll the finished 4/4 text back.
        ui.ShowObjectiveProgress(true, ObjectivePrompt.LevelTwo_Msg_NumberOfButton, 1);
        Assert.Equal("Activate Electricity Plates (4/4)", ui.progress.text);

        GameObject crystal = Make("Crystal_Right");
        crystal.layer = 14;
        crystal.AddComponent<Collider>();
        crystal.AddComponent<OutLine>();
        var reward = Fill(crystal.AddComponent<ObjectiveEvent>());
        reward.sfxManager = sfx;
        // The crystal is placed just ahead of the player. One plain step comes before the frame
        // with E held down.
        crystal.transform.position = new Vector3(0, 1.5f, 2f);
        Engine.Step(Dt);
        Engine.Step(Dt, KeyCode.E);
        Assert.True(level.hasCrystalBeenCollected);
        Engine.Run(0.1f);
        Assert.Equal("Confront Dr. Hollow", ui.instructions.text);
    }
}
