/*
 * Abstract base of the speed bonuses, adding only the nPatternGroup field.
 */
using UnityEngine;

public abstract class Bonus : MonoBehaviour {
	
	public int nPatternGroup;
}
