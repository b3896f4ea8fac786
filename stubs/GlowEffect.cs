// Stand-in for the renderer's glow image effect (not rebuilt): keeps its intensity, draws nothing.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity;
}
