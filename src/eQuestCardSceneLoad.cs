/*
 * Component whose Awake does nothing.
 */
using UnityEngine;

public class eQuestCardSceneLoad : MonoBehaviour{

	void Awake () {
	}
}
