using UnityEngine;

/// <summary>
/// Reference holder for the quest card's bottom bar; cQuestCard keeps a slot for it.
/// </summary>
public class pQuestCardBottomBarReferences : MonoBehaviour
{
}
