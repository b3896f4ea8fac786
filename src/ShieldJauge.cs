/*
 * Keeps a shield value between 0 and 1 that Init sets to full and hits raise or lower by fixed
 * steps. The progress bar eases toward that value each frame.
 */
using UnityEngine;

public class ShieldJauge : MonoBehaviour
{
	public static ShieldJauge manager;

	public UIProgressBar shieldBar;

	public float shieldDecreaseWhenHit;
	public float shieldIncreaseWhenHit;


	private float shieldValue;

	void Awake ()
	{
		if (!manager)
		{manager = this;}
	}

	public void IncreaseShield()
	{
		shieldValue = Mathf.Clamp01( shieldValue + shieldIncreaseWhenHit);
	}

	public void DecreaseShield()
	{
		// The floor at exactly 0 is what lets noMoreShield compare with == 0.
		shieldValue = Mathf.Max(0, shieldValue - shieldDecreaseWhenHit);
	}

	void SetShieldToZero()
	{
		shieldValue = 0;
	}

	public float ShieldValue
	{get{return shieldValue;}}

	public bool noMoreShield
	{get{return shieldValue == 0;}}

	public void Init()
	{
		shieldValue = 1;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The bar moves deltaTime*4 of the remaining gap each frame. For example, at 60 fps it
		// covers about 6.7% of the gap per frame.
		shieldBar.Value =  Mathf.Lerp(shieldBar.Value, shieldValue, Time.deltaTime * 4) ;
	}
}
