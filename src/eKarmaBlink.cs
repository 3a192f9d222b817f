using UnityEngine;

/// <summary>
/// Flash on the HUD karma meter: StartAlpha shows it at full alpha and fades it out.
/// </summary>
public class eKarmaBlink : MonoBehaviour
{
    public float duration = 0.5f;

    public void StartAlpha()
    {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        tween.from = 1f;
        tween.to = 0f;
        tween.duration = duration;
        tween.ResetToBeginning();
        tween.enabled = true;
    }
}
