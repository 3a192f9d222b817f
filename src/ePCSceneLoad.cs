/*
 * On Awake, passes its own GameObject to cPrizeCabinet.OnOpen.
 */
using UnityEngine;

public class ePCSceneLoad : MonoBehaviour 
{
	void Awake()
	{
		cPrizeCabinet.OnOpen (gameObject);
	}
}
