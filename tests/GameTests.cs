using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using C = ColorsCombining.COLOR;
using T = DoorsPattern.TYPE;

// Level 1 jobs and the parts, played through the start program's levels and commands.
public class GameTests
{
	/// <summary>
	/// These shorthands are expression-bodied, so each access reads the manager field afresh rather
	/// than keeping an instance from an earlier game.
	/// </summary>
	static GameManager G => GameManager.manager;
	static SpeedManager S => SpeedManager.manager;
	static ObjectRecyclerManagement P => ObjectRecyclerManagement.manager;
	static ColorsCombining CC => ColorsCombining.manager;
	static float Shield => ShieldJauge.manager.ShieldValue;
	static Transform Cam => Camera.main.transform;
	/// <summary>
	/// This counts pooled copies by the prefix of the prefab name plus "_". For example,
	/// Pool("Coin") matches "Coin_3" but not a name like "CoinX".
	/// </summary>
	static GameObject[] Pool(string name) => Engine.Objects().Where(go => go.name.StartsWith(name + "_")).ToArray();

	// Puts a pooled object in a tunnel piece as the tunnel does, its part (or itself) on the ball, runs a frame; returns what was printed.
	static string Hit(GameObject go, string part = null)
	{
		// The output length is taken before the frame, so the Substring below returns only what
		// this Hit caused.
		int n = Host.output.ToString().Length;
		// Parenting the object under a tunnel piece makes it travel with the tunnel, the same way
		// spawned objects do.
		go.transform.parent = Tunnel.manager.elements[3].transform;
		// The whole object is shifted by the gap between the chosen point and the ball. With part
		// "Wall0", that wall lands exactly on the ball, not the door's centre.
		go.transform.position += Ball.manager.transform.position - (part == null ? go.transform : go.transform.Find(part)).position;
		Engine.Frame();
		return Host.output.ToString().Substring(n);
	}

	[Fact]
	public void RunStarts()
	{
		Host.Game();
		// Each recycler must have built at least its starting count of copies.
		foreach (ObjectRecycler r in P.recyclers)
			Assert.True(Pool(r.prefabName).Length >= r.ntotalObjectsAtStart, r.prefabName);
		GameObject[] coins = Pool("Coin");
		Assert.Same(coins.First(c => !c.activeSelf), P.nextFreeCoin);
		// Handing out a coin while free ones remain must not make the pool grow.
		Assert.Equal(coins.Length, Pool("Coin").Length);
		Assert.Equal(Tunnel.manager.nElements, Tunnel.manager.elements.Count);
		// The first piece sits at the camera, and piece 11 lies more than 8 units ahead along the
		// view direction.
		Assert.True((Tunnel.manager.elements[0].transform.position - Cam.position).magnitude < 0.01f);
		Assert.True(Vector3.Dot(Tunnel.manager.elements[11].transform.position - Cam.position, Cam.forward) > 8);
		float v = S.Speed;
		// The run starts almost still, with steering locked. After 30 frames it is faster but
		// still locked, and by 65 frames the player gets control.
		Assert.True(v < 0.01f && !S.allowControl);
		Host.Run("frames 30");
		Assert.True(S.Speed > v + 0.5f && !S.allowControl);
		Host.Run("frames 35");
		Assert.True(S.allowControl);
		Assert.All(CC.buttons, b => Assert.Equal("off", b.StateName));
		Assert.Equal(1, CC.scoreCoef);
		Assert.Equal(1, Shield);
		Assert.Equal("Sky1", RenderSettings.skybox.name);
		// The music clip's name shows that the soundtrack started through AudioSource.Play.
		Assert.Contains("Sound Crash_Course_Short_22_Mono_MP3\n", Host.output.ToString());
	}

	[Fact]
	public void PatternsFollowSixtyEmptyDoors()
	{
		Host.Game();
		DoorsPattern d = DoorsPattern.manager;
		d.Init();
		// Each read of nextDoorType draws the next door, so this takes 84 doors in sequence.
		T[] types = Enumerable.Range(0, 84).Select(i => d.nextDoorType).ToArray();
		Assert.All(types.Take(60), t => Assert.Equal(T.none, t));
		// Difficulty list 1, 1, 2 (its file ends with a newline): Pattern1 (three half doors), 8 empty, Pattern1, 5 empty, Pattern2
		Assert.Equal(new[] {T.demi, T.demi, T.demi, T.none}, types.Skip(60).Take(4));
		// Trace: 60 to 62 are the first Pattern1, 63 to 70 the 8 empty doors, and 71 to 73 the
		// second Pattern1. Index 74 then starts the 5 empty doors, which run to 78, and Pattern2
		// fills 79 to 83.
		Assert.Equal(new[] {T.demi, T.none}, types.Skip(73).Take(2));
		Assert.Equal(new[] {T.troisquart, T.troisquart, T.none, T.troisquart, T.troisquart}, types.Skip(79));
	}

	[Fact]
	public void FlightAndSteering()
	{
		Host.Game();
		Vector3 p = Cam.position;
		SphereCollider col = Ball.manager.GetComponent<SphereCollider>();
		// The collider starts at radius 0.05 and must pass 0.09 once the ball has moved.
		Assert.Equal(0.05f, col.radius, 4);
		Host.Run("frames 70");
		Assert.True(Vector3.Dot(Cam.position - p, Tunnel.manager.elements[0].transform.forward) > 1);
		Assert.Equal(0, CruiseOnPath.manager.angleRotFixe);
		Host.Run("tilt 0.3");
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame();
			// While steering, the ball must stay in the lower band of the view, between 0.069 and
			// 0.251 of its height.
			Assert.InRange(Camera.main.WorldToViewportPoint(Ball.manager.transform.position).y, 0.069f, 0.251f);
		}
		float a = CruiseOnPath.manager.angleRotFixe;
		Assert.True(a > 30, "angle " + a);
		// Adding 180, wrapping with Repeat into 0 to 360 and subtracting 180 gives the signed
		// difference in the range -180 to 180. For example, z = 10 and a = 370 give -180, which
		// wraps to 180 and ends as 0. The camera's roll therefore matches angleRotFixe within 1
		// degree, even across a full turn.
		Assert.True(Mathf.Abs(Mathf.Repeat(Cam.eulerAngles.z - a + 180, 360) - 180) < 1, "roll " + Cam.eulerAngles.z);
		AudioSource s = Ball.manager.GetComponent<ManageBallSound>().audioSource;
		Assert.True(s.pitch > 0.9f);
		// The pitch follows 0.8 + 0.4 × SpeedRatio. At full speed ratio that is 1.2.
		Assert.Equal(0.8f + 0.4f * S.SpeedRatio, s.pitch, 2);
		Assert.True(col.radius > 0.09f);
		// Once the ball has turned, it still rolls about the camera's right axis
		Host.Run("tilt 0");
		Transform mesh = Ball.manager.transform.Find("BallMesh");
		Quaternion q = mesh.rotation;
		Engine.Frame();
		// This frame's rotation of the mesh is applied to the camera's right axis. If that axis
		// comes back unchanged, the spin is about that axis.
		Assert.True((mesh.rotation * Quaternion.Inverse(q) * Cam.right - Cam.right).magnitude < 0.01f);
	}

	[Fact]
	public void TunnelChainsAndPlaces()
	{
		Host.Game();
		List<TunnelElement> e = Tunnel.manager.elements;
		for (int i = 0; i < e.Count; i++)
		{
			Transform t = e[i].transform;
			if (i > 0)
				Assert.True((e[i - 1].transform.position + e[i - 1].transform.forward * e[i - 1].length - t.position).magnitude < 1e-4f);
			Assert.NotNull(e[i].GetComponentInChildren<Door>());
			Coin[] coins = e[i].GetComponentsInChildren<Coin>();
			// Piece 0, where the camera starts, carries no coins. Every other piece carries two.
			Assert.Equal(i == 0 ? 0 : 2, coins.Length);
			foreach (Coin c in coins)
				Assert.Equal(0.25f, Vector3.Cross(c.transform.position - t.position, t.forward).magnitude, 3);
		}
		// An untouched run meets an acceleration bonus in the tunnel within its first 10 s
		int frames = 0;
		// frames is post-incremented, so a run that never finds a bonus leaves the loop with
		// frames at 301 and fails the next assert.
		while (frames++ < 300 && !e.Any(t => t.GetComponentInChildren<BonusAcceleration>()))
			Engine.Frame();
		Assert.True(frames <= 300);
	}

	[Fact]
	public void TunnelRecyclesBehind()
	{
		Host.Game();
		List<TunnelElement> e = Tunnel.manager.elements;
		TunnelElement first = e[3];
		Door door = first.GetComponentInChildren<Door>();
		int coins = Pool("Coin").Length, doors = Pool("DoorNone").Length;
		Host.Run("frames 150");
		// After 150 frames, the piece that was fourth must have been destroyed behind the camera.
		Assert.True(first == null);
		Assert.Equal(12, e.Count);
		// The pools keep their sizes, so passed coins and doors went back to their pools and were
		// reused instead of new copies being built.
		Assert.Equal(coins, Pool("Coin").Length);
		Assert.Equal(doors, Pool("DoorNone").Length);
		// The passed door faded, went back to its pool and was handed out again to a new piece
		Assert.Contains(door.transform.parent.GetComponent<TunnelElement>(), e);
		Assert.False(door.fadeAway.enabled);
		Assert.NotNull(e[11].GetComponentInChildren<Door>());
	}

	[Fact]
	public void Coin()
	{
		Host.Game();
		CC.SetScoreCoef(2);
		S.scoreCoef = 3;
		float score = G.score;
		GameObject coin = P.nextFreeCoin;
		Assert.Contains("Sound BALLTAKECOIN\n", Hit(coin));
		// With a colour coefficient of 2 and a speed coefficient of 3, one coin is worth 60 points
		// here. The same amount appears as side text.
		Assert.Equal(score + 60, G.score);
		Assert.Contains("text SideText(Clone): +60\n", Host.Run("screen"));
		Host.Run("frames 45");
		// About 45 frames after pickup, the coin is freed: it is inactive and unparented.
		Assert.False(coin.activeSelf);
		Assert.Null(coin.transform.parent);
	}

	[Fact]
	public void DoorHit()
	{
		Host.Game();
		Host.Run("frames 70");
		CC.SetColorToValue(C.red, true);
		CC.SetScoreCoef(2);
		GameObject door = P.nextFreeDoor(T.demi);
		float v = S.Speed;
		Assert.Contains("Sound BALLHITDOOR\n", Hit(door, "Wall0"));
		// One wall hit takes the full shield of 1 down to 0.66. It also clears the colour buttons
		// and the score coefficient.
		Assert.Equal(0.66f, Shield, 3);
		Assert.All(CC.buttons, b => Assert.Equal("off", b.StateName));
		Assert.Equal(1, CC.scoreCoef);
		Assert.Null(door.transform.parent);
		Assert.True(door.GetComponent<FadeAway>().enabled);
		Assert.True(Ball.manager.shakeTheBall.enabled);
		Assert.NotNull(Camera.main.GetComponent<BlitzCameraGlow>());
		Host.Run("frames 15");
		// The hit slows the ball: within 15 frames, speed is down by more than 0.5.
		Assert.True(S.Speed < v - 0.5f);
	}

	[Fact]
	public void FourColorDoorMatchingQuarter()
	{
		Host.Game();
		Ball.manager.ballColor = C.red;
		// One decrease leaves 0.66, as DoorHit shows, so the expected 0.86 means a matching
		// quarter gives back 0.2.
		ShieldJauge.manager.DecreaseShield();
		Hit(P.nextFreeDoor(T.quatreColors), "Quarter1");
		Assert.Equal(0.86f, Shield, 3);
		Assert.Contains("text CentralText(Clone): SHIELD +\n", Host.Run("screen"));
	}

	[Fact]
	public void FourColorDoorOtherQuarter()
	{
		Host.Game();
		Host.Run("frames 70");
		Ball.manager.ballColor = C.red;
		float v = S.Speed;
		Hit(P.nextFreeDoor(T.quatreColors), "Quarter2");
		Assert.Equal(0.66f, Shield, 3);
		Host.Run("frames 60");
		// Passing through a quarter of another colour costs a shield step and slows the ball, but
		// speed stays at or above 2.
		Assert.InRange(S.Speed, 2, v - 0.5f);
	}

	[Fact]
	public void Gems()
	{
		Host.Game();
		Hit(P.nextFreeBonusColor(C.blue));
		Assert.Equal(C.blue, Ball.manager.ballColor);
		Assert.Equal(Color.blue, Ball.manager.colorParticlesAnimator.colorAnimation[0]);
		Assert.Equal("on", CC.buttons[2].StateName);
		Assert.Equal(1, CC.scoreCoef);
		Hit(P.nextFreeBonusColor(C.yellow));
		Hit(P.nextFreeBonusColor(C.red));
		Assert.DoesNotContain("BALLTAKE4GEMS", Hit(P.nextFreeBonusColor(C.green)));
		// Collecting all four colours sets the score coefficient to 2 and starts the button blink.
		// The four-gem sound is not played at once.
		Assert.Equal(2, CC.scoreCoef);
		Assert.NotNull(CC.GetComponent<ToggleButtonBlink>());
		Assert.Contains("text ScoreCoef(Clone): SCORE x2\n", Host.Run("frames 1", "screen"));
		int n = Host.output.ToString().Length;
		Host.Run("frames 40");
		Assert.DoesNotContain("BALLTAKE4GEMS", Host.output.ToString().Substring(n));
		Host.Run("frames 10");
		// The four-gem sound arrives only after more than 40 frames and no later than 50.
		Assert.Contains("Sound BALLTAKE4GEMS\n", Host.output.ToString().Substring(n));
	}

	[Fact]
	public void ExtraTime()
	{
		Host.Game();
		float t = G.timeLeft;
		Hit(P.nextFreeXtraTime);
		// Hit runs one frame, which at 30 frames per second takes 1/30 s off the timer. The net
		// gain is therefore 5 - 1/30 s.
		Assert.Equal(t + 5 - 1 / 30f, G.timeLeft, 3);
		Assert.Contains("text CentralText(Clone): +5 s\n", Host.Run("screen"));
	}

	[Fact]
	public void SpeedBonus()
	{
		Host.Game();
		Host.Run("frames 70");
		float v = S.Speed;
		Hit(P.nextFreeBonusAcc);
		// An accelerating bonus raises the speed coefficient from 1 to 2, and the slowing bonus
		// below brings it back to 1.
		Assert.Equal(2, S.scoreCoef);
		Host.Run("frames 30");
		Assert.True(S.Speed > v + 0.2f);
		v = S.Speed;
		Hit(P.nextFreeBonusDec);
		Assert.Equal(1, S.scoreCoef);
		Host.Run("frames 30");
		Assert.True(S.Speed < v - 0.1f);
	}

	[Fact]
	public void SpeedBonusBounds()
	{
		Host.Game();
		for (int i = 0; i < 8; i++)
			Hit(P.nextFreeBonusAcc);
		// 3 * 1.2^6 passes maxSpeed 8: the seventh and eighth find the target at its bound
		Assert.Equal(7, S.scoreCoef);
		Host.Run("frames 70");
		Assert.InRange(S.Speed, 7.5f, 8);
		for (int i = 0; i < 8; i++)
			Hit(P.nextFreeBonusDec);
		Assert.Equal(1, S.scoreCoef);
		// Once the game is over, a speed bonus changes nothing.
		G.GameOver();
		Hit(P.nextFreeBonusAcc);
		Assert.Equal(1, S.scoreCoef);
	}

	[Fact]
	public void GameOverByTime()
	{
		Host.Game("Zoe");
		// The game lasts 1 s, so 40 frames at 30 per second pass the limit.
		G.maxGameDuration = 1;
		G.Replay();
		Host.Run("frames 40");
		Assert.Equal(GameManager.STEPS.gameOver, G.step);
		Assert.Equal(0, S.Speed);
		// The best-score table and the popup hold the score truncated to an integer.
		int score = (int)G.score;
		Assert.Contains(PlayersManager.manager.bestScoresStructs, s => s.name == "Zoe" && s.score == score);
		Assert.Contains("text GameOverPopup(Clone): " + score + "\n", Host.Run("screen"));
		// A nonzero score is set here so the assert below can show that replay resets it.
		G.score = 500;
		Host.Run("press GameOverPopup ReplayButtonHasBeenHit");
		Assert.Equal(GameManager.STEPS.run, G.step);
		Assert.Equal(0, G.score);
		// Replay restarts the timer at maxGameDuration, which is still 1 here.
		Assert.Equal(1, G.timeLeft, 1);
		Assert.False(G.isGameOverPopupDisplayed);
		Assert.DoesNotContain("GameOverPopup", Host.Run("screen"));
	}

	[Fact]
	public void GameOverByShield()
	{
		Host.Game();
		for (int i = 0; i < 3; i++)
			Hit(P.nextFreeDoor(T.demi), "Wall0");
		Assert.Equal(0, Shield);
		Assert.Equal(GameManager.STEPS.gameOver, G.step);
		Assert.True(G.isGameOverPopupDisplayed);
		// Host.Game without a name plays as Ana, so the score is filed under that name.
		Assert.Contains(PlayersManager.manager.bestScoresStructs, s => s.name == "Ana");
	}

	[Fact]
	public void PauseAndContinue()
	{
		Host.Game();
		Host.Run("frames 70", "press GameManager PauseButtonHasBeenHit");
		// Pause sets the time scale to 0. Frames then move neither the camera nor the timer, and
		// steering has no effect.
		Assert.Equal(0, Time.timeScale);
		Vector3 p = Cam.position;
		float t = G.timeLeft;
		Host.Run("tilt 0.3", "frames 30");
		Assert.Equal(0, (Cam.position - p).magnitude);
		Assert.Equal(t, G.timeLeft);
		Assert.Equal(0, CruiseOnPath.manager.angleRotFixe);
		Host.Run("press MenuInGame ContinueButtonHasBeenHit", "frames 5");
		Assert.Equal(1, Time.timeScale);
		Assert.False(G.isMenuDisplayed);
		Assert.True(G.timeLeft < t && (Cam.position - p).magnitude > 0.1f);
	}

	[Fact]
	public void MenuReplayWorldsAndLeave()
	{
		Host.Game();
		Host.Run("frames 60");
		G.score = 500;
		Host.Run("press GameManager PauseButtonHasBeenHit", "press MenuInGame ReplayButtonHasBeenHit", "frames 1");
		Assert.Equal(0, G.score);
		// Replay from the menu gives back the full 60 s and resumes at normal time scale.
		Assert.Equal(60, G.timeLeft, 0);
		Assert.False(G.isMenuDisplayed);
		Assert.Equal(1, Time.timeScale);
		Host.Run("press GameManager PauseButtonHasBeenHit", "press MenuInGame ChangeWorldButtonHasBeenHit");
		Assert.Contains("skybox Sky2\n", Host.Run("screen"));
		Host.Run("press MenuInGame ChangeWorldButtonHasBeenHit");
		// Each world change swaps the sky between Sky1 and Sky2.
		Assert.Contains("skybox Sky1\n", Host.Run("screen"));
		Host.Run("press MenuInGame MenuButtonHasBeenHit");
		// The menu button returns to level 0 and sets the time scale back to 1.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SoundAndMusicSwitches()
	{
		Host.Game();
		SoundsManager m = SoundsManager.manager;
		// Music and sound are stored in PlayerPrefs as 1 or 0 and start on.
		Assert.True(PlayerPrefs.GetInt("MUSIC") == 1 && PlayerPrefs.GetInt("SOUNDS") == 1 && m.audioMusic.isPlaying);
		Host.Run("press GameManager PauseButtonHasBeenHit");
		Assert.Contains("text MusikText: Music on\n", Host.Run("screen"));
		Host.Run("press MenuInGame MusikButtonHasBeenHit");
		Assert.Contains("text MusikText: Music off\n", Host.Run("screen"));
		Assert.True(PlayerPrefs.GetInt("MUSIC") == 0 && !m.audioMusic.isPlaying);
		Host.Run("press MenuInGame MusikButtonHasBeenHit");
		Assert.Contains("text MusikText: Music on\n", Host.Run("screen"));
		Assert.True(PlayerPrefs.GetInt("MUSIC") == 1 && m.audioMusic.isPlaying);
		Assert.Contains("text SoundText: Sound on\n", Host.Run("screen"));
		Host.Run("press MenuInGame SoundButtonHasBeenHit");
		Assert.Contains("text SoundText: Sound off\n", Host.Run("screen"));
		Assert.Equal(0, PlayerPrefs.GetInt("SOUNDS"));
		Host.Run("press MenuInGame ContinueButtonHasBeenHit");
		float score = G.score;
		// With sound off, no pickup sound is printed, but the coin still scores.
		Assert.DoesNotContain("Sound BALLTAKECOIN", Hit(P.nextFreeCoin));
		Assert.True(G.score > score);
	}

	[Fact]
	public void RecyclerGrowsFreesAndTells()
	{
		Host.Game();
		ObjectRecycler r = P.recyclers.First(x => x.prefabName == "BonusAcc");
		List<string> heard = new List<string>();
		r.onObjectRecyclerChanged += (free, total) => heard.Add(free + "/" + total);
		GameObject[] got = {r.NextFree, r.NextFree, r.NextFree};
		Assert.Equal(3, got.Distinct().Count());
		Assert.Equal(3, Pool("BonusAcc").Length);
		r.FreeAllObjects();
		Assert.All(got, go => Assert.False(go.activeSelf));
		// Trace: the pool starts with 2 copies. The first take leaves 1 free of 2, and the second
		// leaves 0 free of 2. The third take makes the pool grow, giving 0 of 3. FreeAllObjects
		// then reports each return: 1, 2 and 3 free of 3.
		Assert.Equal(new[] {"1/2", "0/2", "0/3", "1/3", "2/3", "3/3"}, heard);
	}

	[Fact]
	public void MeshMerge()
	{
		// Only the engine is reset here, with no level loaded, so the scene holds just the objects
		// built below.
		Engine.Reset();
		GameObject root = new GameObject("Merged");
		root.transform.position = new Vector3(5, 0, 0);
		MeshRenderer[] parts = new MeshRenderer[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject child = new GameObject("Part" + i);
			child.transform.parent = root.transform;
			child.transform.localPosition = new Vector3(2 * i, 0, 0);
			child.transform.localRotation = Quaternion.AngleAxis(90 * i, Vector3.up);
			child.transform.localScale = Vector3.one * (1 + i);
			int n = 3 + i;
			Mesh mesh = new Mesh {vertices = Enumerable.Repeat(Vector3.one * i, n).ToArray(), normals = Enumerable.Repeat(Vector3.forward, n).ToArray(), uv = new Vector2[n]};
			mesh.triangles = i == 0 ? new[] {0, 1, 2} : new[] {0, 1, 2, 0, 2, 3};
			child.AddComponent<MeshFilter>().mesh = mesh;
			parts[i] = child.AddComponent<MeshRenderer>();
		}
		root.AddComponent<MeshMerger>().Merge();
		Mesh merged = root.GetComponent<SkinnedMeshRenderer>().sharedMesh;
		// Each part keeps its place, turn and size in the merged mesh
		Assert.All(merged.vertices, (v, i) => Assert.True(v == (i < 3 ? Vector3.zero : new Vector3(4, 2, -2)), v.x + " " + v.y + " " + v.z));
		// The same 90° turn carries part1's forward normal to right.
		Assert.True(merged.normals[3] == Vector3.right);
		// Part1's indices are offset by part0's 3 vertices, so 0,1,2,0,2,3 becomes 3,4,5,3,5,6.
		Assert.Equal(new[] {0, 1, 2, 3, 4, 5, 3, 5, 6}, merged.triangles);
		Assert.All(parts, r => Assert.False(r.enabled));
	}
}
