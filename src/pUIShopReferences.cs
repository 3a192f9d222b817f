using UnityEngine;

/// <summary>
/// The shop screen: the player's currency labels and the free shop's default banner.
/// </summary>
public class pUIShopReferences : MonoBehaviour
{
    public UILabel lblCoins;
    public UILabel lblBucks;
    public UILabel lblGoldBars;
    public UILabel lblSpinTokens;

    // Shown when no bundle offer takes the free shop's banner slot.
    public GameObject freeShopDefaultBanner;
}
