/*
 * Checks whether an object entering this trigger is tagged prize, logging any exception message as
 * an error.
 */
using UnityEngine;
using DebugUtility;

public class eRotationDefreeze : MonoBehaviour {
	void OnTriggerEnter(Collider other) {
        try
        {
            if (other.gameObject.tag == "prize")
            {
            }
        }
        catch (System.Exception e)
        {
            DebugUtility.Debug.LogError(e.Message);
        }
	}
}
