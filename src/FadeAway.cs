/*
 * Lowers the material's alpha by speed per second each frame, clamped to 0..1, and raises
 * onFadeAwayOver on every frame while alpha is zero. Alpha starts at 0, so ResetMaterialAlpha must
 * run first or the event fires at once.
 */
using UnityEngine;

public class FadeAway : MonoBehaviour
{
	[HideInInspector]
	public float speed = 0f;

	private float alpha = 0f;

	public delegate void FadeAwayOverEventHandler();
	public event FadeAwayOverEventHandler onFadeAwayOver;

	public void ResetMaterialAlpha()
	{
		alpha = 1f;
		SetMaterial(alpha);
	}

	public void SetMaterial(float alpha)
	{
		if(renderer && renderer.material)
			renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);
	}

	void Update()
	{
		alpha = Mathf.Clamp01(alpha - speed * Time.deltaTime);
		SetMaterial(alpha);

		if(alpha == 0f && onFadeAwayOver != null)
			onFadeAwayOver();
	}
}
