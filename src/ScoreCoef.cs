/*
 * Shows text, then dips the object below startLocalPosition and back along half a sine wave, and
 * destroys it after duration. text must be set before Start runs.
 */
using UnityEngine;

public class ScoreCoef : MonoBehaviour
{
	public Vector3 startLocalPosition;
	public float amplitude;
	public float duration;
	private float startTime;

	public SpriteText spriteText;
	
	[HideInInspector]
	public string text;
	
	// Use this for initialization
	void Start ()
	{
		spriteText.Text = text;
		transform.localPosition = startLocalPosition;
		startTime = Time.time;

		Destroy(gameObject, duration);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At half of duration the sine is 1, so the object sits amplitude units below its start.
		// It returns to the start at the end.
		transform.localPosition = startLocalPosition - Vector3.up * amplitude * Mathf.Sin(Mathf.PI* (Time.time - startTime )/duration);
	}
}
