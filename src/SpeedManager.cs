/*
 * Drives the ball's speed. After Init, speed rises from 0 on a quadratic curve toward targetSpeed
 * during the first durationOutOfControl seconds of GameManager.elapsedTime, and after that eases
 * toward targetSpeed each frame. IncreaseSpeed and DecreaseSpeed change the target by a power of
 * their coefficients within minSpeed and maxSpeed, and adjust scoreCoef, but only while the game
 * step is run. Speed and SpeedRatio report the actual speed, not the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedManager : MonoBehaviour
{
	public static SpeedManager manager;

	public string PATTERNS = @"
----------------------------------------------------
-x-x-x-x-x-x-xn-----nx-x-x-x-x-x-x-
----------------------------------------------------
-x-x-x-xn---nx-x-x-xn---nx-x-x-x-x-
-x-x-x-xn---nx-x-x-x-x-x-x-x-
----------------------------------------------------
-x-x-x-xn-----------nx-x-x-x-x-x-x-
-x-xn----------------nx-x-x-xn---nx-x-
-x-xn----------------nx-x-x-x-x-x-
----------------------------------------------------
-x-x-x-x-x-x-x-x-x-x-x-x-
-x-x-x-x-x-x-x-x-x-xn----------nx-x-
-x-x-x-x-x-x-xn-nx-nx-x-x-x-
----------------------------------------------------
-x-x-x-x-xn--nx-x-x-x-x-x-
-x-x-x-x-x-x-x-x-x-x-x-xn--nx-
-x-x-xn---------------nx-x-x-x-x-
----------------------------------------------------
-------------x-x-x-x-x-x-x-x-x-
-x-xn--nx-x-x-x-x-x-x-x-x-x-x-
-x-xn--nx-x-x-x-x-x-x-x-x-x-x-
----------------------------------------------------
-----------------x-x-x-x-
-x-xn--nx-x-x-x-x-x-x-x-x-x-x-
-x-xn--nx-x-x-x-x-x-x-x-x-x-x-
----------------------------------------------------
----------------------------------------------------
---------------------------x-x-x-x-x-
-x-x-xn--nx-x-x-x-x-x-x-
-x-xn--nx-x-x-x-x-x-x-x-x-x-x-
----------------------------------------------------
-x-x-x-x-x-xn-----nx-x-x-x-x-
-xn---nx-x-x-x-x-xn---nx-x-x-x-x-
-x-x-x-x-xn-----nx-x-x-x-x-x-
----------------------------------------------------
-----------------x-x-x-x-
-xn-----nx-x-x-x-x-x-x-x-x-
-x-xn-----------nx-x-x-x-x-x-x-
----------------------------------------------------
----------------------------------------------------
---------------------------x-x-x-x-x-
-x-x-xn---nx-x-x-x-x-x-x-
-x-x-xn---nx-x-x-x-x-x-x-x-x-
----------------------------------------------------
-----------------------------n-nx-nx-x-x-x-x-x-x-x-x-
----------------------------------------------------
-x-x-x-x-xn---nx-x-x-x-xn-nx-x-x-
----------------------------------------------------
-x-x-x-x-xn-nx-x-x-x-xn--nx-x-x-x-
--------------------------------------------------";

	public int nPatternGroup;
	public int nCurrPatternGroup;

	public GameObject scoreCoefPrefab;

	public float minSpeed;
	public float startSpeed;
	public float maxSpeed;
	public float speedIncCoef;
	public float speedDecCoef;
	public float speedLerp;

	private float speed;
	private float targetSpeed;

	public float scoreCoef; 
	public float minTimeDeltaBetweenTwoSpeedChanges;
	private float timeLastSpeedInc;

	public bool displayAccPatterns
	{
		get
		{
			// True only below 95% of maxSpeed and after the first second. Then it holds until 2 s,
			// and afterwards in a 7-second cycle: during whole seconds 0 and 1 when below half
			// speed, otherwise only second 1. Example: elapsed 14.2 gives 14%7 = 0, so it is true
			// only below half speed; 15.4 gives 1, so it is true either way.
			return speed < maxSpeed * 0.95f && GameManager.manager.elapsedTime > 1f &&  (GameManager.manager.elapsedTime < 2 || (SpeedRatio < 0.5f ? ((int)GameManager.manager.elapsedTime)%7 < 2 : ((int)GameManager.manager.elapsedTime)%7 == 1))  ; 
		}
	}

	public bool displayDecPatterns
	{
		get
		{
			return false;
		}
	}

	[HideInInspector]
	public bool allowControl;
	public float durationOutOfControl;

	void Awake ()
	{
		if (!manager)
		{manager = this;}
	}

	// Use this for initialization
	void Start ()
	{
	}

	public void Init()
	{
		nPatternGroup = 0;
		nCurrPatternGroup = -1;

		timeLastSpeedInc = Time.time;

		targetSpeed = startSpeed;
		// Speed starts at 0 so that Update's ramp begins from rest.
		speed = 0;

		scoreCoef = 1f;

		allowControl = false;
		// This delay counts from the Init call, while Update's ramp counts
		// GameManager.elapsedTime.
		Invoke("AllowControl", durationOutOfControl);
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameManager.manager.elapsedTime < durationOutOfControl)
		{
			// Example: durationOutOfControl 2 and elapsed 1 give coef 0.5, so speed is a quarter
			// of targetSpeed.
			float coef = GameManager.manager.elapsedTime/durationOutOfControl;
			speed =  Mathf.Clamp(targetSpeed * coef * coef, 0, targetSpeed);
		}
		else
		{
			// Covers a deltaTime*speedLerp share of the gap each frame. A factor of 1 or more
			// snaps straight to the target.
			speed =  Mathf.Lerp(speed, targetSpeed, Time.deltaTime * speedLerp);
		}
	}

	public float Speed
	{get{return speed;}}

	void IncreaseSpeed(int nTimes)
	{
		if (GameManager.manager.step == GameManager.STEPS.run && targetSpeed < maxSpeed)
		{
			// Example: target 10, speedIncCoef 1.1 and nTimes 2 give 12.1, then the value is
			// clamped into the range minSpeed to maxSpeed.
			targetSpeed  = Mathf.Clamp( targetSpeed * Mathf.Pow(speedIncCoef, nTimes), minSpeed, maxSpeed);
			
			// scoreCoef rises by one per call, whatever nTimes is.
			scoreCoef++;

			// The timestamp below is updated even when no sound plays, so a run of increases less
			// than 1 s apart stays silent after the first.
			if (Time.time - timeLastSpeedInc > 1f)
			{
				SoundsManager.manager.PlaySound("BALLACCEL");
			}

			timeLastSpeedInc = Time.time;
		}
	}

	void SetSpeedToMin()
	{
		if (GameManager.manager.step == GameManager.STEPS.run)
		{
			targetSpeed = minSpeed;
		}
	}

	/// <summary>
	/// Outside the run step it ends at once without changes. Otherwise, after 2 s it resets the
	/// target to minSpeed, replacing any change made meanwhile.
	/// </summary>
	IEnumerator SetSpeedToAFractionOfMinSpeed(float coef)
	{
		if (GameManager.manager.step == GameManager.STEPS.run)
		{
			targetSpeed = coef * minSpeed;
			yield return new WaitForSeconds(2f);
			targetSpeed = minSpeed;
		}
	}

	void DecreaseSpeed(int nTimes)
	{
		if (GameManager.manager.step == GameManager.STEPS.run && targetSpeed > minSpeed)
		{
			targetSpeed  = Mathf.Clamp( targetSpeed * Mathf.Pow(speedDecCoef,  nTimes), minSpeed, maxSpeed);
			
			// scoreCoef never drops below 1.
			scoreCoef = Mathf.Max( 1, scoreCoef - 1);

		}

	}

	/// <summary>
	/// Unlike the other setters, this one skips both the clamp and the run-step check.
	/// </summary>
	public void SetSpeed(float speed)
	{
		targetSpeed = speed;
	}

	public float SpeedRatio
	{
		get{return speed/maxSpeed;}
	}

	void AllowControl()
	{
		allowControl = true;
	}

	void OnGUI()
	{

	}
}
