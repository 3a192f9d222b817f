/*
 * Closes the quest menu to the main menu; during the tutorial this works only at the QuestDialog
 * step.
 */
using UnityEngine;

public class eQuestCloseClick : MonoBehaviour 
{
	void OnClick()
	// On Quest Menu Close
	{
		if ( cTutorial.isTutorialMode    &&
			 cTutorial.tutorialStep != cTutorial.TutorialSteps.QuestDialog )
		{
			return;
		}

		cQuest.OnClose();
		cUI.SetUI( cUI.UI.mainMenu );
	}
	

}
