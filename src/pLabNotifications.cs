using UnityEngine;

/// <summary>
/// The lab notification banner (the upgrade banner and the offer banner), on the object that
/// AppstateHelper.uiLabNotification points at.
/// </summary>
public class pLabNotifications : MonoBehaviour
{
    // Slide tweens. cLabNotification swaps tweenOfferNotification into tween for an offer banner
    // and puts the upgrade tween back afterwards.
    public TweenPosition tween;
    public TweenPosition tweenOfferNotification;

    // Upgrade banner
    public GameObject bgStarted;
    public GameObject bgCompleted;
    public UILabel title;
    public UILabel level;
    // One icon per upgrade id (id - 1): 10 chips, 10 karma powers; one per Special cell (ids 1, 2, 4, 5).
    public GameObject[] iconCoins = new GameObject[10];
    public GameObject[] iconKarma = new GameObject[10];
    public GameObject[] iconSpeical = new GameObject[4];

    // Offer banner
    public GameObject offer_slide;
    public GameObject coinsOffer;
    public UILabel coinsCount;
    public GameObject bucksOffer;
    public GameObject bucksbonus;
    public UILabel bucksCount;
    public GameObject SpinTokenOffer;
    public GameObject spinTokenBonus;
    public UILabel tokenCount;
    public GameObject bonusBucksDialogue;
    public GameObject bonusSpinTokenDialogue;
}
