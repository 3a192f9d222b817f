using UnityEngine;

/// <summary>
/// Firework prefabs for cFireworks, on the scene object named FireworksReferences: the default
/// set, the quest map set and the slot set.
/// </summary>
public class pFireworksReferences : MonoBehaviour
{
    public GameObject purpleFireworks;
    public GameObject redFireworks;
    public GameObject yellowFireworks;

    public GameObject purpleFireworksQuest;
    public GameObject redFireworksQuest;
    public GameObject yellowFireworksQuest;

    public GameObject purpleFireworksSlot;
    public GameObject redFireworksSlot;
    public GameObject yellowFireworksSlot;
}
