using UnityEngine;

// On a "more games" list item; Menu sets picture before Start.
public class GamePicture : MonoBehaviour
{
	public Texture picture;

	void Start()
	{
		renderer.material.mainTexture = picture;
	}
}
