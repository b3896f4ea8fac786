/*
 * Sets spriteText to LANG's string for textID once, then removes this component.
 */
using UnityEngine;

public class SetButtonText : MonoBehaviour
{
	public SpriteText spriteText;
	public string textID;

	void Start ()
	{
		spriteText.Text = LANG.manager.TEXT(textID);
		Destroy(this);
	}
}
