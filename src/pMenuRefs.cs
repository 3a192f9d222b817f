using UnityEngine;

/// <summary>
/// Reference holder for the main menu; cHudDialogs keeps a slot for it.
/// </summary>
public class pMenuRefs : MonoBehaviour
{
}
