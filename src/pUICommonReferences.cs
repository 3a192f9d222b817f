using UnityEngine;

/// <summary>
/// Reference holder for shared UI; cLabNotification keeps a slot for it.
/// </summary>
public class pUICommonReferences : MonoBehaviour
{
}
