/*
 * Quest menu button. During the tutorial it acts only at the SelectQuest step, and while a
 * power-up is active it only plays a sound. Otherwise it opens the quest screen.
 */
using UnityEngine;

public class eQuestClicked : MonoBehaviour
{
	public bool isMainMenuRedirect = false;
	private void OnClick()
	{
		if ( cTutorial.isTutorialMode             && 
			 cTutorial.tutorialStep != cTutorial.TutorialSteps.SelectQuest )
		{
			return;
		}

		if ( cHud.isPowerUpActive() )
		{
			cAudio.PlaySound( cAudio.Sound.tutorialProgress );
			return;
		}

		cAnalyticsInterface.MenuSelected( "Quest" );

		gSimulation.isMenuRedirected = isMainMenuRedirect;

		cUI.SetUI( cUI.UI.quest );		
	}
}
