/*
 * Grows a sphere collider's radius, or a box collider's x size, with SpeedManager's current speed.
 * The size stays between the value read at Start and maxRelCoef times that value.
 */
using UnityEngine;

public class ResizeColliderWithSpeed : MonoBehaviour
{
	public enum COLLIDERTYPE
	{
		sphere,
		box
	};

	public COLLIDERTYPE colliderType;
	public float maxRelCoef;
	private float initValue;

	private SphereCollider sphCol;
	private BoxCollider boxCol;
	
	// Use this for initialization
	void Start ()
	{
		switch(colliderType)
		{
		case COLLIDERTYPE.sphere:	
			sphCol = GetComponent<SphereCollider>();
			// With no collider found, the field stays null and Update changes nothing.
			if (sphCol)
			{
				initValue = sphCol.radius;
			}
			break;
		case COLLIDERTYPE.box:	
			boxCol = GetComponent<BoxCollider>();
			if (boxCol)
			{
				initValue = boxCol.size.x;
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(colliderType)
		{
		case COLLIDERTYPE.sphere:	
			if (sphCol)
			{
				// Example: initValue 1, Speed 3, maxRelCoef 1.5 gives 1*3/1.5 = 2, which is
				// clamped to 1.5. At any speed up to 1.5 the radius stays at initValue.
				sphCol.radius = Mathf.Clamp( initValue * SpeedManager.manager.Speed/1.5f, initValue,  initValue * maxRelCoef);
			}
			break;
		case COLLIDERTYPE.box:	
			if (boxCol)
			{
				boxCol.size = new Vector3( Mathf.Clamp( initValue * SpeedManager.manager.Speed/1.5f, initValue,  initValue * maxRelCoef), boxCol.size.y, boxCol.size.z);
			}
			break;
		}
	}
}
