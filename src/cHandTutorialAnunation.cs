/*
 * Shows each sprite in HandSpriteArray in turn for 0.6 seconds, hiding the previous one, then
 * deactivates its own object.
 */
using UnityEngine;
using System.Collections;

public class cHandTutorialAnunation : MonoBehaviour {

	public GameObject[] HandSpriteArray;

	void OnEnable()
	{
		// The last sprite is still active when the object turns off, so every sprite is hidden
		// before the sequence replays.
		DiableAllHand ();
		StartCoroutine (PlayHandAnimation());
	}

	IEnumerator PlayHandAnimation()
	{
		for (int i =0; i < HandSpriteArray.Length; i++) {
			HandSpriteArray[i].GetComponent<UISpriteAnimation>().ResetToBeginning();
			HandSpriteArray[i].SetActive(true);
			if(i >0)
				HandSpriteArray[i-1].SetActive(false);

			yield return new WaitForSeconds(0.6f);
		}
		gameObject.SetActive (false);
	}

	void DiableAllHand()
	{
		for (int i = 0; i < HandSpriteArray.Length; i++) {
			HandSpriteArray[i].SetActive(false);
		}
	
	}
}
