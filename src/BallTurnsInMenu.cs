/*
 * Spins the ball with single-finger swipes. A drag faster than 5 pixels per frame eases the speed
 * toward maxRotSpeed, about an axis perpendicular to the drag. The speed decays to zero once
 * dragging stops.
 */
using UnityEngine;

public class BallTurnsInMenu : MonoBehaviour {
	
	int fingerID = 0;
	public float maxRotSpeed;
	float rotSpeed;
	Vector3 rotVector;
	Vector3 latestPosMouseDown;
	
	// Use this for initialization
	void Start () {
		rotVector = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		
		if( Input.touchCount == 1 )
		{
			if( Input.touches[0].deltaPosition.magnitude > 5.0f )
			{
				rotSpeed = Mathf.Lerp(rotSpeed, maxRotSpeed, Time.deltaTime*4);
				
				Vector2 dirVector = Input.touches[0].deltaPosition.normalized;
				// Swapping x and y, with one sign flipped, gives the axis perpendicular to the
				// swipe.
				rotVector = new Vector3(dirVector.y, -dirVector.x, 0);
			}
			
		}
		
		rotSpeed = Mathf.Max(0, rotSpeed-Time.deltaTime*4);
		if(rotSpeed>0 && rotVector != Vector3.zero)
		{
			transform.Rotate(rotVector, rotSpeed*Time.deltaTime*Mathf.Rad2Deg, Space.World);
		}
	}
}
