using UnityEngine;

/// <summary>
/// A color gem. When hit, its collider moves to the ignore layer and its JewelMovesAfterHit motion
/// starts; when that motion reports done, it detaches and deactivates. Re-enabling restores the
/// Default layer so it can be reused.
/// </summary>
public class BonusColor : MonoBehaviour {
	
	public ColorsCombining.COLOR color;
	
	public JewelMovesAfterHit bonusMovesAfterHit;
	
	
	
	public void BonusColorHasBeenHit()
	{
		Debug.Log("BonusColorHasBeenHit");
		
		SphereCollider sc = GetComponent<SphereCollider>();
		sc.gameObject.layer = LayerMask.NameToLayer("ignore Collisions");
		
		bonusMovesAfterHit.enabled = true;
	}
	
	void MoveOver()
	{
		bonusMovesAfterHit.enabled = false;
		transform.parent = null;
		gameObject.SetActive(false);
	}
	
	void Awake()
	{
		if( bonusMovesAfterHit )
		{
			bonusMovesAfterHit.onMoveOver += MoveOver;
		}
	}
	
	void OnEnable()
	{
		bonusMovesAfterHit.enabled = false;
		
		SphereCollider sc = GetComponent<SphereCollider>();
		sc.gameObject.layer = LayerMask.NameToLayer("Default");
	}
}
