using UnityEngine;

/// <summary>
/// Places the element topPixels below the screen's top edge or botPixels above its bottom edge, and
/// rightPixels left of its right edge or leftPixels right of its left edge, through cameraGUI,
/// keeping its depth, then removes this component after its first Start.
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
			pos.y = cameraGUI.ScreenToWorldPoint(new Vector3(0, botPixels, 0)).y;
			break;
		case POSV.top:
			pos.y = cameraGUI.ScreenToWorldPoint(new Vector3(0, Screen.height - topPixels, 0)).y;
			break;
		}

		switch(HorizontalPosition)
		{
		case POSH.left:
			pos.x = cameraGUI.ScreenToWorldPoint(new Vector3(leftPixels, 0, 0)).x;
			break;
		case POSH.right:
			pos.x = cameraGUI.ScreenToWorldPoint(new Vector3(Screen.width - rightPixels, 0, 0)).x;
			break;
		}

		transform.position = pos;

		// Only this component is destroyed, not its GameObject.
		Destroy(this);
	}
}
