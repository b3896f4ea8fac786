/*
 * Keeps one persistent instance that adds players typed on the touch keyboard and records scores.
 * CreateNewPlayer opens the keyboard; Update waits until it is done, then stores a new, non-empty
 * name and asks the menu to refresh its players list. Both properties read PlayerPrefs again on
 * every access.
 */
using UnityEngine;
using System.Linq;

// Players and best scores live in PlayerPrefs: "PLAYERS" a name a line, "SCORES" a "score|name" a line, best first.
public class PlayersManager : MonoBehaviour
{
	public static PlayersManager manager;

	public class PlayerScore
	{
		public string name;
		public int score;

		public PlayerScore(string name, int score)
		{
			this.name = name;
			this.score = score;
		}
	}

	public string currentPlayer;

	private TouchScreenKeyboard keyboard;

	public string[] players
	{get{return PlayerPrefs.GetString("PLAYERS").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);}}

	public PlayerScore[] bestScoresStructs
	{get{return PlayerPrefs.GetString("SCORES").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('|', 2)).Select(s => new PlayerScore(s[1], int.Parse(s[0]))).ToArray();}}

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

	void CreateNewPlayer()
	{
		keyboard = TouchScreenKeyboard.Open("");
	}

	void Update()
	{
		if (keyboard == null || !keyboard.done)
			return;
		string name = keyboard.text.Trim();
		keyboard = null;
		// Empty names and names already listed are dropped without changing anything.
		if (name == "" || players.Contains(name))
			return;
		PlayerPrefs.SetString("PLAYERS", string.Join("\n", players.Append(name)));
		PlayerPrefs.Save();
		// The menu's object is tagged "Menu"; its private InitPlayersList refreshes the list.
		GameObject.FindGameObjectWithTag("Menu").SendMessage("InitPlayersList");
	}

	public void AddScore(string player, int score)
	{
		// Only the 10 best scores are kept; OrderByDescending is stable, so among equal scores the
		// older entry stays ahead of the new one.
		PlayerPrefs.SetString("SCORES", string.Join("\n", bestScoresStructs.Append(new PlayerScore(player, score)).OrderByDescending(s => s.score).Take(10).Select(s => s.score + "|" + s.name)));
		PlayerPrefs.Save();
	}
}
