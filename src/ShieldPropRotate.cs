/*
 * After startDelay seconds from Start or Reset, slerps the yaw toward rotTarget each physics step,
 * keeping x and z; Reset snaps the yaw to defaultRotation and restarts the delay.
 */
using UnityEngine;

public class ShieldPropRotate : MonoBehaviour {
	public float rotSpeed;
	public float rotTarget;
	public float startDelay;
	public float startTime;
	public float defaultRotation;

	public void Start () {

		startTime = Time.time;
	}
	
	public void FixedUpdate () {
		if (transform.eulerAngles.y != rotTarget && Time.time - startTime > startDelay) { 
			Quaternion destination = Quaternion.Euler(transform.eulerAngles.x, rotTarget, transform.eulerAngles.z);
			transform.rotation = Quaternion.Slerp(transform.rotation, destination, Time.deltaTime * rotSpeed);
		}
	}

	public void Reset () {
		startTime = Time.time;
		transform.rotation = Quaternion.Euler(transform.eulerAngles.x, defaultRotation, transform.eulerAngles.z);
	}
}
