using UnityEngine;

/// <summary>
/// Used to rotate the ball along accelerometer.
/// </summary>
public class RotateBall : MonoBehaviour {

	public float speed;
	public float speedCoefLong;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
		float horiz = Input.acceleration.x;

		// Tilt is capped at magnitude 0.5 with its sign kept, so tilting beyond 0.5 adds nothing.
		// Example: x = -0.8 gives -0.5 * dt * speed * 4 radians.
		horiz = Mathf.Min(Mathf.Abs(horiz),0.5f) * Mathf.Sign(horiz)  *Time.deltaTime * speed * 4;
        
		// No rolling while the menu or game-over popup is shown.
		if (!GameManager.manager.isMenuDisplayed && !GameManager.manager.isGameOverPopupDisplayed)
		{
			transform.Rotate(Camera.main.transform.up,  horiz * Mathf.Rad2Deg, Space.World);	
			// Forward roll is proportional to the current game speed.
			transform.Rotate(Camera.main.transform.right, Time.deltaTime * speedCoefLong* SpeedManager.manager.Speed * Mathf.Rad2Deg, Space.World);
		}
    }
}
