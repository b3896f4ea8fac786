using UnityEngine;

/// <summary>
/// Gives a four-color door a color; Ball hands this component to GameManager on contact.
/// </summary>
public class ColorForDoor : MonoBehaviour {
	
	public ColorsCombining.COLOR color;

}
