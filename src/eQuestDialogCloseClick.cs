using UnityEngine;

public class eQuestDialogCloseClick : MonoBehaviour 
{
	// Working : On Quest Card Touch and then Close of any key/buck purchase dialog.
	
	void OnClick()
	{	
		pQuestDialogReferences qDlgRefs = GameObject.Find("quest_dialogs_references").GetComponent<pQuestDialogReferences>();
		
		// Hides this button's parent dialog and the blocker.
		gameObject.transform.parent.gameObject.SetActive(false);
		qDlgRefs.blocker.SetActive(false);
		// Gives input back to the UIQuest layer alone, then reloads the current card.
		cQuest.refs.jigsawCam.eventReceiverMask = (1 << LayerMask.NameToLayer("UIQuest"));

		eQuestIslandClick.LoadCard(eQuestIslandClick.QUESTCARDPREFAB, cMasterPrefs.Instance.CurrentQuestCard);
	}
}
