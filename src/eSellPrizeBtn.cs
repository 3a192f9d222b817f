/*
 * Sell button on one prize in the cabinet, set up with prize, color and table ids. A click stores
 * these as the selected prize. An important prize gets a confirmation dialog, with this button's
 * position recorded for it. Any other prize sells at once: the bucks and coins icons float from
 * the button, and the count labels refresh after 0.35 s.
 */
using UnityEngine;
using System.Collections;

public class eSellPrizeBtn : MonoBehaviour 
{
	public int prizeId = 0;
	public int colorId = 0;
	private pUIPrizeCabinetReferences refs;
	public int tableId;
	
	void Start()
	{
		// The cabinet references are found by object name once in Start; the float animation and
		// the coroutine host both use them.
		refs = GameObject.Find ("UIPrizeCabinetReferences").GetComponent<pUIPrizeCabinetReferences>();
    }

    private void OnClick()
    {
		cPrizeCabinet.SetSelectedPrizeInfo(prizeId, colorId, tableId);

        if (cPrizeData.IsImportantPrize(tableId, prizeId, colorId) == true)
        {
			cPrizeCabinet.sellbuttonPos = gameObject.transform.localPosition;
            cPrizeCabinet.ShowSellConfirmationDialog(prizeId, colorId, tableId);
        }
		else
		{
			cPrizeCabinet.SellSelectedPrize();
			FloatCoinsAndBucks();
			// The coroutine runs on refs, so its life is tied to that object, not to this button.
			refs.StartCoroutine(RefreshLables());
		}
    }
	
	private void FloatCoinsAndBucks()
    {
        // Stopping all iTweens first cuts off any float still running from an earlier sale.
        iTween.Stop();
		refs.floatingBucks.SetActive(true);
		refs.floatingCoins.SetActive(true);
		refs.floatingBucks.transform.localPosition = gameObject.transform.localPosition;
		refs.floatingCoins.transform.localPosition = gameObject.transform.localPosition;
		
		System.Collections.Hashtable tweenArgs = new System.Collections.Hashtable();
		Vector3[] bucksPath = new Vector3[2];
		bucksPath[0] =   refs.floatingBucks.transform.position;
		// Both targets sit one unit above the drag camera's y and differ only slightly in x, so
		// the two icons end almost together.
		bucksPath[1] = new Vector3(1004.22f, refs.dragCamera.transform.position.y + 1, 0f);
		Vector3[] pathCoin = new Vector3[2];
		pathCoin[0] =   refs.floatingBucks.transform.position;
		pathCoin[1] = new Vector3(1004.1f, refs.dragCamera.transform.position.y + 1, 0f);
		tweenArgs.Add("time", 0.75f);
		tweenArgs.Add("easetype", iTween.EaseType.easeOutCubic);
		tweenArgs.Add("looptype", iTween.LoopType.none);
		tweenArgs.Add("path", bucksPath);
		iTween.MoveTo(refs.floatingBucks, tweenArgs);
		
		tweenArgs.Clear();
		tweenArgs.Add("time", 0.75f);
		tweenArgs.Add("easetype", iTween.EaseType.easeOutCubic);
		tweenArgs.Add("looptype", iTween.LoopType.none);
		tweenArgs.Add("path", pathCoin);
		iTween.MoveTo(refs.floatingCoins, tweenArgs);
    }

	public static System.Collections.IEnumerator RefreshLables() {
		yield return new WaitForSeconds(0.35f);

		cPrizeCabinet.RefreshCountLables();
	}





}
