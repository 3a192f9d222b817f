/*
 * Shows and hides permanentUI's loading object. Before Init runs, or while LoadingUI is unset,
 * Show and Hide do nothing.
 */
using UnityEngine;

public static class cLoadingView{
	private static AppstateHelper refs;
	public static void Init(){
		refs = GameObject.Find("permanentUI").GetComponent<AppstateHelper>();
	}

	public static void Show(){
		LoadingUISetActive(true);
	}

	public static void Hide(){
		LoadingUISetActive(false);
	}
	private static void LoadingUISetActive(bool active){
		if(refs != null && refs.LoadingUI != null){
			NGUITools.SetActive(refs.LoadingUI,active);
		}
	}
}
