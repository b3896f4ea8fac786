/*
 * On each enable, shakes the object along the camera's right axis around its parent's position.
 * The amplitude shrinks by 10% every frame, and after duration the object snaps back to the
 * parent's position and the component disables itself.
 */
using UnityEngine;

public class ShakeTheBall : MonoBehaviour
{
	public float amplitudeMax;
	private float amplitude;
	public float duration;
	private float startTime;

	void OnEnable ()
	{
		amplitude = amplitudeMax;
		startTime = Time.time;
		Invoke("EndShaking", duration);
	}

	void EndShaking()
	{
		transform.position = transform.parent.position;
		enabled = false;
	}

	void LateUpdate ()
	{
		transform.position = transform.parent.position + Camera.main.transform.right * amplitude * Mathf.Sin((Time.time - startTime) * 10);
		amplitude *= 0.9f;
	}
}
