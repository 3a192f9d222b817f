using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The grand wheel screen, on the child named UIGrandWheelReferences of the wheel kit (next to
/// its pWheelSettings).
/// </summary>
public class pUIGrandWheelReferences : MonoBehaviour
{
    public List<GameObject> defaultDeactivationList = new List<GameObject>();

    // Wheel
    public GameObject imgWheelSpinner;
    public GameObject wheelOcean;
    public GameObject wheelJungle;
    public UIImageButton btnSpin;
    public GameObject btnBuyTokens;
    public GameObject btnClose;
    public GameObject CloseBtn;
    public UISprite swipeToSpin;
    public UISprite tokenIcon;
    public UISprite getMoreInforBg;
    public Camera UICamera;
    public eStarsTrailWheel starAnimator;

    // Background
    public GameObject oceanHeaderFooterParent;
    public GameObject jungleHeaderFooterParent;
    public GameObject oceanTableBgElements;
    public GameObject jungleTableBgElements;
    public UISprite[] cloudSprites = new UISprite[3];

    // Counters
    public UILabel lblSpinTokens;
    public UILabel lblCoins;
    public UILabel lblBucks;
    public UILabel lblGoldBar;
    public UILabel lblDiamond;

    // Buy tokens dialog
    public GameObject dialogGroup;
    public GameObject dlg_shade;
    public GameObject dlg_bg;
    public GameObject dlg_tokens_ok;
    public GameObject dlg_tokens_ok_sprite;
    public GameObject dlg_btn_cancel;
    public GameObject dlg_caption_tokens;
    public GameObject dlg_icon_token_left;
    public GameObject dlg_icon_token_right;

    // Prize dialog
    public GameObject dlg_won_caption;
    public GameObject dlg_lbl_item_title;
    public GameObject prizeBox;
    public GameObject prizeBoXPrefab;
    public GameObject prizeBoxParent;
    public GameObject Prize2D;
    public UISprite prizeSprite;

    // Diamond dialog
    public GameObject diamondDialog;
    public UILabel you_Win_description;
    public UILabel diamondCount;

    // Clouds drift from cloudStartX to cloudEndX (local x) at cloudSpeed units a second, then
    // start over.
    public float cloudStartX = -600f;
    public float cloudEndX = 600f;
    public float cloudSpeed = 20f;

    /// <summary>
    /// Sets a cloud drifting across the sky. The first cloud starts where it is; the others start
    /// at the left edge after a random wait, so they spread out.
    /// </summary>
    public void runCloud(GameObject cloud, bool startInPlace)
    {
        StartCoroutine(DriftCloud(cloud.transform, startInPlace));
    }

    IEnumerator DriftCloud(Transform cloud, bool startInPlace)
    {
        if (!startInPlace)
        {
            cloud.localPosition = new Vector3(cloudStartX, cloud.localPosition.y, cloud.localPosition.z);
            yield return new WaitForSeconds(Random.Range(0f, (cloudEndX - cloudStartX) / cloudSpeed));
        }
        while (true)
        {
            Vector3 pos = cloud.localPosition;
            pos.x += cloudSpeed * Time.deltaTime;
            if (pos.x > cloudEndX)
            {
                pos.x = cloudStartX;
            }
            cloud.localPosition = pos;
            yield return null;
        }
    }

    /// <summary>
    /// Started by name from cWheel once the prize box plays its opening animation; shows the prize
    /// when the box has opened.
    /// </summary>
    IEnumerator AddPrize()
    {
        yield return new WaitForSeconds(1.5f);
        cWheel.AddPrize();
    }
}
