using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inside the QuestCard prefab: the card's cells (each with a pQuestCellReferences) and its
/// tutorial arrows.
/// </summary>
public class pQuestCardReferences : MonoBehaviour
{
    // A card has at most 12 cells.
    public List<GameObject> cellsList = new List<GameObject>(new GameObject[12]);

    public GameObject TutorialArrowQuestStep1;
    public GameObject TutorialArrowQuestStep2;
}
