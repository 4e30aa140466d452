/*
 * Runs a level in which the animals under the level's "Horses" object are driven one at a time, as
 * cars, into the train's animal cart, after which the train moves on. Start turns on the level
 * chosen by the saved "levelSelected" preference, turns on its first car checkpoint and counts the
 * horses. switchToHorseMode either gives the next unplaced horse to the car camera and points its
 * arrow at a cart collider, or, once animalEntered equals animalCount, ends certain levels or
 * moves every horse into the cart and calls switchToCarMode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrainMainGameLogic : MonoBehaviour
{
    public GameObject levelsContainer;
    GameObject level;
    public GameObject[] trainCarts;

    [HideInInspector]
	public int animalCount;
    [HideInInspector]
    public int animalEntered;

    public GameObject animalCart;
    
    public GameObject CNControlCamera;
    public GameObject ramp;
    public GameObject canvas;
    public GameObject mainCamera;
    public GameObject rccCarCamera;
    public GameObject rccCarCanvas;
    
    void Start ()
    {
        // A missing "levelSelected" key reads as 0, so "Level_0" is looked for; with 4 saved it
        // looks for "Level_4", and if several children match, the last one wins.
        foreach (Transform item in levelsContainer.transform)
        {
            if(item.name == "Level_" + PlayerPrefs.GetInt("levelSelected"))
            {
                level = item.gameObject;

            }
        }

        level.gameObject.SetActive(true);

        foreach (Transform child in level.transform)
        {
            if (child.name == "CheckPointsForCars")
            {
                // Only the first checkpoint child is activated.
                child.GetChild(0).gameObject.SetActive(true);
            }
        }

        foreach (Transform child in level.transform)
        {
            if(child.name == "Horses")
            {
                foreach (Transform horse in child)
                {
                    // Counts only direct children of "Horses", and the total is later compared
                    // with animalEntered.
                    animalCount++;
                }
            }
        }
    }

    void Update ()
    {

    }

    public void switchToHorseMode()
    {

        mainCamera.gameObject.SetActive(false);

        // Puts the UI manager's gear back to mode 1 and shows sprite 1 each time this runs.
        GetComponent<TrainMainGameUIManager>().i = 1;
        GetComponent<TrainMainGameUIManager>().gearMode = 1;
        GetComponent<TrainMainGameUIManager>().gearImage.sprite = GetComponent<TrainMainGameUIManager>().GearSprite[GetComponent<TrainMainGameUIManager>().gearMode];

        if(animalEntered == animalCount)
        {
            // These three levels end here without moving the horses into the cart.
            if(level.name == "Level_2" || level.name == "Level_3" || level.name == "Level_6")
            {
                GameObject.Find("ScriptManager").GetComponent<TrainMainGameUIManager>().levelCompleted();
            }
            else
            {
                switchToCarMode();

                foreach (Transform child in level.transform)
                {
                    if (child.name == "Horses")
                    {
                        // The children are copied first because reparenting them while looping
                        // over child would change the list being looped over.
                        Transform[] horses = new Transform[child.childCount];
                        for (int h = 0; h < horses.Length; h++)
                        {
                            horses[h] = child.GetChild(h);
                        }

                        foreach (Transform horse in horses)
                        {
                            horse.transform.parent = animalCart.transform;
                            // The engine is stopped before the components go; Destroy only takes
                            // effect at the end of the frame.
                            horse.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
                            Destroy(horse.GetComponent<Rigidbody>());
                            Destroy(horse.GetComponent<RCCCarControllerV2>());
                        }
                    }
                }
            }
        }
        else
        {
            ramp.gameObject.SetActive(true);
            rccCarCamera.gameObject.SetActive(true);
            rccCarCanvas.gameObject.SetActive(true);

            foreach (Transform child in level.transform)
            {
                if (child.name == "Horses")
                {
                    foreach (Transform horse in child.transform)
                    {
                        // Horses renamed "ANIMAL_PLACED" are skipped, and the return means only
                        // the first unplaced horse gets control.
                        if (horse.name != "ANIMAL_PLACED")
                        {
                            rccCarCamera.GetComponent<RCCCarCamera>().playerCar = horse.transform;

                            horse.GetComponent<RCCCarControllerV2>().enabled = true;
                            horse.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);

                            setArrowForCar(horse.gameObject, animalCart);

                            return;
                        }
                    }
                }
            }
        }
    }

    void setArrowForCar(GameObject car, GameObject trailer)
    {
        foreach (Transform child in car.transform)
        {
            if (child.name == "Arrow")
            {
                child.gameObject.SetActive(true);

                foreach (Transform child2 in trailer.transform)
                {
                    if(child2.name == "AnimalColliders")
                    {
                        foreach (Transform item in child2.transform)
                        {
                            // Aims at the slot for the next animal: with 2 entered,
                            // "AnimalCollider_3"; if none matches, Target is left as it was.
                            if(item.gameObject.name == "AnimalCollider_" + (animalEntered + 1))
                            {
                                child.gameObject.GetComponent<LookAtTargetController>().Target = item;
                            }
                        }
                    }
                }

            }
        }

    }

    public void switchToCarMode()
    {
        for (int i = 0; i < trainCarts.Length; i++)
        {
            // Every cart needs a splineMove component, or this throws.
            trainCarts[i].GetComponent<SWS.splineMove>().Resume();
        }

        canvas.gameObject.SetActive(true);
        rccCarCamera.gameObject.SetActive(false);
        rccCarCanvas.gameObject.SetActive(false);
        // Undoes the main-camera switch-off made in switchToHorseMode.
        mainCamera.gameObject.SetActive(true);
        ramp.gameObject.SetActive(false);
    }
}
