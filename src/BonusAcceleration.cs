using UnityEngine;

public class BonusAcceleration : Bonus {
		
	/// <summary>
	/// When the ball enters, asks SpeedManager to increase speed by 1.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if( col.tag.Equals("Ball") )
		{
			SpeedManager.manager.SendMessage("IncreaseSpeed", 1, SendMessageOptions.DontRequireReceiver);
		}
	}
}
