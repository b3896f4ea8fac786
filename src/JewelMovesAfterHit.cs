/*
 * On enable, picks random spin directions, takes spine points ahead of the parent tunnel element
 * and detaches; each frame it eases toward the current point while tumbling, and raises onMoveOver
 * near the last point.
 */
using UnityEngine;

public class JewelMovesAfterHit : MonoBehaviour
{
	public float speed = 0f;
	public float speedRot = 0f;

	private Vector3[] vectRot = null;
	private float signX = 0f;
	private float signY = 0f;
	private float signZ = 0f;
	private Vector3[] spineNextTunnelElmt = null;
	private int indexPath = 0;

	public delegate void JewelMovesOverEventHandler();
	public event JewelMovesOverEventHandler onMoveOver;

	void OnEnable()
	{
		vectRot = new Vector3[3];
		for(int i = 0; i < vectRot.Length ; i++)
			vectRot[i] = Random.onUnitSphere;

		signX = Mathf.Sign(Random.value - 0.5f);
		signY = Mathf.Sign(Random.value - 0.5f);
		signZ = Mathf.Sign(Random.value - 0.5f);

		TunnelElement elmt = transform.parent.GetComponent<TunnelElement>();

		if(elmt)
		{
			spineNextTunnelElmt = Tunnel.manager.GetNextTunnelElementsSpine(elmt, 2);
			// The path starts at point 5 of the returned spine, skipping the first five points.
			indexPath = 5;
		}
		transform.parent = null;

	}

	void Update()
	{
		// Easing factor is deltaTime * 8 * Speed: at 60 fps and speed 1 it closes about 13% of the
		// remaining gap per frame.
		transform.position = Vector3.Lerp(transform.position, spineNextTunnelElmt[indexPath], Time.deltaTime * 8f * SpeedManager.manager.Speed);

		// Steps to the next point on frames whose count divides by 7, stopping at the last index,
		// so progress follows frame rate, not time.
		indexPath = Mathf.Clamp(Time.frameCount % 7 == 0 ? indexPath + 1 : indexPath, 0, spineNextTunnelElmt.Length - 1);

		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.right), signX * speedRot * Time.deltaTime);
		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.forward), signZ * 1.5f * speedRot * Time.deltaTime);
		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.up), signY * 1.5f * 1.5f * speedRot * Time.deltaTime);

		// Fires again on each later frame while within 0.2 units and still enabled.
		if((transform.position - spineNextTunnelElmt[spineNextTunnelElmt.Length - 1]).magnitude < 0.2f && onMoveOver != null)
			onMoveOver();
	}
}
