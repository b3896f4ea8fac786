/*
 * In-game menu: sound and music labels are set on Start and refreshed after each toggle; Continue
 * and Replay close it by destroying its object, and the menu button stops music and loads the
 * preceding scene.
 */
using UnityEngine;

public class MenuInGame : MonoBehaviour
{
	public SpriteText musikText;
	public SpriteText soundText;

	void Start()
	{
		InitSoundButton();
		InitMusikButton();
	}

	void Update()
	{

	}

	void ChangeWorldButtonHasBeenHit()
	{
		AmbianceManager.manager.SendMessage("CycleAmbiances");
	}

	void ContinueButtonHasBeenHit()
	{
		Destroy(gameObject);
	}

	void ReplayButtonHasBeenHit()
	{
		GameManager.manager.Replay();
		Destroy(gameObject);
	}

	void InitMusikButton()
	{
		musikText.Text = LANG.manager.TEXT(SoundsManager.manager.isMusicON ? "MUSIC_ON" : "MUSIC_OFF");
	}

	void MusikButtonHasBeenHit()
	{
		SoundsManager.manager.SwitchMusic();
		InitMusikButton();
	}

	void InitSoundButton()
	{
		soundText.Text = LANG.manager.TEXT(SoundsManager.manager.isSoundON ? "SOUND_ON" : "SOUND_OFF");
	}

	void SoundButtonHasBeenHit()
	{
		SoundsManager.manager.SwitchSound();
		InitSoundButton();
	}

	void MenuButtonHasBeenHit()
	{
		SoundsManager.manager.StopMusic();
		// Loads the scene one build index lower, so the menu scene must sit just before the game.
		Application.LoadLevel(Application.loadedLevel - 1);
	}

}
