/*
 * Drives the game from standard input. Start resets Engine, registers the levels and loads the
 * menu, then Main runs each line through Run and prints what it returns, until input ends or
 * Engine.quit is set. Most commands set an input state or call into the game, then run one frame
 * so the game reacts before the next line. Screen prints the visible state one item per line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// The start program: does the host's part (loads level 0, runs frames) and plays the game from typed commands.
public static class Program
{
	/// <summary>
	/// Invariant culture makes "0.5" parse and numbers print with a dot whatever the system locale
	/// is.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Console.Write(Run(line));
	}

	public static void Start()
	{
		Engine.Reset();
		Levels.Register();
		Engine.LoadLevel(0);
	}

	static GameObject Find(string name)
	{
		// Instantiated copies are named with a "(Clone)" suffix, so the exact name is tried first
		// and the clone name second; null is returned when neither exists.
		return Engine.Objects().FirstOrDefault(go => go.name == name) ?? Engine.Objects().FirstOrDefault(go => go.name == name + "(Clone)");
	}

	// Runs one command; returns what it prints.
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		// Keeps everything after the first word and one space, inner spaces included, so "type a
		// b" gives "a b".
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
		switch (words[0])
		{
		case "frames":
			Engine.Frames(int.Parse(words[1]));
			break;
		case "tilt":
			Input.acceleration = new Vector3(float.Parse(words[1], inv), 0, 0);
			break;
		case "touch":
			// The touch lasts exactly one frame: it is set, one frame runs, and the touch list is
			// emptied again.
			Input.touches = new Touch[] {new Touch {deltaPosition = new Vector2(float.Parse(words[1], inv), float.Parse(words[2], inv))}};
			Engine.Frame();
			Input.touches = new Touch[0];
			break;
		case "key":
			// The word must be a KeyCode member name, such as "Escape"; any other word makes
			// Enum.Parse throw.
			Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Engine.Frame();
			Engine.keys.Clear();
			break;
		case "press":
			// Sends the message named by the third word to the found object, then runs one frame.
			Find(words[1]).SendMessage(words[2]);
			Engine.Frame();
			break;
		case "tap":
			Find(words[1]).GetComponent<UIScrollList>().items[int.Parse(words[2])].Tap();
			Engine.Frame();
			break;
		case "type":
			TouchScreenKeyboard.Close(rest);
			Engine.Frame();
			break;
		case "push-token":
			EtceteraManager.RaiseRemoteRegistrationSucceeded(rest);
			Engine.Frame();
			break;
		case "push-alert":
			EtceteraManager.RaiseRemoteNotificationReceived(rest);
			Engine.Frame();
			break;
		case "seed":
			// A fixed seed makes the random tunnel bends, coin angles and pattern choices repeat
			// from run to run.
			UnityEngine.Random.seed = int.Parse(words[1]);
			break;
		case "screen":
			return Screen();
		case "":
			break;
		default:
			return "unknown command: " + words[0] + "\n";
		}
		return "";
	}

	// What the screen shows, a line a thing.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("level " + Application.loadedLevel);
		// Only objects active in the hierarchy are listed, in the order Engine.Objects gives them.
		List<GameObject> live = Engine.Objects().Where(go => go.activeInHierarchy).ToList();
		foreach (GameObject go in live)
		{
			if (go.GetComponent<UIPanelManager>())
				for (int i = 0; i < go.transform.childCount; i++)
					if (go.transform.GetChild(i).gameObject.activeSelf)
						sb.AppendLine("panel " + go.transform.GetChild(i).name);
			UIScrollList list = go.GetComponent<UIScrollList>();
			if (list)
				sb.AppendLine("list " + go.name + ": " + string.Join(", ", list.items.Select(item => item.Text)));
			SpriteText text = go.GetComponent<SpriteText>();
			if (text && !string.IsNullOrEmpty(text.Text))
				sb.AppendLine("text " + go.name + ": " + text.Text);
			UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
			if (toggle)
				sb.AppendLine("toggle " + go.name + ": " + toggle.StateName);
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (bar)
				sb.AppendLine("bar " + go.name + ": " + bar.Value.ToString("0.00", inv));
		}
		if (RenderSettings.skybox)
			sb.AppendLine("skybox " + RenderSettings.skybox.name);
		// The game line appears only while a GameManager exists, that is in level 1, and it reads
		// the speed and shield managers as well.
		if (GameManager.manager)
			sb.AppendLine(string.Format(inv, "game {0} score {1:0} time {2:0.0} speed {3:0.00} shield {4:0.00}", GameManager.manager.step, GameManager.manager.score,
				GameManager.manager.timeLeft, SpeedManager.manager.Speed, ShieldJauge.manager.ShieldValue));
		return sb.ToString();
	}
}
