using UnityEngine;

/// <summary>
/// Sound objects that scripts switch on and off, on the scene object named AudioReferences.
/// </summary>
public class pAudioReferences : MonoBehaviour
{
    public GameObject PigmySpinningSound;
}
