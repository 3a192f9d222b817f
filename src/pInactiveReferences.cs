using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Table props, spawn points and effect prefabs, on the scene object named InactiveReferences.
/// </summary>
public class pInactiveReferences : MonoBehaviour
{
    // Pigmy umbrellas: one prefab and one dummy ball per colour id (0 to 2).
    public GameObject[] umbrellas = new GameObject[3];
    public List<GameObject> leftDummyBalls = new List<GameObject>(new GameObject[3]);
    public List<GameObject> rightDummyBalls = new List<GameObject>(new GameObject[3]);

    public GameObject pigmyMeshLeft;
    public GameObject pigmyMeshRight;

    public GameObject umbrellaLeftSource;
    public GameObject umbrellaLeftMax;
    public GameObject umbrellaRightSource;
    public GameObject umbrellaRightMax;
    public GameObject umbrellaMid;

    // Coin cannon
    public GameObject cannonLeftSource;
    public GameObject cannonLeftMax;
    public GameObject cannonLeftMesh;
    public GameObject cannonRightSource;
    public GameObject cannonRightMax;
    public GameObject cannonRightMesh;
    public GameObject cannonMid;
    public GameObject cannonCoinFireEffect;
    public GameObject coinSmall;

    // Monkey coconut
    public GameObject cannonMissile;

    // Effects
    public GameObject pfx_karma_glow;
    public GameObject pfx_karmaShine;
    public GameObject concertEventParticals;
    public GameObject scienceEventParticals;
}
