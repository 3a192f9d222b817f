using UnityEngine;


/*
 * This script sits on prize spawn clones, it makes prize fly to top middle of screen when collected
 * then they get destroyed as per notes written in the script below. When in postion, instant of getting destroyed Prefab pfx_prizeCollect makes
 * an appearance on prize.
 */
public class PrizeFloatAway : MonoBehaviour 
{
	/// <summary>
	/// Turns a collected prize into a floating display. Physics and the collider are switched off
	/// so the per-step movement in FixedUpdate is not fought or re-collected.
	/// </summary>
	void OnEnable () 
	{
		//Destroying the gameObject after 5 secs to make sure that the object is not in pool.               
		// On prize object to remaing static so the prezeRot and floatup function will work.

        if (gameObject.tag == cEventsManager.concertPrefaTag)
        {
           // Concert-event prizes carry a BoxCollider. Others are assumed to have a MeshCollider,
           // and the GetComponent call throws if it is missing.
           GetComponent<Rigidbody>().isKinematic = true;
           GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<MeshCollider>().enabled = false;

        }
       
		
		GameObject collectEffect = (GameObject) GameObject.Instantiate (cSpawner.coinRefData.pfx_prizeCollect, transform.position, Quaternion.Euler(0f, 0f, 0f));
		collectEffect.transform.parent = this.transform;
		transform.rotation = GetComponent<pOriginalPrizeState>().originalRotation; //reset prize rotation for next spawn
		// Destroyed after 5 s whatever happens. The rotation was reset just before.
		Destroy (gameObject, 5);
	}
	

	void FixedUpdate () {

		// Moves a fixed distance per physics step, so the speed depends on the fixed timestep
		// rather than deltaTime.
		transform.position += new Vector3(0f, gSimulation.prizeFloatSpeed, 0f); // up in screen
		transform.Rotate(new Vector3(0f, gSimulation.prizeRotSpeed, 0f));
	}
}
