/*
 * Moves the object along its local x at xSpeed per second until its world x passes targetX, with
 * the sign of xSpeed choosing the direction; Reset returns it to its Awake position.
 */
using UnityEngine;

public class ShieldWallMove : MonoBehaviour 
{
	public float xSpeed;
	public float targetX;
	private Vector3 defaultPosition;
	void Awake()
	{
		defaultPosition = gameObject.transform.position;
	}
	
	void FixedUpdate () 
	{
		if(xSpeed < 0)
		{
			if(transform.position.x > targetX)
			{
				transform.Translate(new Vector3(xSpeed, 0, 0) * Time.deltaTime);
			}		
		}
		else
		{
			if(transform.position.x < targetX)
			{
				transform.Translate(new Vector3(xSpeed,0,0) * Time.deltaTime);
			}	
		}
	}

	public void Reset()
	{
		transform.position = defaultPosition;
	}
}
