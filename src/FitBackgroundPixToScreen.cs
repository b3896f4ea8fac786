using UnityEngine;

/// <summary>
/// this class is to fit the 'BackgroundPix' gameObject to the ratio of the camera.
/// This gameObject is present on all the gameScenes and it is used for :
/// - The background image
/// - An easy way to detect if a touch control is performed on it , or on another element
/// </summary>
public class FitBackgroundPixToScreen : MonoBehaviour
{

	void Start() 
	{
		transform.position =  Vector3.zero;
		
		// Orthographic size 5 and aspect 1.5 give scale (1.5, 1, 1).
		transform.localScale = new Vector3(Camera.main.orthographicSize*Camera.main.aspect /5f  , 1, Camera.main.orthographicSize/5f);
	}
}
