using UnityEngine;

/// <summary>
/// The roots of the screens that cUI switches between, on the scene object named UIReferences.
/// The quest map and the prize cabinet are scenes of their own and are not held here.
/// </summary>
public class pUIReferences : MonoBehaviour
{
    // The main HUD; shown only while the main menu is the active screen.
    public GameObject uiMainHud;

    // Screen roots: the coin lab has a child UICoinLabReferences, the grand wheel a child
    // UIGrandWheelReferences.
    public GameObject uiCoinLab;
    public GameObject uiGrandWheel;
    public pUIShopReferences uiShop;
}
