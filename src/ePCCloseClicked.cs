/*
 * Close button that returns the UI to the main menu.
 */
using UnityEngine;

public class ePCCloseClicked : MonoBehaviour 
{
	public void OnClick()
	{
		cUI.SetUI(cUI.UI.mainMenu);
	}
}
