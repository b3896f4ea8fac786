/*
 * Grows the scale from its start value to (1 + maxScaleCoef) times it over duration seconds, fast
 * at first, then removes this component.
 */
using UnityEngine;

public class IncreaseGOScale : MonoBehaviour
{
	public float maxScaleCoef = 0f;
	public float duration = 0f;

	private float startTime = 0f;
	private float avancement = 0f;
	private Vector3 initScale = new Vector3();

	void Start()
	{
		Destroy(this, duration);
		startTime = Time.time;
		initScale = transform.localScale;
		avancement = 0f;
	}

	void Update()
	{
		// Square root of the elapsed fraction: a quarter of duration gives 0.5.
		avancement = Mathf.Sqrt((Time.time - startTime)/duration);
		transform.localScale = initScale * (1f + avancement *  maxScaleCoef);
	} 
}
