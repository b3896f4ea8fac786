/*
 * Animates a hit door. On enable it picks random spin directions and, if the parent is a tunnel
 * element, fetches the spine points of the next two elements. Each frame it eases toward the
 * current point, moving one index further every third frame, and tumbles about its local axes.
 */
using UnityEngine;

public class DoorMovesAfterHit : MonoBehaviour {

	public float speed;
	public float speedRot;
	
	float signX, signY, signZ;
	
	Vector3[] spineNextTunnelElmt;
	int indexPath;
	
	void OnDisable()
	{
		Debug.Log("DoorMovesAfterHit OnDisable()");
		spineNextTunnelElmt = null;
	}
	
	void OnEnable()
	{
		Debug.Log("DoorMovesAfterHit OnEnable()");
		
		signX = Mathf.Sign(Random.value-0.5f);
		signY = Mathf.Sign(Random.value-0.5f);
		signZ = Mathf.Sign(Random.value-0.5f);
		
		if( transform.parent )
		{
			TunnelElement tunnelElmt = transform.parent.GetComponent<TunnelElement>();
			if( tunnelElmt )
			{
				spineNextTunnelElmt = Tunnel.manager.GetNextTunnelElementsSpine(tunnelElmt, 2);
				// Following starts at spine point 5, and Update clamps the index to the last
				// point.
				indexPath = 5;
			}
		}
	}
	
	void Update ()
	{	
		if( spineNextTunnelElmt != null )
		{
			transform.position = Vector3.Lerp(transform.position, spineNextTunnelElmt[indexPath], Time.deltaTime*10*SpeedManager.manager.Speed);
			indexPath = Mathf.Clamp((Time.frameCount%3==0)?indexPath+1:indexPath, 0, spineNextTunnelElmt.Length-1);
		}
		
		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.right), 	signX*speedRot*Time.deltaTime);
		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.forward), 	signZ * 1.5f * speedRot * Time.deltaTime);
		// Spin rates about right, forward and up are 1, 1.5 and 2.25 times speedRot degrees per
		// second.
		transform.RotateAround(transform.position, transform.TransformDirection(Vector3.up), 		signY * 1.5f * 1.5f * speedRot * Time.deltaTime);
	}
}
