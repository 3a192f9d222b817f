using UnityEngine;

/// <summary>
/// One prize slot of the prize cabinet: the prize's counts per colour, its price and the sell
/// buttons (each with its sprite as first child).
/// </summary>
public class pUIPrizeCabinetSlotReferences : MonoBehaviour
{
    public UILabel prizeNameLbl;
    public UILabel coinsLabel;
    public UILabel bucksLabel;

    public UILabel countYellow;
    public UILabel countBlue;
    public UILabel countRed;

    public GameObject btnSellYellow;
    public GameObject btnSellBlue;
    public GameObject btnSellRed;
}
