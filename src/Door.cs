/*
 * A door fades out through its FadeAway component once it is hit or once the camera comes within
 * distanceToCameraStartFadeAway. When the fade reports done, it stops moving, raises
 * onDoorLifeCycleOver, detaches and deactivates. OnEnable resets the alpha, the motion and the
 * collider layers so a deactivated door can be reused.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	
	public DoorsPattern.TYPE doorType;	
	
	public DoorMovesAfterHit doorMovesAfterHit;
	public FadeAway fadeAway;

	public MeshRenderer doorMesh;
	
	public float distanceToCameraStartFadeAway;
	public float speedFadeAway;
	
	public delegate void DoorLifeCycleOverEventHandler(Door door);
	public event DoorLifeCycleOverEventHandler onDoorLifeCycleOver;
	
	public void SetDoorMaterial(Material newMaterial)
	{
		if( doorMesh )
		{
			// Assigning a copy keeps changes to this door's material off the source material.
			doorMesh.material = new Material( newMaterial );
		}
	}
	
	void Awake()
	{
		if( fadeAway )
		{
			fadeAway.onFadeAwayOver += FadeAwayOver;
		}
	}

	public void DoorHasBeenHit(float speedFadeAway, bool moveDoor)
	{
		BoxCollider[] boxCols = GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in boxCols)
		{
			// Every child collider goes to the ignore Collisions layer until OnEnable puts them
			// back on Default.
			bc.gameObject.layer = LayerMask.NameToLayer("ignore Collisions");
		}
		
		if( ! fadeAway.enabled )
		{
			fadeAway.enabled = true;
		}
		fadeAway.speed = speedFadeAway;
		fadeAway.ResetMaterialAlpha();
		
		if( moveDoor )
		{
			//door move forward
			doorMovesAfterHit.enabled = true;
		}
		
		// Detaching must come after enabling doorMovesAfterHit, because its OnEnable reads the
		// parent tunnel element to plan the path.
		transform.parent = null;
	}
	
	void FadeAwayOver()
	{
		doorMovesAfterHit.enabled = false;
		
		fadeAway.enabled = false;
		
		if( onDoorLifeCycleOver != null )
		{
			onDoorLifeCycleOver(this);
		}
		
		transform.parent = null;
		
		gameObject.SetActive( false );
	}
	
	void FadeAway(float speed)
	{
		// Only an approach that finds the fade off sets the speed, so a speed set by a hit is
		// kept.
		if( ! fadeAway.enabled )
		{
			fadeAway.enabled = true;
			fadeAway.speed = speed;
		}
	}
	
	void OnEnable()
	{
		fadeAway.ResetMaterialAlpha();
		
		fadeAway.enabled = false;
				
		doorMovesAfterHit.enabled = false;
		
		BoxCollider[] boxCols = GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in boxCols)
		{
			bc.gameObject.layer = LayerMask.NameToLayer("Default");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if( fadeAway && !fadeAway.enabled )
		{
			if( (transform.position - Camera.main.transform.position).magnitude < distanceToCameraStartFadeAway )
			{
				// Uses a factor of 1 when no SpeedManager exists.
				FadeAway(speedFadeAway * ((SpeedManager.manager)?SpeedManager.manager.Speed:1));
			}
		}
	}
}
