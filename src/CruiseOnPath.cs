/*
 * Moves the camera along the tunnel and keeps the ball ahead of it. Each frame the camera eases
 * toward the tunnel's next point and looks at an eased camera target. It then rolls about its
 * forward axis by an angle built up from sideways device tilt. The ball is eased onto the tunnel
 * just ahead of the camera and held in the lower part of the view. start records the poses that
 * Init restores.
 */
using UnityEngine;
using System.Collections.Generic;

public class CruiseOnPath : MonoBehaviour{
	
	public static CruiseOnPath manager;
	
	public Tunnel tunnel;
	
	[HideInInspector]
	public float angleRotFixe;
	
	/// <summary>
	/// Between frames this holds a single position: Init seeds it, and Update adds the new camera
	/// position and drops the oldest.
	/// </summary>
	List<Vector3> positions = new List<Vector3>();
	
	Vector3 startCameraPos;
	Vector3 startCameraEuler;
	
	Vector3 startBallPos;
	
	Vector3 lookAtTarget;
	
	Vector3 ballTargetPos;
	
	[HideInInspector]
	public Transform ball;
		
	[HideInInspector]
	public float distanceParcourue;
	
	void Awake ()
	{
		if( ! manager )
		{
			manager = this;
		}
	}
	
	public void Init()
	{
		transform.position = startCameraPos;
		transform.eulerAngles = startCameraEuler;
	
		ball.position = startBallPos;
	
		lookAtTarget = transform.position;
		ballTargetPos = ball.position;
	
		positions.Clear();
		positions.Add(transform.position);
	
		distanceParcourue = 0;
		
		angleRotFixe = 0;
	}
	
	/// <summary>
	/// Init restores the poses recorded here, so this must run first; being lowercase, Unity does
	/// not call it automatically.
	/// </summary>
	public void start ()
	{
		ball = GameObject.FindGameObjectWithTag("Ball").transform;
		
		startCameraPos = transform.position;
		startCameraEuler = transform.eulerAngles;
		
		startBallPos = ball.position;
	}
	
	void Update ()
	{
		// ROTATION FIXE
		float rotSpeed = Input.acceleration.x; //normalement entre -1 et 1
		// Tilt is capped at ±0.5, turned into degrees per second and boosted by up to 50% as speed
		// ratio times game progress grows. For example, tilt 0.8 with a factor of 0.2 gives
		// 0.5×160π×1.2, about 301.6 per second.
		rotSpeed = Mathf.Min( Mathf.Abs(rotSpeed), 0.5f)*
				   Mathf.Sign(rotSpeed)*
				   Mathf.PI*160*
				   (1+Mathf.Min(SpeedManager.manager.SpeedRatio * Mathf.Clamp01( GameManager.manager.elapsedTime/GameManager.manager.maxGameDuration ), 0.5f) )*
				   Time.deltaTime;
		
		// The roll builds up only while control is allowed and no menu or game-over popup shows;
		// the camera moves regardless.
		if( SpeedManager.manager.allowControl && !GameManager.manager.isMenuDisplayed && !GameManager.manager.isGameOverPopupDisplayed )
		{
			angleRotFixe += rotSpeed;
		}
		
		Vector3 currPosForFrameRate = transform.position;
		
		Vector3 nextPos = tunnel.GetNextTargetPosition(SpeedManager.manager.Speed);
		
		// Three equal Lerp steps leave (1−t)³ of the gap, so with t = 0.1 the camera covers 27.1%
		// of the way this frame.
		transform.position = Vector3.Lerp(transform.position, 
										  nextPos,
                                          Time.deltaTime*3*SpeedManager.manager.Speed);

		transform.position = Vector3.Lerp(transform.position, 
										  nextPos,
                                          Time.deltaTime*3*SpeedManager.manager.Speed);
		
		transform.position = Vector3.Lerp(transform.position, 
										  nextPos,
                                          Time.deltaTime*3*SpeedManager.manager.Speed);
		
		distanceParcourue = (transform.position - currPosForFrameRate).magnitude;
		
		
		if( positions.Count == 1 )
		{
			lookAtTarget = positions[0];
		}
		
		positions.Add(transform.position);
		
		if( positions.Count >= 2 )
		{
			Vector3 nextCameraTargetPos = tunnel.GetNextCameraTargetPosition();
			
			
			
			lookAtTarget= Vector3.Lerp(lookAtTarget, 
									   nextCameraTargetPos,
                                       Time.deltaTime*2*SpeedManager.manager.Speed);

			lookAtTarget= Vector3.Lerp(lookAtTarget, 
									   nextCameraTargetPos,
                                       Time.deltaTime*2*SpeedManager.manager.Speed);

			transform.LookAt(lookAtTarget, Vector3.up);

			
			// The roll is applied after LookAt, which would otherwise reset it each frame.
			transform.RotateAround(transform.position, transform.TransformDirection(Vector3.forward), angleRotFixe);

			float posPlane = 0.75f;
			// The ball's goal is where the tunnel crosses a plane 0.75 units ahead of the camera,
			// lowered by 0.25 along the camera's up.
			ballTargetPos = tunnel.GetNextBallPosition(new Plane(transform.forward, transform.position + transform.forward*posPlane)) - transform.up*0.25f;
			
			if( ! ball )
			{
				ball = GameObject.FindGameObjectWithTag("Ball").transform;
			}
			
			// Four steps leave (1−t)⁴, so the ball follows more tightly than the camera: with t =
			// 0.1 it closes 34.4% of the gap.
			ball.position = Vector3.Lerp(ball.position, 
										 ballTargetPos,
                                         Time.deltaTime*3*SpeedManager.manager.Speed);

			ball.position = Vector3.Lerp(ball.position, 
										 ballTargetPos,
                                         Time.deltaTime*3*SpeedManager.manager.Speed);

			ball.position = Vector3.Lerp(ball.position, 
										 ballTargetPos,
                                         Time.deltaTime*3*SpeedManager.manager.Speed);

			ball.position = Vector3.Lerp(ball.position, 
										 ballTargetPos,
                                         Time.deltaTime*3*SpeedManager.manager.Speed);

			Vector3 ballInViewportCoord = camera.WorldToViewportPoint(ball.position);

			// Keeping x and depth but clamping viewport y to 0.07–0.25 holds the ball in a low
			// strip of the screen.
			ball.position = camera.ViewportToWorldPoint(new Vector3(	ballInViewportCoord.x, 
																		Mathf.Clamp(ballInViewportCoord.y, 0.07f, 0.25f),
																		ballInViewportCoord.z));
			
			positions.RemoveAt(0);
		}
	}
	
	GameObject CreateSphere(Vector3 pos, float scale)
	{
		GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		
		sphere.transform.localScale = Vector3.one*scale;
		sphere.transform.position = pos;
		
		return sphere;
	}
	
	/// <summary>
	/// Returns the centre of the circle through three points by solving a 3×3 system. Two rows keep
	/// it equidistant from each pair of points, and the third keeps it in their plane. Collinear
	/// points give a zero cross product and return Vector3.zero.
	/// </summary>
	Vector3 GetCircleCenter(Vector3 pt1, Vector3 pt2, Vector3 pt3) 
	{
	    Vector3 v = Vector3.Cross (pt2 - pt1, pt3 - pt1);
	
	    if (v.magnitude == 0) 
		{
	        return Vector3.zero;
	    }
	
	    Vector3 c1 = (pt1 + pt2) / 2;
	    Vector3 c2 = (pt2 + pt3) / 2;
	
	    DotNetMatrix.GeneralMatrix matrice = new DotNetMatrix.GeneralMatrix(3, 3);
	
	    matrice.SetElement(0, 0, pt2.x - pt1.x);
	    matrice.SetElement(1, 0, pt3.x - pt2.x);
	    matrice.SetElement(2, 0, v.x);
	    matrice.SetElement(0, 1, pt2.y - pt1.y);
	    matrice.SetElement(1, 1, pt3.y - pt2.y);
	    matrice.SetElement(2, 1, v.y);
	    matrice.SetElement(0, 2, pt2.z - pt1.z);
	    matrice.SetElement(1, 2, pt3.z - pt2.z);
	    matrice.SetElement(2, 2, v.z);
		
	    DotNetMatrix.GeneralMatrix result = new DotNetMatrix.GeneralMatrix(3, 1);
	
	    result.SetElement(0, 0, Vector3.Dot(c1, pt2 - pt1));
	    result.SetElement(1, 0, Vector3.Dot(c2, pt3 - pt2));
	    result.SetElement(2, 0, Vector3.Dot(c1, v));
	
	    DotNetMatrix.GeneralMatrix solution = matrice.Solve(result);
	    
	    return new Vector3((float)solution.GetElement(0, 0), (float)solution.GetElement(1, 0),(float)solution.GetElement(2, 0));
	}
}
