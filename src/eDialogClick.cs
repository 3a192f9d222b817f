/*
 * Yes/No button of the prize cabinet's sell dialog. Either answer hides the dialog. Yes also sells
 * the prize whose id, color and table cPrizeCabinet holds in its current fields, then starts the
 * cabinet's float animation. FloatCoinsAndBucks moves the floating bucks and coins from the
 * button's position toward a fixed x over 0.75 s. RefreshLables waits and then refreshes the
 * cabinet's count labels.
 */
using UnityEngine;

public class eDialogClick : MonoBehaviour
{
	public enum Type
	{
		Yes,
		No
	}

	public Type type;

	private pUIPrizeCabinetReferences refs;

	private void OnClick()
	{
		cPrizeCabinet.HideDialog();

		if (type == Type.Yes)
		{
			cPrizeCabinet.SellPrize(cPrizeCabinet.currentPrizeId,cPrizeCabinet.currentPrizeColor, cPrizeCabinet.currentTableId);
			cPrizeCabinet.FloatCoinsAndBucks();
			
		}else
		{	
		}
		
	}
	
	private void FloatCoinsAndBucks()
    {
        DebugUtility.Debug.Log("Flaot away");
        refs = cPrizeCabinet.pcRefs;
        // iTween.Stop with no arguments stops every running iTween, so a float still in flight is
        // cut off before the new one starts.
        iTween.Stop();
		refs.floatingBucks.SetActive(true);
		refs.floatingCoins.SetActive(true);
		refs.floatingBucks.transform.localPosition = gameObject.transform.localPosition;
		refs.floatingCoins.transform.localPosition = gameObject.transform.localPosition;
		
		System.Collections.Hashtable tweenArgs = new System.Collections.Hashtable();
		Vector3[] bucksPath = new Vector3[2];
		bucksPath[0] =   refs.floatingBucks.transform.position;
		bucksPath[1] = new Vector3(1004.22f, refs.dragCamera.transform.position.y + 1, 0f);
		Vector3[] pathCoin = new Vector3[2];
		// The coin path also starts at floatingBucks' position, which is valid because both
		// objects were just given the same local position.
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

	public static System.Collections.IEnumerator RefreshLables(){
		// The 0.35 s wait is shorter than the 0.75 s float, so the labels update while the icons
		// are still moving.
		yield return  new WaitForSeconds(0.35f);
		cPrizeCabinet.RefreshCountLables();
	}
}
