/*
 * Flashes the camera's GlowEffect once. Intensity follows half a sine wave, rising from zero to
 * maxGlowIntensity and back over duration seconds. Then the glow is turned off and this component
 * removed.
 */
using UnityEngine;

public class BlitzCameraGlow : MonoBehaviour {
	
	GlowEffect glowEffect;
	
	public float duration;
	public float maxGlowIntensity;
	
	float timeStart;
	
	void EndGlow()
	{
		glowEffect.enabled = false;
        Destroy(this);
	}
	
	// Use this for initialization
	void Start ()
	{
		glowEffect = GetComponent<GlowEffect>();
		glowEffect.enabled = true;
		glowEffect.glowIntensity = 0;
		
		timeStart = Time.time;
		
		Invoke("EndGlow", duration);
	}
	
	// Update is called once per frame
	void Update ()
	{
		glowEffect.glowIntensity = Mathf.Abs(Mathf.Sin((Time.time-timeStart)*Mathf.PI/duration)*maxGlowIntensity);
	}
}
