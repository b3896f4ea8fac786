/*
 * Spins the object each frame by speed radians per second.
 */
using UnityEngine;

public class RotateAroundZ : MonoBehaviour {

	public float speed;
	
	void Update ()
	{
		transform.Rotate(transform.forward, speed * Time.deltaTime * Mathf.Rad2Deg);
	}
}
