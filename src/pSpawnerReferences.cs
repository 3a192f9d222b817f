using UnityEngine;

/// <summary>
/// The tables and the collect effect, on the scene object named SpawnerReferences. Coins and
/// prizes dropped on a table become children of its root; only the current table's root is shown.
/// </summary>
public class pSpawnerReferences : MonoBehaviour
{
    public GameObject oceanTable;
    public GameObject jungleTable;

    // Copied onto a prize as it floats away from the pouch.
    public GameObject pfx_prizeCollect;
}
