using UnityEngine;

public class DetectBallObstacleCollision : MonoBehaviour {

	/// <summary>
	/// Writes a debug line whenever any collider enters this trigger.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{	    
		Debug.Log("COLLISION");
		
		if( col.name.Equals("Ball") )
		{
			
		}
	}
}
