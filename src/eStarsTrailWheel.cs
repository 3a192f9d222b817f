using UnityEngine;
using System.Collections;

/// <summary>
/// The star trail that shows what a wheel spin won. When it has played, the wheel takes the win
/// (cWheel.AwardAnimComplete refreshes the counters and frees the spin button).
/// </summary>
public class eStarsTrailWheel : MonoBehaviour
{
    public enum PrizeType
    {
        Coins,
        Bucks,
        Goldbars,
        Diamonds,
        Prize
    }

    public UILabel lblQuantity;
    public UISprite prizeSprite;
    public float trailTime = 1f;

    /// <summary>
    /// quantity is shown for currencies; prizeSpriteName (empty for currencies) for a prize.
    /// </summary>
    public void PlayTrailAnim(string quantity, PrizeType type, string prizeSpriteName)
    {
        StartCoroutine(Trail(quantity, type, prizeSpriteName));
    }

    IEnumerator Trail(string quantity, PrizeType type, string prizeSpriteName)
    {
        lblQuantity.text = quantity;
        NGUITools.SetActive(lblQuantity.gameObject, type != PrizeType.Prize);
        prizeSprite.spriteName = prizeSpriteName;
        NGUITools.SetActive(prizeSprite.gameObject, type == PrizeType.Prize);

        yield return new WaitForSeconds(trailTime);

        NGUITools.SetActive(lblQuantity.gameObject, false);
        NGUITools.SetActive(prizeSprite.gameObject, false);
        cWheel.AwardAnimComplete();
    }
}
