/*
 * Each frame, checks the distance to the main camera. Once it is within distance, adds a FadeAway
 * component whose speed is scaled by the global speed, then removes itself.
 */
using UnityEngine;

public class AddFadeAwayScriptWhenNearCamera : MonoBehaviour {

	public float distance;
	public float speedFadeAway;
	
	private FadeAway fadeAway;
	
	private void FadeAway(float speed)
	{
		if(fadeAway == null)
		{
			fadeAway = this.gameObject.AddComponent<FadeAway>();
			fadeAway.speed = speed;
			
			Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(fadeAway == null)
		{
			if( (transform.position - Camera.main.transform.position).magnitude < distance )
			{
				FadeAway(speedFadeAway * SpeedManager.manager.Speed);
			}
		}
	}
}
