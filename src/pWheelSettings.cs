using UnityEngine;

/// <summary>
/// Spin constants for cWheel, on the same object as pUIGrandWheelReferences. Speeds are in
/// degrees a second and positive; the decelerations are negative, as cWheel.StartSpin expects.
/// A spin slows from spinMaxSpeed to spinCoastSpeed in 1.5 s, then coasts to a stop in 2 s:
/// 3.5 s and about 765 degrees in all, with a tick every spinAudioTickDistance degrees.
/// Turned frame by frame, the wheel ends short of cWheel's planned stop by half a frame's turn at
/// spinMaxSpeed (6 degrees at 50 frames a second), inside the 7 degree margin that cWheel leaves
/// at each edge of the winning wedge.
/// </summary>
public class pWheelSettings : MonoBehaviour
{
    public float spinMaxSpeed = 600f;
    public float spinDecel = -280f;
    public float spinCoastSpeed = 180f;
    public float spinCoastDecel = -90f;
    public float spinAudioTickDistance = 30f;
}
