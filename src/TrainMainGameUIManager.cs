using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gear and, when the level ends, the level-complete panel.
/// </summary>
public class TrainMainGameUIManager : MonoBehaviour
{
    public int i;
    public int gearMode;
    public Image gearImage;
    public Sprite[] GearSprite;
    public GameObject levelCompletePanel;

    public void levelCompleted()
    {
        levelCompletePanel.SetActive(true);
    }
}
