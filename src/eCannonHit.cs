using UnityEngine;

/// <summary>
/// Removes the object destoryTime seconds (3 by default) after it spawns.
/// </summary>
public class eCannonHit : MonoBehaviour {
    public float destoryTime = 3;
	// Use this for initialization
    void Start()
    {
        Destroy(gameObject, destoryTime);
    }
}
