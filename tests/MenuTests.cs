using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// Level 0 jobs, played through the start program's commands.
public class MenuTests
{
	static string Screen() => Program.Screen();
	static GameObject Find(string name) => Engine.Objects().FirstOrDefault(go => go.name == name);
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, actual.x + " " + actual.y + " " + actual.z);
	/// <summary>
	/// The expected signature is the lowercase hex MD5 of the UTF-8 text with "_localKey" appended.
	/// The Push test compares it with the "sig" parameter.
	/// </summary>
	static string Md5(string s) => Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s + "_localKey")));

	// Program.Start with the phone's language set first.
	static void Boot(SystemLanguage language)
	{
		// A fresh writer with Console redirected to it means Host.output holds only what this boot
		// prints.
		Host.output = new StringWriter();
		Console.SetOut(Host.output);
		Engine.Reset();
		Application.systemLanguage = language;
		// The levels must be registered before level 0 loads. The five frames let the menu finish
		// starting up.
		Levels.Register();
		Engine.LoadLevel(0);
		Engine.Frames(5);
	}

	/// <summary>
	/// Pressing "new player" opens the on-screen keyboard, and the type command submits the name
	/// into it.
	/// </summary>
	static void NewPlayer(string name) => Host.Run("press Menu CreateNewPlayer", "type " + name);

	[Fact]
	public void MenuOpens()
	{
		Host.Menu();
		string screen = Screen();
		Assert.Contains("panel MainPanel\n", screen);
		Assert.Contains("text PlayButton: Play\n", screen);
		Assert.Contains("text NewPlayerButton: New player\n", screen);
		// The screen is 480 by 800, so x scales by 480/800 = 0.6 of the height's scale.
		Near(new Vector3(5 * 0.6f / 5, 1, 5f / 5), Find("BackgroundPix").transform.localScale);
		Transform ball = Find("BallGUI(Clone)").transform;
		Vector3 forward = ball.forward;
		Host.Run("frames 1");
		float spin = Vector3.Angle(forward, ball.forward);
		forward = ball.forward;
		Host.Run("touch 0 30");
		// Dragging a touch must make the ball turn more than 1.5 times as far as it does in a
		// frame without touch.
		Assert.True(spin > 0.5f && Vector3.Angle(forward, ball.forward) > 1.5f * spin);
	}

	[Fact]
	public void Languages()
	{
		Boot(SystemLanguage.French);
		Assert.Equal("fr", LANG.manager.lang);
		Assert.Contains("text PlayButton: Jouer\n", Screen());
		Boot(SystemLanguage.German);
		// German has no translation, so the menu falls back to English.
		Assert.Equal("en", LANG.manager.lang);
		Assert.Contains("text PlayButton: Play\n", Screen());
	}

	[Fact]
	public void GuiCorners()
	{
		Host.Menu();
		// 800 px = 10 units on the GUI camera; width 6 units.
		Near(new Vector3(3 - 60 * 0.0125f, -5 + 40 * 0.0125f, 0), Find("NewPlayerButton").transform.position);
		GameObject logo = new GameObject("Logo");
		logo.transform.position = new Vector3(1, 1, 7);
		PositionGUIElement corner = logo.AddComponent<PositionGUIElement>();
		corner.cameraGUI = Find("GUICamera").GetComponent<Camera>();
		corner.HorizontalPosition = PositionGUIElement.POSH.left;
		corner.topPixels = 20;
		corner.leftPixels = 30;
		Host.Run("frames 1");
		// The logo is placed 30 px from the left and 20 px from the top, and keeps its own depth
		// of 7.
		Near(new Vector3(-3 + 30 * 0.0125f, 5 - 20 * 0.0125f, 7), logo.transform.position);
	}

	[Fact]
	public void NewPlayers()
	{
		Host.Menu();
		Host.Run("press Menu PlayHasBeenHit");
		NewPlayer("Zoe");
		NewPlayer("");
		NewPlayer("Zoe");
		NewPlayer("Max");
		// An empty name and a repeated name are both refused, so only the two distinct names
		// remain, in the order they were added.
		Assert.Equal(new[] {"Zoe", "Max"}, PlayersManager.manager.players);
		Assert.Contains("list PlayersList: Zoe, Max\n", Screen());
	}

	[Fact]
	public void Play()
	{
		Host.Menu();
		NewPlayer("Zoe");
		Host.Run("press Menu PlayHasBeenHit", "tap PlayersList 0");
		Assert.Contains("text CloseButton: Close\n", Screen());
		Host.Run("press Tutorial CloseButtonHasBeenHit");
		// Closing the tutorial records it for this player. On the second play below, it is
		// skipped.
		Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL_Zoe"));
		Assert.Null(Find("Tutorial(Clone)"));
		Assert.Contains("text Message: Opening level...please wait\n", Screen());
		Host.Run("frames 5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Find("BallGUI(Clone)"));
		Host.Run("press GameManager PauseButtonHasBeenHit", "press MenuInGame MenuButtonHasBeenHit", "frames 5", "press Menu PlayHasBeenHit", "tap PlayersList 0");
		Assert.Null(Find("Tutorial(Clone)"));
		Assert.Contains("text Message: Opening level...please wait\n", Screen());
		Assert.Equal("Zoe", PlayersManager.manager.currentPlayer);
	}

	[Fact]
	public void MessageClears()
	{
		Host.Menu();
		PlayerPrefs.SetInt("TUTORIAL_Zoe", 1);
		NewPlayer("Zoe");
		Host.Run("press Menu PlayHasBeenHit", "tap PlayersList 0", "frames 140");
		// The loading message is still shown after 140 frames and is gone by 150.
		Assert.Contains("text Message: Opening", Screen());
		Host.Run("frames 10");
		Assert.DoesNotContain("text Message", Screen());
	}

	[Fact]
	public void Scores()
	{
		Host.Menu();
		PlayersManager.manager.AddScore("Zoe", 900);
		PlayersManager.manager.AddScore("Max", 2000);
		Host.Run("press Menu ScoresButtonHasBeenHit", "press Menu ScoresButtonHasBeenHit");
		// Scores added here mix with the entries already present, sorted from highest to lowest.
		Assert.Contains("list ScoresList: Max 2000, Ana (K) 1500, Zoe 900, Bruno (K) 800, Chloe (K) 350\n", Screen());
	}

	[Fact]
	public void BestTen()
	{
		Host.Menu();
		foreach (int score in new[] {5, 70, 20, 110, 90, 40, 10, 60, 100, 30, 80, 50})
			PlayersManager.manager.AddScore("P" + score, score);
		// Twelve scores go in and only the ten highest stay, so 5 and 10 drop out.
		Assert.Equal(new[] {110, 100, 90, 80, 70, 60, 50, 40, 30, 20}, PlayersManager.manager.bestScoresStructs.Select(s => s.score));
		Assert.Equal("P110", PlayersManager.manager.bestScoresStructs[0].name);
	}

	[Fact]
	public void MoreGames()
	{
		Host.Menu();
		Host.Run("press Menu MoreGamesButtonHasBeenHit", "frames 1");
		Assert.Contains("list MoreGamesList: Marble Run, free, Tile Blast, free\n", Screen());
		UIScrollList list = Find("MoreGamesList").GetComponent<UIScrollList>();
		// Each list item shows the same texture object that the catalog entry holds.
		Assert.Same(CatalogManager.manager.catalog[1].texture, list.items[1].renderer.material.mainTexture);
		Host.Run("tap MoreGamesList 1");
		Assert.EndsWith("OpenURL market://details?id=tileblast\n", Host.output.ToString());
		Host.Menu();
		CatalogManager.manager.catalog.Clear();
		Host.Run("press Menu MoreGamesButtonHasBeenHit");
		Assert.Contains("panel MainPanel\n", Screen());
		// With an empty catalog, the button leaves the main panel shown and opens no panel.
		Assert.DoesNotContain("panel MoreGamesPanel", Screen());
	}

	[Fact]
	public void EscapeQuits()
	{
		Host.Menu();
		Host.Run("key Escape");
		Assert.True(Engine.quit);
		Assert.Contains("Quit\n", Host.output.ToString());
	}

	[Fact]
	public void Push()
	{
		Host.Menu();
		Assert.Contains("UrbanAirship devKey devSecret\nRegisterForRemoteNotifications\n", Host.output.ToString());
		string udid = SystemInfo.deviceUniqueIdentifier, query = "os=ANDROID&game=TunnelBall&v=1.0&mos=ANDROID&mgame=TunnelBall&mv=1.0&lang=en&udid=" + udid;
		Host.Run("push-token abc", "push-alert hello");
		string output = Host.output.ToString();
		// Both requests carry the same query. The token request signs the device id followed by
		// the token, while the news page signs the device id alone.
		Assert.Contains("WWW http://localhost:8080/pushtoken?" + query + "&token=abc&sig=" + Md5(udid + "abc") + "\n", output);
		Assert.Contains("WebPage http://localhost:8080/news?" + query + "&sig=" + Md5(udid) + "\n", output);
		Program.Start();
		UrbanAirship.manager.environnement = UrbanAirship.ENVIRONNEMENT.prod;
		Host.Run("frames 1");
		// Switching the environment to prod makes the next frame register again with the prod key
		// and secret.
		Assert.EndsWith("UrbanAirship prodKey prodSecret\nRegisterForRemoteNotifications\n", Host.output.ToString());
	}

	[Fact]
	public void PushOnceAfterGame()
	{
		Host.Game("Zoe");
		Host.Run("press GameManager PauseButtonHasBeenHit", "press MenuInGame MenuButtonHasBeenHit", "frames 5");
		Host.output.GetStringBuilder().Clear();
		Host.Run("push-token abc");
		// After a game and a return to the menu, one token must still send exactly one request.
		Assert.Single(Host.output.ToString().Split('\n'), l => l.StartsWith("WWW"));
	}

	[Fact]
	public void HdOrLd()
	{
		Host.Menu();
		Assert.Equal("LogoLD", PrefabsManager.manager.guiLogoGame.name);
		Assert.Equal("BackgroundManagerLD", PrefabsManager.manager.bckgPrefab.name);
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		// The choice between LD and HD prefabs follows the current screen size each time the
		// property is read.
		Assert.Equal("LogoHD", PrefabsManager.manager.guiLogoGame.name);
		Assert.Equal("BackgroundManagerHD", PrefabsManager.manager.bckgPrefab.name);
		// The menu's level loaded again, then the game: a manager is still there
		PlayerPrefs.SetInt("TUTORIAL_Ana", 1);
		NewPlayer("Ana");
		Host.Run("press Menu PlayHasBeenHit", "tap PlayersList 0", "frames 5", "press GameManager PauseButtonHasBeenHit", "press MenuInGame MenuButtonHasBeenHit", "frames 5", "press Menu PlayHasBeenHit", "tap PlayersList 0", "frames 5");
		// After several loads of the menu and the game, a PrefabsManager instance must still
		// exist.
		Assert.True(PrefabsManager.manager);
	}
}
