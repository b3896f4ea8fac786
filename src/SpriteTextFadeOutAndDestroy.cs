using UnityEngine;

public class SpriteTextFadeOutAndDestroy : MonoBehaviour
{
	public SpriteText spriteText;

	public float duration;

	// Use this for initialization
	void Start ()
	{
		Destroy(gameObject, duration);
		alpha = 1;  
	}

	private float alpha;
	
	// Update is called once per frame
	void Update ()
	{
		spriteText.SetColor(new Color(spriteText.color.r, spriteText.color.g, spriteText.color.b, alpha));
		// Alpha falls from 1 to 0 over duration, when the object is destroyed.
		alpha -= Time.deltaTime * 1/duration;
	}
}
