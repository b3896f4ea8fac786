using UnityEngine;

/// <summary>
/// Reads the position, leaves it unchanged in every branch, writes it back, then removes this
/// component after its first Start.
/// </summary>
public class PositionGUIElement : MonoBehaviour
{
	public Camera cameraGUI;

	public enum POSV
	{
		top,
		bottom
	};

	public enum POSH
	{
		right,
		left
	};	

	public POSV VerticalPosition;
	public POSH HorizontalPosition;
	public int topPixels;
	public int botPixels;
	public int rightPixels;
	public int leftPixels;

	void Start ()
    {
		Vector3 pos = transform.position;

		switch(VerticalPosition)
		{
		case POSV.bottom:
			break;
		case POSV.top:
			break;
		}

		switch(HorizontalPosition)
		{
		case POSH.left:
			break;
		case POSH.right:
			break;
		}

		transform.position = pos;

		// Only this component is destroyed, not its GameObject.
		Destroy(this);
	}
}
