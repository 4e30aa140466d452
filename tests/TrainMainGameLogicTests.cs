/*
 * Each test builds a fresh scene with Scene.Start, then calls switchToHorseMode, switchToCarMode
 * or DriveIn in the order the buttons and the wagon trigger would, and checks the scene's objects.
 * PlayerPrefs and GameObject's list of all objects are static, so objects from earlier tests'
 * scenes stay in that list. The stub's Find returns the newest active match.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Plays TrainMainGameLogic on the example's scene as the engine, buttons and triggers would.
/// </summary>
public class TrainMainGameLogicTests
{
    [Fact]
    public void StartActivatesTheChosenLevel()
    {
        var logic = Scene.Start(4);
        // Level 4 is child 3 because Scene creates Level_1 to Level_6 in order.
        var level = logic.levelsContainer.transform.GetChild(3);
        Assert.True(level.gameObject.activeSelf);
        var checkPoints = level.GetChild(0);
        // Only the first checkpoint is expected on; the second stays inactive.
        Assert.True(checkPoints.GetChild(0).gameObject.activeSelf && !checkPoints.GetChild(1).gameObject.activeSelf);
        Assert.Equal(2, logic.animalCount);
    }

    [Fact]
    public void HorseModeSteersTheFirstHorseNotPlaced()
    {
        var logic = Scene.Start(1);
        var horses = logic.levelsContainer.transform.GetChild(0).GetChild(1);
        // Marks the first horse placed and counts it, as DriveIn would, so horse mode must pick
        // Horse_2.
        horses.GetChild(0).name = "ANIMAL_PLACED";
        logic.animalEntered = 1;
        logic.switchToHorseMode();

        var ui = logic.GetComponent<TrainMainGameUIManager>();
        // One tuple compares i, gearMode and the shown sprite together.
        Assert.Equal((1, 1, ui.GearSprite[1]), (ui.i, ui.gearMode, ui.gearImage.sprite));
        Assert.True(!logic.mainCamera.activeSelf && logic.ramp.activeSelf && logic.rccCarCamera.activeSelf && logic.rccCarCanvas.activeSelf);
        var horse = logic.rccCarCamera.GetComponent<RCCCarCamera>().playerCar;
        var controller = horse.GetComponent<RCCCarControllerV2>();
        Assert.True(horse == horses.GetChild(1) && controller.enabled && controller.engineRunning);
        var arrow = horse.GetChild(0);
        arrow.gameObject.SendMessage("Update");
        // Horse_2's arrow is expected to point at AnimalCollider_2.
        Assert.True(arrow.gameObject.activeSelf && arrow.facing.name == "AnimalCollider_2");
    }

    [Fact]
    public void LastHorseInCompletesLevel2()
    {
        var logic = Scene.Start(2);
        // Jumping animalEntered straight to animalCount skips steering; on level 2 the next
        // horse-mode call should show the panel.
        logic.animalEntered = logic.animalCount;
        logic.switchToHorseMode();
        Assert.True(logic.GetComponent<TrainMainGameUIManager>().levelCompletePanel.activeSelf);
    }

    [Fact]
    public void LastHorseInOnLevel1LoadsTheHorsesAndDrivesOn()
    {
        var logic = Scene.Start(1);
        var horses = logic.levelsContainer.transform.GetChild(0).GetChild(1).Cast<Transform>().ToArray();
        var controllers = horses.Select(h => h.GetComponent<RCCCarControllerV2>()).ToArray();
        // Two rounds place both horses; the call after the loop is the one made with all of them
        // in.
        for (int h = 0; h < logic.animalCount; h++)
        {
            logic.switchToHorseMode();
            Scene.DriveIn(logic);
        }
        logic.switchToHorseMode();

        Assert.True(logic.mainCamera.activeSelf);
        // Two loaded horses plus the AnimalColliders child make 3.
        Assert.Equal(3, logic.animalCart.transform.childCount);
        // The cast lets ?? combine the two component types, so one Null check covers both
        // Rigidbody and controller being gone.
        Assert.All(horses, h => Assert.Null(h.GetComponent<Rigidbody>() ?? (Component)h.GetComponent<RCCCarControllerV2>()));
        // The controllers were captured before loading because GetComponent no longer finds them;
        // each must end with its engine stopped.
        Assert.DoesNotContain(controllers, c => c.engineRunning);
    }

    [Fact]
    public void CarModeDrivesTheTrain()
    {
        var logic = Scene.Start(1);
        logic.switchToHorseMode();
        logic.switchToCarMode();
        Assert.True(logic.trainCarts[0].GetComponent<SWS.splineMove>().moving && logic.canvas.activeSelf && logic.mainCamera.activeSelf);
        Assert.False(logic.rccCarCamera.activeSelf || logic.rccCarCanvas.activeSelf || logic.ramp.activeSelf);
    }
}
