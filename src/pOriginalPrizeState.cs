using UnityEngine;

/// <summary>
/// Remembers a prize's rotation when it is made, so PrizeFloatAway can put it back.
/// </summary>
public class pOriginalPrizeState : MonoBehaviour
{
    public Quaternion originalRotation = Quaternion.identity;

    void Awake()
    {
        originalRotation = transform.rotation;
    }
}
