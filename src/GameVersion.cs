/*
 * Keeps one instance across level loads, destroying later copies, and reports HD when the screen's
 * longer side is at least 960 pixels.
 */
using UnityEngine;

public class GameVersion : MonoBehaviour
{
	public static GameVersion manager;

	public bool isHD
	{get{return Mathf.Max(Screen.width, Screen.height) >= 960;}}

	void Awake()
	{
		if (!manager)
		{
			manager = this;
			DontDestroyOnLoad(gameObject);
		}
		else
			Destroy(gameObject);
	}
}
