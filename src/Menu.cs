/*
 * Drives the main menu. Start keeps the screen awake, spawns the persistent ball, fills the
 * players list and slides in the main panel. List items and buttons call back by method name to
 * bring in the players, scores or more-games panels. Picking a player starts the next scene after
 * a short notice, or first shows the tutorial when that player has no TUTORIAL_ preference key.
 * Scores merge up to ten remote entries with local best scores.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Menu : MonoBehaviour
{
	public UIPanelManager panelManager;
	// panel Players
	public UIScrollList listPlayers;
	public GameObject playersListItemPrefab;
	// panel More Games
	public UIScrollList listMoreGames;
	public GameObject moreGamesListItemPrefab;
	// panel Scores
	public UIScrollList listScores;
	public GameObject scoresListItemPrefab;
	// Tutorial
	public GameObject tutorialPrefab;
	public GameObject tutorialWebPrefab;
	public UIButton moreGamesButton;
	public string ballForGUIPrefabName;

	void BringMainPanelIn()
	{
		panelManager.BringIn("MainPanel", UIPanelManager.MENU_DIRECTION.RIGHT);		
	}

	void LoadNextLevel()
	{
		// Loads the scene whose build index follows this one, so the game scene must come right
		// after the menu.
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	void LaunchGame()
	{
		GarlezoManager.manager.TemporaryMessage(LANG.manager.TEXT("OPENING_LEVEL") + "..." + LANG.manager.TEXT("PLEASE_WAIT"), 5);
		// Loading waits 0.1 seconds, giving the temporary message time to appear before the
		// synchronous level load.
		Invoke("LoadNextLevel", 0.1f);
	}
	void PlayersListButtonHasBeenHit()
	{
		// Data holds the player name stored on the item in InitPlayersList.
		PlayersManager.manager.currentPlayer = listPlayers.SelectedItem.Data as string;
		Debug.Log(PlayersManager.manager.currentPlayer);
		
		if(PlayerPrefs.HasKey("TUTORIAL_" + PlayersManager.manager.currentPlayer))
			LaunchGame();
		else
			Instantiate(tutorialPrefab);
	}
	
	void InitPlayersList()
	{
		listPlayers.ClearList(true);
		string[] players = PlayersManager.manager.players;
		for(int i = 0; i < players.Length; i++)
		{
			UIListItem item = (UIListItem) listPlayers.CreateItem(playersListItemPrefab, players[i]);
			item.Data = players[i];
			// The item calls the method named by this string on this script when tapped, so the
			// string must match the method's name.
			item.scriptWithMethodToInvoke = this;
			item.methodToInvoke = "PlayersListButtonHasBeenHit";
		}
	}

	void CreateNewPlayer()
	{
		PlayersManager.manager.SendMessage("CreateNewPlayer", SendMessageOptions.DontRequireReceiver);
	}

	void InitMoreGamesList()
	{
		listMoreGames.ClearList(true);
		List<CatalogManager.CatalogItem> catalog = CatalogManager.manager.catalog;
		for(int i = 0; i < catalog.Count; i++)
		{
			Debug.Log("InitMoreGamesList: " + catalog[i].name);
			// The label shows the description, while Data keeps the whole CatalogItem, which
			// MoreGamesListButtonHasBeenHit casts back to read urlMarket.
			UIListItem item = (UIListItem) listMoreGames.CreateItem(moreGamesListItemPrefab, catalog[i].description);
			item.Data = catalog[i];
			item.scriptWithMethodToInvoke = this;
			item.methodToInvoke = "MoreGamesListButtonHasBeenHit";

			GamePicture picture = item.gameObject.GetComponent<GamePicture>();
			if(picture)
				picture.picture = catalog[i].texture;
		}
	}

	void InitScoresList()
	{
		listScores.ClearList(true);
		List<PlayersManager.PlayerScore> playerScores = new List<PlayersManager.PlayerScore>();

		// Reads remote slots 0 to 9. Each non-empty entry must be "name|score" with an integer
		// score, else indexing or int.Parse throws. Such names get " (K)" appended.
		for(int i = 0; i < 10; i++)
		{
			string infoGarlezo = GarlezoManager.manager.GetInfoGarlezo(i);
			if(!string.IsNullOrEmpty(infoGarlezo))
			{
				string[] res = infoGarlezo.Split('|');
				PlayersManager.PlayerScore newItem = new PlayersManager.PlayerScore(res[0] + " (K)", int.Parse(res[1]));
				playerScores.Add(newItem);
			}
		}

		PlayersManager.PlayerScore[] bestScores = PlayersManager.manager.bestScoresStructs;
		for(int i = 0; i < bestScores.Length; i++)
		{
			PlayersManager.PlayerScore newItem = new PlayersManager.PlayerScore(bestScores[i].name, bestScores[i].score);
			playerScores.Add(newItem);
		}

		// OrderByDescending is stable, so equal scores keep insertion order, remote entries before
		// local ones.
		var list = playerScores.OrderByDescending(item => item.score);

		if(list != null)
			foreach(PlayersManager.PlayerScore score in list)
			{
					listScores.CreateItem(scoresListItemPrefab, score.name + " " + score.score);
			}

		// Scrolling to the end and then back to 0 leaves the list at its start.
		listScores.ScrollListTo(1f);
		listScores.ScrollListTo(0f);


	}

	void MoreGamesListButtonHasBeenHit()
	{
		Application.OpenURL(((CatalogManager.CatalogItem)listMoreGames.SelectedItem.Data).urlMarket);
	}

	void MoreGamesButtonHasBeenHit()
	{
		Debug.Log("MoreGamesButtonHasBeenHit");

		// When the catalog cannot be shown, the button does nothing.
		if(CatalogManager.manager.canDisplayCatalog)
		{
			InitMoreGamesList();
			panelManager.BringIn("MoreGamesPanel", UIPanelManager.MENU_DIRECTION.RIGHT);
		}
	}

	void ScoresButtonHasBeenHit()
	{
		Debug.Log("ScoresButtonHasBeenHit");
		InitScoresList();
		panelManager.BringIn("ScoresPanel", UIPanelManager.MENU_DIRECTION.RIGHT);
	}

	void MenuHasBeenClickedFromPlayers()
	{
		Debug.Log("MenuHasBeenClickedFromPlayers");
	}


	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Kept through the level load; DestroyGOWhenLevelLoaded removes it once the game is loaded.
		DontDestroyOnLoad(Instantiate(Resources.Load(ballForGUIPrefabName) as GameObject));

		InitPlayersList();
		// The main panel slides in 0.1 seconds after the players list is built.
		Invoke("BringMainPanelIn", 0.1f);
	}

	void PlayHasBeenHit()
	{
		// The list is rebuilt here only when it holds no items.
		if(listPlayers.Count == 0)
			InitPlayersList();

		panelManager.BringIn("PlayersPanel", UIPanelManager.MENU_DIRECTION.RIGHT);
	}

	void Update()
	{
		// quit game when pressing ECHAP
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
}
