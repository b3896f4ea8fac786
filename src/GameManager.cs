/*
 * Runs one round of the game. Start calls the other managers' one-time start methods, then Replay
 * resets all of them along with the score and clock. Update counts the time down and ends the
 * round when the time is up or the shield is gone. The Hit methods change score, time, shield and
 * speed only while step is run, so nothing counts after game over, and time is frozen while the
 * in-game menu exists.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager manager;

	public enum STEPS
	{
		run,
		gameOver
	};

	public STEPS step;

	public float score;
	public float timeLeft;
	public float elapsedTime;
	public float maxGameDuration;

	public SpriteText scoreText;
	public SpriteText timeLeftText;

	public GameObject menuInGamePrefab;
	public GameObject gameOverPopupPrefab;

	public float blitzDuration;
	public float blitzIntensity;
	public float speedFractionWhenHit;

	GameObject menuInGame;
	GameObject gameOverPopup;

	public bool isMenuDisplayed
	{get{return menuInGame;}}

	public bool isGameOverPopupDisplayed
	{get{return gameOverPopup;}}

	void Awake()
	{
		if (!manager)
		{
			manager = this;
		}
	}

	void Start()
	{
		// Les start d'abord: DoorsPattern lit les patterns une fois, CruiseOnPath.start avant son Init
		DoorsPattern.manager.start();
		ObjectRecyclerManagement.manager.start();
		CruiseOnPath.manager.start();
		// Replay comes after the start calls, and the music is started only here, so a replay does
		// not restart it.
		Replay();
		SoundsManager.manager.PlayMusic();
	}

	public void Replay()
	{
		// Tunnel.Init comes last because it rebuilds the elements using doors and pickups from the
		// pools, DoorsPattern, ColorsCombining and SpeedManager, so each of those is reset first.
		ObjectRecyclerManagement.manager.Init();
		DoorsPattern.manager.Init();
		SpeedManager.manager.Init();
		CruiseOnPath.manager.Init();
		ColorsCombining.manager.Init();
		ShieldJauge.manager.Init();
		Tunnel.manager.Init();
		score = 0;
		elapsedTime = 0;
		// The clock restarts at maxGameDuration, 60 seconds in the built level.
		timeLeft = maxGameDuration;
		step = STEPS.run;
		if (gameOverPopup)
		{
			Destroy(gameOverPopup);
		}
	}

	void Update()
	{
		// Le jeu est figé tant que le menu in-game est affiché
		Time.timeScale = isMenuDisplayed ? 0 : 1;
		if (step == STEPS.run)
		{
			elapsedTime += Time.deltaTime;
			timeLeft -= Time.deltaTime;
			scoreText.Text = ((int)score).ToString();
			// Rounded up, so 0.2 seconds left shows 1, and 0 appears only once time has run out.
			timeLeftText.Text = ((int)System.Math.Ceiling(timeLeft)).ToString();
			if (timeLeft <= 0 || ShieldJauge.manager.noMoreShield)
			{
				// GameOver sets step to gameOver, so this check fires only once per round.
				GameOver();
			}
		}
	}

	void OnDisable()
	{
		// Puts time back to normal speed when the manager is disabled, in case the menu had frozen
		// it.
		Time.timeScale = 1;
	}

	public void GameOver()
	{
		step = STEPS.gameOver;
		SpeedManager.manager.StopAllCoroutines();
		SpeedManager.manager.SetSpeed(0);
		// The score is truncated to an int before it is stored for the current player.
		PlayersManager.manager.AddScore(PlayersManager.manager.currentPlayer, (int)score);
		gameOverPopup = Instantiate(gameOverPopupPrefab) as GameObject;
		gameOverPopup.GetComponent<SpriteText>().Text = ((int)score).ToString();
	}

	public void PauseButtonHasBeenHit()
	{
		menuInGame = Instantiate(menuInGamePrefab) as GameObject;
		Time.timeScale = 0;
	}

	public void HitACoin(float value)
	{
		if (step != STEPS.run)
		{
			return;
		}
		// Example: a coin worth 10 with a colour coefficient of 2 and a speed coefficient of 1.5
		// gives 30 points, shown as "+30".
		float points = value * ColorsCombining.manager.scoreCoef * SpeedManager.manager.scoreCoef;
		score += points;
		TextEffectsManager.manager.PlayEffect(TextEffectsManager.TYPE.side, "+" + (int)points);
	}

	public void HitADoor()
	{
		if (step != STEPS.run)
		{
			return;
		}
		ShieldJauge.manager.DecreaseShield();
		SpeedManager.manager.StartCoroutine("SetSpeedToAFractionOfMinSpeed", speedFractionWhenHit);
		BlitzCameraGlow blitz = Camera.main.gameObject.AddComponent<BlitzCameraGlow>();
		blitz.duration = blitzDuration;
		blitz.maxGlowIntensity = blitzIntensity;
	}

	public void HitA4ColorsDoor(ColorForDoor colorForDoor)
	{
		if (step != STEPS.run)
		{
			return;
		}
		// A matching colour wins back shield; any other colour loses shield and drops the speed to
		// its minimum.
		if (colorForDoor.color == Ball.manager.ballColor)
		{
			ShieldJauge.manager.IncreaseShield();
			TextEffectsManager.manager.PlayEffect(TextEffectsManager.TYPE.central, "SHIELD +");
		}
		else
		{
			ShieldJauge.manager.DecreaseShield();
			SpeedManager.manager.SendMessage("SetSpeedToMin");
		}
	}

	public void HitBonusColor(ColorsCombining.COLOR color)
	{
		if (step != STEPS.run)
		{
			return;
		}
		ColorsCombining.manager.SetColorToValue(color, true);
	}

	public void HitXtraTime(float value)
	{
		if (step != STEPS.run)
		{
			return;
		}
		timeLeft += value;
		TextEffectsManager.manager.PlayEffect(TextEffectsManager.TYPE.central, "+" + (int)value + " s");
	}
}
