// Stands in for NGUI (replacement): UISpriteAnimation. State only: there is no atlas here, so no frames are shown.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";

	// Without atlas frames there is no frame to go back to.
	public void ResetToBeginning() { }
}
