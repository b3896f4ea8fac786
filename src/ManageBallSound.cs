/*
 * Each frame, mutes the source unless sound is on and no menu or game-over popup shows, and maps
 * SpeedRatio linearly onto minPitch..maxPitch.
 */
using UnityEngine;

public class ManageBallSound : MonoBehaviour
{
	public AudioSource audioSource;
	public float minPitch = 0f;
	public float maxPitch = 0f;
	private float initVolume = 0f;

	void Start()
	{
		initVolume = audioSource.volume;
	}

	void Update()
	{
		audioSource.volume = SoundsManager.manager.isSoundON & !GameManager.manager.isMenuDisplayed & !GameManager.manager.isGameOverPopupDisplayed ? initVolume : 0f;
		audioSource.pitch = minPitch + (maxPitch - minPitch) * SpeedManager.manager.SpeedRatio;
	}
}
