using UnityEngine;

public class BonusDecceleration : Bonus {
	
	/// <summary>
	/// When the ball enters, asks SpeedManager to decrease speed by 1.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if( col.tag.Equals("Ball") )
		{
			SpeedManager.manager.SendMessage("DecreaseSpeed", 1, SendMessageOptions.DontRequireReceiver);
		}
	}
}
