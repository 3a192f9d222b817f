using UnityEngine;

/// <summary>
/// One research slot of the coin lab.
/// </summary>
public class pSlotReferences : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblLevel;
    // One star per level, up to the cap of 10.
    public GameObject[] levelStars = new GameObject[10];
    public GameObject bgNeon;
    public GameObject unlockStates;
    public GameObject btnQuest;
    public GameObject maxedOut;

    // Recipe: three prizes, each with a check mark and a count.
    public GameObject[] checks = new GameObject[3];
    public UILabel lblCount1;
    public UILabel lblCount2;
    public UILabel lblCount3;

    // Research
    public GameObject btnResearch;
    public GameObject btnInstant;
    public UILabel lblInstantCost;
    public GameObject btnSpeedUp;
    public UILabel lblSpeedUpCost;
    public GameObject fillBar;
    public GameObject fillBarCover;
    public UILabel lblTime;
}
