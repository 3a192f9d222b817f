using UnityEngine;

/// <summary>
/// Spin constants for cWheel, on the same object as pUIGrandWheelReferences. Speeds are in
/// degrees a second and negative (the wheel turns clockwise); the decelerations are positive.
/// A spin slows from spinMaxSpeed to spinCoastSpeed in 1.5 s, then coasts to a stop in 2 s:
/// 3.5 s and about 855 degrees in all, with a tick every spinAudioTickDistance degrees.
/// </summary>
public class pWheelSettings : MonoBehaviour
{
    public float spinMaxSpeed = -720f;
    public float spinDecel = 360f;
    public float spinCoastSpeed = -180f;
    public float spinCoastDecel = 90f;
    public float spinAudioTickDistance = 30f;
}
