/*
 * Spins the object each frame by speed radians per second.
 */
using UnityEngine;

public class RotateAroundX : MonoBehaviour {

	public float speed;

	void Update ()
	{
		transform.Rotate(transform.right, speed * Time.deltaTime * Mathf.Rad2Deg);	
	}
}
