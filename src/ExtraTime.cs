/*
 * Moves a hit collectible's collider onto a non-colliding layer and starts its JewelMovesAfterHit
 * motion; when that motion reports it is over, the object is detached and deactivated.
 */
using UnityEngine;

public class ExtraTime : MonoBehaviour
{
	public float score = 0f;
	public JewelMovesAfterHit extraTimeMovesAfterHit = null;

	public void ExtraTimeHasBeenHit()
	{
		Debug.Log("ExtraTimeHasBeenHit");
		SphereCollider sphereCollider = GetComponent<SphereCollider>();
		sphereCollider.gameObject.layer = LayerMask.NameToLayer("ignore Collisions");
		extraTimeMovesAfterHit.enabled = true;
	}

	void MoveOver()
	{
		extraTimeMovesAfterHit.enabled = false;
		transform.parent = null;
		gameObject.SetActive(false);
	}

	void Awake()
	{
		// Awake runs once per object, so enabling the object again adds no duplicate handler.
		if(extraTimeMovesAfterHit)
			extraTimeMovesAfterHit.onMoveOver += MoveOver;
	}

	void OnEnable()
	{
		extraTimeMovesAfterHit.enabled = false;
		SphereCollider sphereCollider = GetComponent<SphereCollider>();
		sphereCollider.gameObject.layer = LayerMask.NameToLayer("Default");
	}
}
