/*
 * Builds in memory the objects TrainMainGameLogic reads and returns the started logic. There are
 * six inactive levels, each with two inactive checkpoints and two horses that have a disabled
 * controller and an inactive arrow. There is also a cargo wagon with two animal colliders, one
 * train cart, and cameras, canvases and a ramp that start inactive. Start stores the chosen level
 * in PlayerPrefs before sending Start, and DriveIn does what the wagon's trigger does for one
 * horse.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene that TrainMainGameLogic expects, and starts it.
/// </summary>
public static class Scene
{
    public static TrainMainGameLogic Start(int levelSelected)
    {
        // ScriptManager carries both the logic and its UI manager, so the example and tests reach
        // the UI manager through logic.GetComponent.
        var logic = Create("ScriptManager").AddComponent<TrainMainGameLogic>();
        var ui = logic.gameObject.AddComponent<TrainMainGameUIManager>();
        ui.gearImage = logic.gameObject.AddComponent<Image>();
        // The horse-mode test expects gearImage to show element 1 after switching.
        ui.GearSprite = new[] { new Sprite { name = "Gear_R" }, new Sprite { name = "Gear_D" } };
        ui.levelCompletePanel = Create("LevelCompletePanel", false);
        logic.levelsContainer = Create("Levels");
        logic.animalCart = Create("AnimalCart");
        // The colliders sit under the wagon, so its childCount starts at 1; Program subtracts that
        // 1 to count horses, and the loading test expects 3 after two horses.
        var colliders = Create("AnimalColliders", true, logic.animalCart);
        for (int l = 1; l <= 6; l++)
        {
            // Levels are created in order, so Level_N is child N-1 of Levels; the tests read level
            // 4 as GetChild(3).
            var level = Create("Level_" + l, false, logic.levelsContainer);
            // Created first, checkpoints are child 0 of a level and the horses child 1.
            var checkPoints = Create("CheckPointsForCars", true, level);
            var horses = Create("Horses", true, level);
            for (int h = 1; h <= 2; h++)
            {
                Create("CheckPoint_" + h, false, checkPoints);
                var horse = Create("Horse_" + h, true, horses);
                horse.AddComponent<Rigidbody>();
                horse.AddComponent<RCCCarControllerV2>().enabled = false;
                Create("Arrow", false, horse).AddComponent<LookAtTargetController>();
                // Colliders are made only while building level 1, so the wagon holds two whichever
                // level is played.
                if (l == 1)
                {
                    Create("AnimalCollider_" + h, true, colliders);
                }
            }
        }
        logic.trainCarts = new[] { Create("TrainCart") };
        logic.trainCarts[0].AddComponent<SWS.splineMove>();
        logic.mainCamera = Create("MainCamera");
        logic.canvas = Create("Canvas", false);
        logic.ramp = Create("Ramp", false);
        logic.rccCarCamera = Create("RCCCarCamera", false);
        logic.rccCarCamera.AddComponent<RCCCarCamera>();
        logic.rccCarCanvas = Create("RCCCarCanvas", false);

        // Set before Start is sent, so the choice is in place when the logic's Start runs.
        PlayerPrefs.SetInt("levelSelected", levelSelected);
        // Invokes Start on each component of ScriptManager that declares one.
        logic.gameObject.SendMessage("Start");
        return logic;
    }

    // What the cargo wagon's trigger does once the steered horse is in.
    public static void DriveIn(TrainMainGameLogic logic)
    {
        // The horse-mode test shows that a horse named this way is passed over when the next horse
        // is chosen.
        logic.rccCarCamera.GetComponent<RCCCarCamera>().playerCar.name = "ANIMAL_PLACED";
        // Both Program's loop and the tests compare this count with animalCount, so it must rise
        // with each horse placed.
        logic.animalEntered++;
    }

    static GameObject Create(string name, bool active = true, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        // A root object gets a null parent, which the Transform setter takes without adding it to
        // any children list.
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }
}
