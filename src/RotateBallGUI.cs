/*
 * Spins the object each frame about its local x, y and z axes, with angleSpeed giving radians per
 * second for each axis.
 */
using UnityEngine;

public class RotateBallGUI : MonoBehaviour
{
	public Vector3 angleSpeed;

	void Update ()
	{
		transform.Rotate(Vector3.right,   Time.deltaTime * angleSpeed.x * Mathf.Rad2Deg);	
		transform.Rotate(Vector3.up,   Time.deltaTime * angleSpeed.y * Mathf.Rad2Deg);	
		transform.Rotate(Vector3.forward,   Time.deltaTime * angleSpeed.z * Mathf.Rad2Deg);	
	}
}
