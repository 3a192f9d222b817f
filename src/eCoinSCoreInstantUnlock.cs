/*
 * Click handler whose OnClick does nothing when invoked.
 */
using UnityEngine;

public class eCoinSCoreInstantUnlock : MonoBehaviour 
{
	void OnClick() 
	{
	}
}
