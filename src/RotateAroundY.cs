/*
 * Spins the object each frame by speed radians per second.
 */
using UnityEngine;

public class RotateAroundY : MonoBehaviour {

	public float speed;
	
	void Update ()
	{
		transform.Rotate(transform.up, speed * Time.deltaTime * Mathf.Rad2Deg);	
	}
}
