/*
 * Builds the two levels in code: Register hands Engine one builder per level number, and each
 * builder creates objects, adds the project's components and wires their fields to each other and
 * to objects made alongside them. Small helpers make named objects, which can be parented and
 * tagged, plus text fields, buttons bound to a text id, scroll lists and list item prefabs.
 * BuildMenu sets up the managers, sound, catalog, menu panels and tutorial. BuildGame sets up the
 * camera, ball, game managers, pooled doors and pickups, the tunnel, ambiances and HUD, reading
 * pattern and text data from a Data folder beside the program.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The host's part: Unity loads scenes, which are not written here; these builders make both levels from
// the project's own components, joined as their fields show. Art is blank placeholders.
public static class Levels
{
	/// <summary>
	/// Reads a whole file from the Data folder under the application's base directory; a missing
	/// file throws out of File.ReadAllText and stops the level build.
	/// </summary>
	static string Data(string file)
	{
		return File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", file));
	}

	/// <summary>
	/// Parents and tags only when they are given, so Go("X") makes a root object with the default
	/// tag; the implicit bool test treats a null parent as none.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	static Material Mat(string name)
	{
		Material mat = new Material();
		mat.name = name;
		return mat;
	}

	/// <summary>
	/// The text sits on its own child object; the empty default leaves it blank, and Program.Screen
	/// prints only texts that are not empty.
	/// </summary>
	static SpriteText Text(string name, GameObject parent, string text = "")
	{
		SpriteText spriteText = Go(name, parent).AddComponent<SpriteText>();
		spriteText.Text = text;
		return spriteText;
	}

	/// <summary>
	/// One object carries UIButton, SpriteText and SetButtonText, and SetButtonText is pointed at
	/// that same SpriteText with the given text id; the returned SpriteText is the handle callers
	/// use to reach the button's object and components.
	/// </summary>
	static SpriteText Button(string name, GameObject parent, string textID)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<UIButton>();
		SpriteText spriteText = go.AddComponent<SpriteText>();
		SetButtonText setButtonText = go.AddComponent<SetButtonText>();
		setButtonText.spriteText = spriteText;
		setButtonText.textID = textID;
		return spriteText;
	}

	static UIScrollList List(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<UIScrollList>();
	}

	/// <summary>
	/// The item is built as a root object and passed through Engine.Prefab; callers keep the
	/// returned object and may still add components to it, as BuildMenu does for the more-games
	/// item.
	/// </summary>
	static GameObject ListItemPrefab(string name)
	{
		GameObject go = Go(name);
		go.AddComponent<UIListItem>();
		return Engine.Prefab(go);
	}

	/// <summary>
	/// Level 0 is the menu and level 1 the game; Program.Start calls this before loading level 0,
	/// so both builders must be registered first.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterLevel(0, BuildMenu);
		Engine.RegisterLevel(1, BuildGame);
	}

	static void BuildMenu()
	{
		// The orthographic main camera sits 10 units up with a 90 degree pitch, so it looks
		// straight down the y axis.
		GameObject cam = Go("Main Camera", null, "MainCamera");
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.eulerAngles = new Vector3(90, 0, 0);

		Go("BackgroundPix").AddComponent<FitBackgroundPixToScreen>();
		// A second orthographic camera for the GUI; it is handed to PositionGUIElement below to
		// place the corner button.
		Camera cameraGUI = Go("GUICamera").AddComponent<Camera>();
		cameraGUI.orthographic = true;

		GameObject lang = Go("LANG");
		// LANG builds its id-to-text dictionary from this table, so every textID given to Button
		// must be a row of Texts.txt.
		lang.AddComponent<LANG>().textsTable = new TextAsset("Texts", Data("Texts.txt"));
		GameVersion gameVersion = Go("GameVersion").AddComponent<GameVersion>();

		PrefabsManager prefabs = Go("PrefabsManager").AddComponent<PrefabsManager>();
		// Logo textures in two sizes, 1024x512 for HD and 512x256 for LD, each named so it can be
		// told apart.
		prefabs.guiLogoGame_HD = new Texture2D(1024, 512);
		prefabs.guiLogoGame_HD.name = "LogoHD";
		prefabs.guiLogoGame_LD = new Texture2D(512, 256);
		prefabs.guiLogoGame_LD.name = "LogoLD";
		// Both background managers are registered under fixed names, so whatever fetches them must
		// use exactly these strings.
		Engine.AddResource("BackgroundManagerHD", Engine.Prefab(Go("BackgroundManagerHD")));
		Engine.AddResource("BackgroundManagerLD", Engine.Prefab(Go("BackgroundManagerLD")));

		// The manager gets its own AudioSource, then one entry per effect name; each entry's clip
		// is given the same name as the entry, so a sound and its clip match by name.
		SoundsManager sounds = Go("SoundsManager").AddComponent<SoundsManager>();
		sounds.gameObject.AddComponent<AudioSource>();
		foreach (string sound in new string[] {"BALLTAKECOIN", "BALLHITDOOR", "BALLTAKEGEM", "BALLTAKE4GEMS", "BALLACCEL"})
		{
			SoundsManager.SOUNDITEM item = new SoundsManager.SOUNDITEM();
			item.name = sound;
			item.audioClip = new AudioClip();
			item.audioClip.name = sound;
			sounds.listSndItems.Add(item);
		}
		// Music plays through a separate AudioSource on a child object; the music clip is not
		// assigned here, only registered as a resource under its own name.
		sounds.audioMusic = Go("Music", sounds.gameObject).AddComponent<AudioSource>();
		AudioClip music = new AudioClip();
		music.name = "Crash_Course_Short_22_Mono_MP3";
		Engine.AddResource(music.name, music);

		GarlezoManager garlezo = Go("GarlezoManager").AddComponent<GarlezoManager>();
		// The message text lives on a child of the manager, and infos holds three strings in
		// "name|score" form.
		garlezo.messageText = Text("Message", garlezo.gameObject);
		garlezo.infos = new string[] {"Ana|1500", "Bruno|800", "Chloe|350"};

		CatalogManager catalog = Go("CatalogManager").AddComponent<CatalogManager>();
		// The list is replaced with a new one holding two entries, so
		// CatalogManager.canDisplayCatalog is true in this build.
		catalog.catalog = new List<CatalogManager.CatalogItem>();
		foreach (string game in new string[] {"Marble Run", "Tile Blast"})
		{
			CatalogManager.CatalogItem item = new CatalogManager.CatalogItem();
			item.name = game;
			item.description = game + ", free";
			// The market address ends with the game name with spaces removed and lowercased, so a
			// name "Ab Cd" gives the suffix "abcd".
			item.urlMarket = "market://details?id=" + game.Replace(" ", "").ToLower();
			item.texture = new Texture2D(64, 64);
			catalog.catalog.Add(item);
		}

		UrbanAirship airship = Go("UrbanAirship").AddComponent<UrbanAirship>();
		// Runs in the dev environment; the push-token format string takes ten arguments, {0} to
		// {9}, and the web view one takes nine, both ending with the signature.
		airship.environnement = UrbanAirship.ENVIRONNEMENT.dev;
		airship.appKeyDev = "devKey";
		airship.appSecretDev = "devSecret";
		airship.appKeyProd = "prodKey";
		airship.appSecretProd = "prodSecret";
		airship.gameName = "TunnelBall";
		airship.gameVersion = "1.0";
		airship.baseUrlPushToken = "http://localhost:8080/pushtoken?";
		airship.formatStringParametersPushToken = "os={0}&game={1}&v={2}&mos={3}&mgame={4}&mv={5}&lang={6}&udid={7}&token={8}&sig={9}";
		airship.urlWebView = "http://localhost:8080/news?";
		airship.formatStringParametersForWebView = "os={0}&game={1}&v={2}&mos={3}&mgame={4}&mv={5}&lang={6}&udid={7}&sig={8}";
		airship.hmacMd5Key = "localKey";

		// The menu ball spins at the given angle speed, is capped at rotation speed 6 and is
		// destroyed once level 1 loads; it is registered as "BallGUI", the same string given to
		// menu.ballForGUIPrefabName below, and the two must stay equal.
		GameObject ballGUI = Go("BallGUI");
		ballGUI.AddComponent<RotateBallGUI>().angleSpeed = new Vector3(0.3f, 0.5f, 0);
		ballGUI.AddComponent<BallTurnsInMenu>().maxRotSpeed = 6;
		ballGUI.AddComponent<DestroyGOWhenLevelLoaded>().loadedLevel = 1;
		Engine.AddResource("BallGUI", Engine.Prefab(ballGUI));

		// The "Menu" tag is what PlayersManager uses to find this object and send it
		// InitPlayersList after a player is added.
		GameObject menuGo = Go("Menu", null, "Menu");
		Menu menu = menuGo.AddComponent<Menu>();
		menu.ballForGUIPrefabName = "BallGUI";
		// Every panel is a child of the UIPanelManager object; Program.Screen reports the active
		// children of such an object as the shown panels.
		menu.panelManager = Go("Panels", menuGo).AddComponent<UIPanelManager>();
		GameObject mainPanel = Go("MainPanel", menu.panelManager.gameObject);
		Button("PlayButton", mainPanel, "PLAY");
		Button("ScoresButton", mainPanel, "SCORES");
		// Button returns the SpriteText, and GetComponent reaches the UIButton on the same object;
		// only this button's UIButton is kept on the menu.
		menu.moreGamesButton = Button("MoreGamesButton", mainPanel, "MORE_GAMES").GetComponent<UIButton>();
		SpriteText newPlayer = Button("NewPlayerButton", mainPanel, "NEW_PLAYER");
		// The new-player button is pinned to the bottom right of the GUI camera's view, 40 pixels
		// up from the bottom and 60 in from the right.
		PositionGUIElement corner = newPlayer.gameObject.AddComponent<PositionGUIElement>();
		corner.cameraGUI = cameraGUI;
		corner.VerticalPosition = PositionGUIElement.POSV.bottom;
		corner.HorizontalPosition = PositionGUIElement.POSH.right;
		corner.botPixels = 40;
		corner.rightPixels = 60;
		GameObject playersPanel = Go("PlayersPanel", menu.panelManager.gameObject);
		menu.listPlayers = List("PlayersList", playersPanel);
		menu.playersListItemPrefab = ListItemPrefab("PlayerItem");
		GameObject scoresPanel = Go("ScoresPanel", menu.panelManager.gameObject);
		menu.listScores = List("ScoresList", scoresPanel);
		menu.scoresListItemPrefab = ListItemPrefab("ScoreItem");
		GameObject moreGamesPanel = Go("MoreGamesPanel", menu.panelManager.gameObject);
		menu.listMoreGames = List("MoreGamesList", moreGamesPanel);
		menu.moreGamesListItemPrefab = ListItemPrefab("GameItem");
		// The renderer and GamePicture are added to the object Engine.Prefab returned, so each
		// more-games item gets both.
		menu.moreGamesListItemPrefab.AddComponent<MeshRenderer>();
		menu.moreGamesListItemPrefab.AddComponent<GamePicture>();
		// Every panel, the main one included, starts inactive; each panel except the main one gets
		// its own Back button first, so those buttons start hidden along with their panels.
		foreach (GameObject panel in new GameObject[] {mainPanel, playersPanel, scoresPanel, moreGamesPanel})
		{
			if (panel != mainPanel)
				Button("BackButton", panel, "BACK");
			panel.SetActive(false);
		}

		// The tutorial and its close button become a prefab kept on the menu, which instantiates
		// it when needed.
		GameObject tutorial = Go("Tutorial");
		tutorial.AddComponent<Tutorial>();
		Button("CloseButton", tutorial, "TUTORIAL_CLOSE");
		menu.tutorialPrefab = Engine.Prefab(tutorial);

		Go("PlayersManager").AddComponent<PlayersManager>();
	}

	/// <summary>
	/// Builds a door with one blocking child per listed quarter, so {0, 1} closes two neighbouring
	/// quarters and an empty array gives a door with nothing to hit. Each part gets a box collider
	/// 0.05 thick and quarterSize square that grows with speed up to 3 times. Four-colour doors tag
	/// their parts "Door4Colors" and colour each by its quarter index; the others tag them "Door"
	/// and add obstacle collision detection.
	/// </summary>
	static GameObject DoorPrefab(string name, DoorsPattern.TYPE type, int[] quarters, float quarterSize)
	{
		GameObject go = Go(name);
		go.AddComponent<MeshRenderer>();
		Door door = go.AddComponent<Door>();
		door.doorType = type;
		door.doorMesh = go.GetComponent<MeshRenderer>();
		door.fadeAway = go.AddComponent<FadeAway>();
		door.doorMovesAfterHit = go.AddComponent<DoorMovesAfterHit>();
		// The after-hit movement starts disabled and spins at 200 once it is enabled.
		door.doorMovesAfterHit.enabled = false;
		door.doorMovesAfterHit.speedRot = 200;
		door.distanceToCameraStartFadeAway = 0.4f;
		door.speedFadeAway = 1;
		foreach (int quarter in quarters)
		{
			// Quarter k blocks the part of the ring around the door's axis centred on k * 90 degrees.
			float angle = quarter * Mathf.PI / 2;
			GameObject part = Go(type == DoorsPattern.TYPE.quatreColors ? "Quarter" + quarter : "Wall" + quarter, go, type == DoorsPattern.TYPE.quatreColors ? "Door4Colors" : "Door");
			// Worked placement at 0.25 units from the door's axis: quarter 0 goes to (0, 0.25, 0),
			// quarter 1 to (0, 0, 0.25), quarter 2 to (0, -0.25, 0). That radius equals
			// Tunnel.ballDistanceToAxis, so the parts sit on the ball's circle.
			part.transform.localPosition = new Vector3(0, Mathf.Cos(angle), Mathf.Sin(angle)) * 0.25f;
			part.AddComponent<BoxCollider>().size = new Vector3(0.05f, quarterSize, quarterSize);
			ResizeColliderWithSpeed resize = part.AddComponent<ResizeColliderWithSpeed>();
			resize.colliderType = ResizeColliderWithSpeed.COLLIDERTYPE.box;
			resize.maxRelCoef = 3;
			if (type == DoorsPattern.TYPE.quatreColors)
				part.AddComponent<ColorForDoor>().color = (ColorsCombining.COLOR)quarter;
			else
				part.AddComponent<DetectBallObstacleCollision>();
		}
		return Engine.Prefab(go);
	}

	/// <summary>
	/// A tagged pickup with a renderer, a sphere collider of radius 0.04 and a disabled after-hit
	/// motion spinning at 300; it is not passed through Engine.Prefab here, because Recycler does
	/// that.
	/// </summary>
	static GameObject PickupPrefab(string name, string tag)
	{
		GameObject go = Go(name, null, tag);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>().radius = 0.04f;
		JewelMovesAfterHit moves = go.AddComponent<JewelMovesAfterHit>();
		moves.enabled = false;
		moves.speedRot = 300;
		return go;
	}

	/// <summary>
	/// The pool object is named after the prefab and lives under the pools' parent, and count sets
	/// how many objects the pool holds at start.
	/// </summary>
	static ObjectRecycler Recycler(GameObject parent, string name, GameObject prefab, int count)
	{
		ObjectRecycler recycler = Go(name, parent).AddComponent<ObjectRecycler>();
		recycler.prefabName = name;
		recycler.prefabToRecycle = Engine.Prefab(prefab);
		recycler.ntotalObjectsAtStart = count;
		return recycler;
	}

	/// <summary>
	/// A text that fades out over 1 second while its scale grows toward the given coefficient over
	/// the same second.
	/// </summary>
	static GameObject TextEffectPrefab(string name, float scale)
	{
		GameObject go = Go(name);
		SpriteTextFadeOutAndDestroy fade = go.AddComponent<SpriteTextFadeOutAndDestroy>();
		fade.spriteText = go.AddComponent<SpriteText>();
		fade.duration = 1;
		IncreaseGOScale increase = go.AddComponent<IncreaseGOScale>();
		increase.maxScaleCoef = scale;
		increase.duration = 1;
		return Engine.Prefab(go);
	}

	/// <summary>
	/// Adds one button per id, named id + "Button", so "REPLAY" becomes "REPLAYButton", the name
	/// Program's press command looks up.
	/// </summary>
	static GameObject MenuInGamePrefab(string name, string[] buttons)
	{
		GameObject go = Go(name);
		MenuInGame menu = go.AddComponent<MenuInGame>();
		menu.musikText = Text("MusikText", go);
		menu.soundText = Text("SoundText", go);
		foreach (string button in buttons)
			Button(button + "Button", go, button);
		return Engine.Prefab(go);
	}

	static void BuildGame()
	{
		GameObject cam = Go("Main Camera", null, "MainCamera");
		// A perspective camera with a 60 degree field of view; its glow starts disabled, and
		// GameManager.HitADoor adds a BlitzCameraGlow to the main camera on each door hit.
		cam.AddComponent<Camera>().fieldOfView = 60;
		cam.AddComponent<GlowEffect>().enabled = false;
		CruiseOnPath cruise = cam.AddComponent<CruiseOnPath>();

		GameObject ballGo = Go("Ball", null, "Ball");
		ballGo.transform.position = new Vector3(0, -0.25f, 0.75f);
		ballGo.AddComponent<SphereCollider>().radius = 0.05f;
		// The ball's collider grows with speed up to twice its radius of 0.05.
		ResizeColliderWithSpeed resizeBall = ballGo.AddComponent<ResizeColliderWithSpeed>();
		resizeBall.colliderType = ResizeColliderWithSpeed.COLLIDERTYPE.sphere;
		resizeBall.maxRelCoef = 2;
		Ball ball = ballGo.AddComponent<Ball>();
		ManageBallSound ballSound = ballGo.AddComponent<ManageBallSound>();
		ballSound.audioSource = ballGo.AddComponent<AudioSource>();
		ballSound.audioSource.clip = new AudioClip();
		ballSound.audioSource.clip.name = "BALLROLL";
		ballSound.minPitch = 0.8f;
		ballSound.maxPitch = 1.2f;
		// Shaking and rolling are on the mesh child, so they move what is seen while the collider
		// stays on the parent ball object.
		GameObject ballMesh = Go("BallMesh", ballGo);
		ballMesh.transform.localPosition = Vector3.zero;
		ball.shakeTheBall = ballMesh.AddComponent<ShakeTheBall>();
		ball.shakeTheBall.enabled = false;
		ball.shakeTheBall.amplitudeMax = 0.05f;
		ball.shakeTheBall.duration = 0.5f;
		RotateBall rotateBall = ballMesh.AddComponent<RotateBall>();
		rotateBall.speed = 2;
		rotateBall.speedCoefLong = 3;
		GameObject particles = Go("ColorParticles", ballGo);
		ball.colorParticlesAnimator = particles.AddComponent<ParticleAnimator>();
		ball.colorParticleRenderer = particles.AddComponent<ParticleRenderer>();
		// Index i is cast to COLOR, so yellow, red, blue and green must follow the enum's order;
		// each animation runs from its colour to white.
		Color[] colors = {Color.yellow, Color.red, Color.blue, Color.green};
		for (int i = 0; i < 4; i++)
		{
			Ball.BallColorAnimation animation = new Ball.BallColorAnimation();
			animation.color = (ColorsCombining.COLOR)i;
			animation.mainTintColor = colors[i];
			animation.colorAnimation = new Color[] {colors[i], Color.white};
			ball.listBallColorAnimation.Add(animation);
		}

		GameObject hud = Go("HUD");
		GameManager game = Go("GameManager").AddComponent<GameManager>();
		// A round lasts 60 seconds; the blitz values go to the camera glow on a hit, and the speed
		// fraction is passed to SpeedManager when a door is hit.
		game.maxGameDuration = 60;
		game.scoreText = Text("ScoreText", hud);
		game.timeLeftText = Text("TimeLeftText", hud);
		game.blitzDuration = 0.3f;
		game.blitzIntensity = 1.5f;
		game.speedFractionWhenHit = 0.5f;
		game.menuInGamePrefab = MenuInGamePrefab("MenuInGame", new string[] {"CONTINUE", "REPLAY", "CHANGE_WORLD", "MENU"});
		// GameOver sets the popup's root SpriteText to the final score, so that component has to
		// be on the prefab's root object.
		game.gameOverPopupPrefab = MenuInGamePrefab("GameOverPopup", new string[] {"GAME_OVER", "REPLAY", "MENU"});
		game.gameOverPopupPrefab.AddComponent<SpriteText>();

		SpeedManager speed = Go("SpeedManager").AddComponent<SpeedManager>();
		// Speed is kept between 2 and 8, starts at 3 and changes by the ×1.2 and ×0.8
		// coefficients.
		speed.minSpeed = 2;
		speed.startSpeed = 3;
		speed.maxSpeed = 8;
		speed.speedIncCoef = 1.2f;
		speed.speedDecCoef = 0.8f;
		speed.speedLerp = 1;
		speed.durationOutOfControl = 2;

		DoorsPattern doors = Go("DoorsPattern").AddComponent<DoorsPattern>();
		// Every .xml file in Data/DoorsPatterns, sorted by path so the order is the same on every
		// file system, each named by its file name without extension.
		string[] files = Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Data", "DoorsPatterns"), "*.xml");
		System.Array.Sort(files);
		doors.xmlDoorsPatterns = new TextAsset[files.Length];
		for (int i = 0; i < files.Length; i++)
			doors.xmlDoorsPatterns[i] = new TextAsset(Path.GetFileNameWithoutExtension(files[i]), File.ReadAllText(files[i]));
		doors.doorsPatternsDifficultyFile = new TextAsset("DoorsPatternsDifficulty", Data("DoorsPatternsDifficulty.txt"));
		doors.nMaxDoors = 300;
		doors.nMaxSgmtsBtw2Patterns = 8;
		doors.nMinSgmtsBtw2Patterns = 3;
		doors.nSgmtsBtw2PatternsDecRate = 0.03f;

		GameObject pools = Go("ObjectRecyclerManagement");
		List<ObjectRecycler> recyclers = new List<ObjectRecycler>();
		// Pools start with 20 open doors, 4 each of the half, three-quarter and closed doors and 2
		// four-colour doors; the closed door uses three quarters at 0.36 rather than 0.3, so its
		// parts are larger.
		recyclers.Add(Recycler(pools, "DoorNone", DoorPrefab("DoorNone", DoorsPattern.TYPE.none, new int[0], 0), 20));
		recyclers.Add(Recycler(pools, "DoorDemi", DoorPrefab("DoorDemi", DoorsPattern.TYPE.demi, new int[] {0, 1}, 0.3f), 4));
		recyclers.Add(Recycler(pools, "DoorQuart", DoorPrefab("DoorQuart", DoorsPattern.TYPE.troisquart, new int[] {0, 1, 2}, 0.3f), 4));
		recyclers.Add(Recycler(pools, "DoorFermee", DoorPrefab("DoorFermee", DoorsPattern.TYPE.fermee, new int[] {0, 1, 2}, 0.36f), 4));
		recyclers.Add(Recycler(pools, "Door4Colors", DoorPrefab("Door4Colors", DoorsPattern.TYPE.quatreColors, new int[] {0, 1, 2, 3}, 0.3f), 2));
		string[] gemNames = {"BonusYellow", "BonusRed", "BonusBlue", "BonusGreen"};
		ColorsCombining colorsCombining = Go("ColorsCombining").AddComponent<ColorsCombining>();
		for (int i = 0; i < 4; i++)
		{
			GameObject gem = PickupPrefab(gemNames[i], "BonusColor");
			BonusColor bonusColor = gem.AddComponent<BonusColor>();
			bonusColor.color = (ColorsCombining.COLOR)i;
			bonusColor.bonusMovesAfterHit = gem.GetComponent<JewelMovesAfterHit>();
			gem.AddComponent<RotateAroundX>().speed = 3;
			// Each colour gem gets a pool of 2 named after the gem, and RotateAroundX spins it at
			// 3.
			recyclers.Add(Recycler(pools, gemNames[i], gem, 2));
		}
		GameObject coinGo = PickupPrefab("Coin", "Coin");
		Coin coin = coinGo.AddComponent<Coin>();
		coin.score = 10;
		coin.coinMovesAfterHit = coinGo.GetComponent<JewelMovesAfterHit>();
		coin.meshRenderer = coinGo.GetComponent<MeshRenderer>();
		coinGo.AddComponent<RotateAroundY>().speed = 3;
		// Coins have the largest pool, 40, since Tunnel places several on each open element.
		recyclers.Add(Recycler(pools, "Coin", coinGo, 40));
		GameObject xtraGo = PickupPrefab("XtraTime", "XtraTime");
		ExtraTime extraTime = xtraGo.AddComponent<ExtraTime>();
		extraTime.score = 5;
		extraTime.extraTimeMovesAfterHit = xtraGo.GetComponent<JewelMovesAfterHit>();
		xtraGo.AddComponent<RotateAroundZ>().speed = 3;
		recyclers.Add(Recycler(pools, "XtraTime", xtraGo, 2));
		GameObject accGo = PickupPrefab("BonusAcc", "BonusAcc");
		accGo.AddComponent<BonusAcceleration>();
		accGo.AddComponent<RotateAroundZ>().speed = 4;
		recyclers.Add(Recycler(pools, "BonusAcc", accGo, 2));
		GameObject decGo = PickupPrefab("BonusDec", "BonusDec");
		decGo.AddComponent<BonusDecceleration>();
		// The deceleration bonus spins at -4, the reverse of the acceleration bonus at 4.
		decGo.AddComponent<RotateAroundZ>().speed = -4;
		recyclers.Add(Recycler(pools, "BonusDec", decGo, 2));
		// The manager gets the pools in the order they were added.
		pools.AddComponent<ObjectRecyclerManagement>().recyclers = recyclers.ToArray();

		GameObject piece = Go("TunnelElement");
		piece.AddComponent<MeshRenderer>();
		piece.AddComponent<TunnelElement>();
		AddFadeAwayScriptWhenNearCamera fadePiece = piece.AddComponent<AddFadeAwayScriptWhenNearCamera>();
		// A tunnel element starts fading at speed 2 once it is within 0.3 of the camera.
		fadePiece.distance = 0.3f;
		fadePiece.speedFadeAway = 2;
		Tunnel tunnel = Go("Tunnel").AddComponent<Tunnel>();
		tunnel.tunnelElementPrefab = Engine.Prefab(piece);
		// Twelve elements are kept alive, each bent by at most 4 degrees, with 2 coins per open
		// element. Tunnel's build counter places a gem on every 5th element, extra time on every
		// 11th and a speed bonus on every 4th, and the camera aims 1.5 ahead.
		tunnel.nElements = 12;
		tunnel.maxBendAngle = 4;
		tunnel.nCoinsPerElement = 2;
		tunnel.gemEvery = 5;
		tunnel.xtraTimeEvery = 11;
		tunnel.bonusEvery = 4;
		tunnel.cameraLookAhead = 1.5f;
		// The camera's CruiseOnPath follows this tunnel, so the camera moves along the tunnel's
		// positions.
		cruise.tunnel = tunnel;

		AmbianceManager ambiance = Go("AmbianceManager").AddComponent<AmbianceManager>();
		ambiance.tunnelMat = Mat("Tunnel");
		ambiance.porteMat = Mat("Porte");
		// The tunnel and door materials are shared, and the two ambiances differ by their skybox
		// materials, named Sky1 and Sky2.
		ambiance.ambiances = new AmbianceManager.Ambiance[2];
		for (int i = 0; i < 2; i++)
		{
			ambiance.ambiances[i] = new AmbianceManager.Ambiance();
			ambiance.ambiances[i].skyboxMat = Mat("Sky" + (i + 1));
		}

		// The score coefficient shows on the HUD, starting at "x1".
		colorsCombining.scoreCoefSpriteText = Text("ScoreCoefText", hud, "x1");
		GameObject scoreCoefGo = Go("ScoreCoef");
		ScoreCoef scoreCoef = scoreCoefGo.AddComponent<ScoreCoef>();
		scoreCoef.spriteText = scoreCoefGo.AddComponent<SpriteText>();
		scoreCoef.amplitude = 0.2f;
		scoreCoef.duration = 2;
		colorsCombining.scoreCoefPrefab = Engine.Prefab(scoreCoefGo);
		colorsCombining.buttons = new UIStateToggleBtn[4];
		for (int i = 0; i < 4; i++)
			colorsCombining.buttons[i] = Go(gemNames[i].Substring(5) + "Button", colorsCombining.gameObject).AddComponent<UIStateToggleBtn>();

		ShieldJauge shield = Go("ShieldJauge").AddComponent<ShieldJauge>();
		shield.shieldBar = Go("ShieldBar", hud).AddComponent<UIProgressBar>();
		// Each decrease takes 0.34 and each increase adds 0.2, so three decreases take 1.02 in
		// all.
		shield.shieldDecreaseWhenHit = 0.34f;
		shield.shieldIncreaseWhenHit = 0.2f;

		TextEffectsManager effects = Go("TextEffectsManager").AddComponent<TextEffectsManager>();
		// The side text is scaled toward 0.3 and the central one toward 1. Up to 4 side texts,
		// with reference position (1, 1, 2) and a step of (0, -0.2, 0).
		effects.scoreEffectsPrefabs = new GameObject[] {TextEffectPrefab("SideText", 0.3f), TextEffectPrefab("CentralText", 1)};
		effects.nMaxSideTexts = 4;
		effects.refPosForSideTexts = new Vector3(1, 1, 2);
		effects.deltaPosForSideTexts = new Vector3(0, -0.2f, 0);
	}
}
