using UnityEngine;

/// <summary>
/// The prize cabinet screen, on the child named UIPrizeCabinetReferences of the cabinet kit.
/// </summary>
public class pUIPrizeCabinetReferences : MonoBehaviour
{
    // One slot per prize (10) on each table.
    public pUIPrizeCabinetSlotReferences[] slots = new pUIPrizeCabinetSlotReferences[10];
    public pUIPrizeCabinetSlotReferences[] Vodooslots = new pUIPrizeCabinetSlotReferences[10];

    public UILabel coinsLabel;
    public UILabel bucksLabel;
    public GameObject floatingCoins;
    public GameObject floatingBucks;
    public GameObject dragCamera;
    public BoxCollider scrollDetector;

    // Table art
    public GameObject carnivalHF;
    public GameObject vodoHF;
    public GameObject topNotchA;
    public GameObject topNitchB;
    public GameObject closeBtn;

    // Sell confirmation dialog
    public GameObject dialogBlocker;
    public GameObject sellDialog;
    public UISprite dlgPrizeImg;
    public UISprite glowTint;
}
