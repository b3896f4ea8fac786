using UnityEngine;

/// <summary>
/// A coin worth score points. When hit, its collider moves to the ignore layer and its
/// JewelMovesAfterHit motion starts; when that motion reports done, it detaches and deactivates.
/// Re-enabling restores the Default layer so it can be reused.
/// </summary>
public class Coin : MonoBehaviour {
	
	public float score;
	
	public JewelMovesAfterHit coinMovesAfterHit;
	
	public MeshRenderer meshRenderer;
	
	
	public void CoinHasBeenHit()
	{
		Debug.Log("CoinHasBeenHit");
		
		SphereCollider sc = GetComponent<SphereCollider>();
		sc.gameObject.layer = LayerMask.NameToLayer("ignore Collisions");
		
		coinMovesAfterHit.enabled = true;
	}
	
	void MoveOver()
	{
		coinMovesAfterHit.enabled = false;
		transform.parent = null;
		gameObject.SetActive(false);
	}
	
	void Awake()
	{
		if( coinMovesAfterHit )
		{
			coinMovesAfterHit.onMoveOver += MoveOver;
		}
	}
	
	void OnEnable()
	{
		coinMovesAfterHit.enabled = false;
		
		SphereCollider sc = GetComponent<SphereCollider>();
		sc.gameObject.layer = LayerMask.NameToLayer("Default");
	}
}
