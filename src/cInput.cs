/*
 * Turns a click that lands on no NGUI widget into a coin drop, since Start makes this object
 * NGUI's fall-through receiver. While the main menu is active, OnClick raycasts from the pointer,
 * clamps the hit point into the drop area and passes it to cSpawner.DropTapCoin.
 */
using UnityEngine;

public class cInput : MonoBehaviour {

	// points to the camera that we use to cast our rays from
	public Camera inputCamera;
	public GameObject coinPrefab;
	void Start () {
		UICamera.fallThrough = gameObject;
	}

	#region "      ~ ~ mosue Clicks    ~ ~     "

	void OnClick() {
		if ( cUI.activeId != cUI.UI.mainMenu )
		{
			return;
		}

		RaycastHit hit;
		
		// Create a ray using the screenPoint given by Unity
		Ray ray = inputCamera.ScreenPointToRay ( Input.mousePosition );
		// Only colliders on layer 10 can be hit.
		int layerMask = (1 << 10);
		// Cast the ray using an arbitrary distance of 100

	
		if ( Physics.Raycast ( ray, out hit, 100, layerMask) )
		{
			// successful hit
			if ( hit.collider.tag == "dropZone" || hit.collider.tag == "dropZonePlate" )
			{
				Vector3 pos = hit.point;
				if ( hit.collider.tag == "smallCoin" && pos.z > -1.7f )
				{
					return;
				}

				if ( hit.collider.tag == "dropZonePlate" )
					pos.y = gSimulation.dropY;
				else
					pos.y += gSimulation.dropThumbOffsetY;

				if ( pos.z > gSimulation.dropMaxZ )
				{
					// A tap just past the far edge is pulled back to dropMaxZ, but one further
					// than dropZAllowedOffset beyond it is ignored.
					if ( pos.z > gSimulation.dropMaxZ + gSimulation.dropZAllowedOffset )
						return;

					pos.z = gSimulation.dropMaxZ;
				}

				// These run before the limiter and coin checks, so a tap that ends without a drop
				// still clears the hint and advances the tutorial.
				cHud.DisableTapHere();

				if ( cTutorial.isTutorialMode && cTutorial.tutorialStep == cTutorial.TutorialSteps.TapHereAgain )
					cTutorial.CoinDroppedAgain();

				if ( gSimulation.limiterCount == 0 )
				{
					cHud.BuzzLimiter();
					return;
				}

				if ( cMasterPrefs.Instance.Coins <= 0 )
				{
					cHud.BuzzCoinShop();
					if ( gSimulation.limiterCount >= gSimulation.limiterMax ) {
						cHudDialogs.ShowNeedCoinsDialog();
					}

					return;
				}

				if ( pos.z < gSimulation.dropMinZ )
					pos.z = gSimulation.dropMinZ;

				if ( pos.x < gSimulation.dropMinX )
					pos.x = gSimulation.dropMinX;

				if ( pos.x > gSimulation.dropMaxX )
					pos.x = gSimulation.dropMaxX;

				if ( pos.z - gSimulation.dropThumbOffset > gSimulation.dropMinZ )
					pos.z -= gSimulation.dropThumbOffset;

				cSpawner.DropTapCoin ( pos );

			}
		}
	}
	#endregion

}
