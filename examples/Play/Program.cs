// The start: plays the host's part that Unity plays for the game. It builds the menu (level 0) and
// the game (level 1) in code with the game's classes, plain values and blank textures, loads level
// 0, then reads commands from standard input, one a line, and prints a status line after each.
using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Ads;
using Assets.Scripts.Application;
using Assets.Scripts.Application.Event;
using Assets.Scripts.Pickups;
using Assets.Scripts.Pickups.Types;
using Assets.Scripts.Platforms;
using Assets.Scripts.Player;
using Assets.Scripts.Player.Grounded;
using Assets.Scripts.Score;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Actions;
using Assets.Scripts.UI.Framework;
using Assets.Scripts.UI.Menus;
using Assets.Scripts.Utilities;
using MELRATEC;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds both levels in code and then drives frames from standard input. The Gui offsets below are
/// in pixels from the centre of the 800 by 600 screen set in Main. For example, the Pause button at
/// x 350 is centred at 400 + 350 = 750, so its 60-pixel width spans 720 to 780.
/// </summary>
public static class Program
{
	/// <summary>
	/// One skin is shared by every GUI object in both levels and by the tutorial hint's Text, and
	/// it lasts for the whole run.
	/// </summary>
	private static readonly GUISkin skin = new GUISkin();
	/// <summary>
	/// Used by the "More games" button of the menu and by the one on the death screen.
	/// </summary>
	private const string MoreGamesUrl = "http://www.arcade-hub.example/tag/unity";

	public static void Main()
	{
		Screen.SetResolution(800, 600, false);
		// The order of these calls gives the levels their numbers: BuildMenu is level 0 and
		// BuildGame is level 1. This matches the ChangeScene indices 1 on Play and 0 on Menu, so
		// swapping the calls would swap where those buttons lead.
		Host.Scenes.Add(BuildMenu);
		Host.Scenes.Add(BuildGame);
		Application.LoadLevel(0);
		// A frame runs before the first status line, just as after every command below.
		Host.Frame();
		Status();

		string line;
		// The loop ends once Host.Quit is set or standard input runs out, since ReadLine gives
		// null at the end.
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			// Splits into at most two parts, so the rest keeps its spaces: "click 400 300" gives
			// "click" and "400 300", and "type a b" hands "a b" to Host.Type whole.
			var words = line.Trim().Split(' ', 2);
			var rest = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "frames":
					// Runs n frames here, plus the one after the switch, so "frames 10" advances
					// 11 frames, and 0 or a negative count advances just 1. A count that is not a
					// number makes int.Parse throw, and nothing here catches it.
					for (int i = int.Parse(rest); i > 0; i--) Host.Frame();
					break;
				case "press":
					Host.Press(rest);
					break;
				case "release":
					Host.Release(rest);
					break;
				case "key":
					// The key name is matched ignoring case, so "key space" gives KeyCode.Space.
					// An unknown name makes Enum.Parse throw.
					Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					break;
				case "click":
					var xy = rest.Split(' ');
					// Needs two numbers separated by a single space. The invariant culture makes
					// "400.5" parse the same in every locale.
					Host.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				case "type":
					Host.Type(rest);
					break;
				case "show":
					foreach (var drawn in Host.Drawn) Console.WriteLine(drawn);
					break;
				default:
					// An empty line prints nothing. In both cases continue skips the extra frame
					// and the status line.
					if (words[0].Length > 0) Console.WriteLine("unknown command: " + words[0]);
					continue;
			}
			// Every command but show advances one frame, so the scripts see a press or click
			// before the status is printed. Repeating show therefore lists the same drawn items.
			if (words[0] != "show") Host.Frame();
			Status();
		}
	}

	/// <summary>
	/// Objects are looked up by name on each call. In the menu level none of the three exist, so
	/// each field prints "-", because a missing GameObject converts to false.
	/// </summary>
	private static void Status()
	{
		var score = GameObject.Find("Score Text");
		var booster = GameObject.Find("Booster Text");
		var player = GameObject.Find("Player");
		Console.WriteLine("level {0} | score {1} | booster {2} | time scale {3} | player {4}",
			Application.loadedLevel,
			score ? score.GetComponent<GUIText>().text : "-",
			booster ? booster.GetComponent<GUIText>().text : "-",
			Time.timeScale.ToString(CultureInfo.InvariantCulture),
			player ? player.transform.position.ToString() : "-");
	}

	/// <summary>
	/// Builds level 0. The Background and the EffectsCam both get the main camera made here.
	/// </summary>
	private static void BuildMenu()
	{
		var cam = MainCamera();
		var effects = Add<EffectsCam>("Effects Camera");
		effects.sizeTestCam = cam;
		var background = Add<Background>("Background");
		background.GetComponent<MeshRenderer>().material.mainTexture = Tex("background", 1024, 512);
		background.cam = cam;
		background.effects = effects;

		Gui<Panel>("Menu Panel", 0, 0, 300, 380).background = Tex("panel", 64, 64);
		// Loads level 1, the game built by BuildGame.
		MenuButton("Play", -120).gameObject.AddComponent<ChangeScene>().sceneIndex = 1;
		MenuButton("Sound", -60).gameObject.AddComponent<ToggleVolume>();
		MenuButton("More games", 0).gameObject.AddComponent<OpenURL>().URL = MoreGamesUrl;
		MenuButton("Exit", 60).gameObject.AddComponent<Exit>();

		var high = Gui<spriteFont>("High Score", -120, 140, 40, 40);
		high.background = Tex("digits", 400, 40);

		// The advert's own Button is disabled by Action, so OpenGameAd handles it. Its ad is
		// positioned by the advert's own GUITransform.
		var advert = Gui<Advert>("Advert", 0, 240, 300, 80);
		advert.text = "Ad";
		advert.upSprite = advert.hoverSprite = advert.downSprite = Sprite("advert sprite", 300, 80);
		advert.adBackground = Tex("ad background", 64, 64);
		advert.posAd = advert.GTransform;
		Action<OpenGameAd>(advert);
	}

	/// <summary>
	/// Builds level 1. Status finds the score text, booster text and player by the names given
	/// here.
	/// </summary>
	private static void BuildGame()
	{
		Add<EventManager>("Event Manager");
		Add<GlobalParent>("Global Parent");
		MainCamera();
		Add<GlobalPlatformSettings>("Platform Settings").velocity = -3;

		// An Entry whose sound is null gets no clip, as Clip returns null for a null name.
		var amounts = Add<ScoreAmmounts>("Score Amounts");
		amounts.jumpLanded = Entry(10, "Landed", "land");
		amounts.jumpLandedMultiplier = Entry(1, "Multiplier", null);
		amounts.perfectLanding = Entry(50, "Perfect!", "perfect");
		amounts.perfectLandingBooster = Entry(1, "Booster", null);
		amounts.jumpOver = Entry(20, "Jumped over", null);
		amounts.waterPlatform = Entry(5, "Water", null);
		amounts.picturePlatform = Entry(5, "Picture", null);
		amounts.nitroBoostBooster = Entry(2, "Nitro", null);
		amounts.jumpBoostPickup = Entry(30, "Jump boost", "boost");

		var keeper = Add<ScoreKeeper>("Score Keeper");
		keeper.scoreText = Add<GUIText>("Score Text");
		keeper.boosterText = Add<GUIText>("Booster Text");
		keeper.boosterEffects = Add<ParticleSystem>("Booster Effects");
		keeper.boosterEffects.transform.localPosition = new Vector3(0.5f, 0.8f, 10);

		var popup = Add<ScorePopup>("Popup");
		popup.heightCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, -40));
		popup.alphaCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		popup.style = new GUIStyle { fontSize = 30 };
		// The same pattern serves the tile, decoration, pickups and platform: an ordinary object
		// is built, passed to Host.Prefab, then handed to the component that uses it as its
		// prefab.
		Host.Prefab(popup.gameObject);
		var milestones = Add<ScoreMilestones>("Milestones");
		milestones.popupPrefab = popup.gameObject;
		milestones.clip = Clip("milestone");
		milestones.popupPosition = new Vector2(0.5f, 0.3f);
		// Each milestone's clip is named after its message, for example "Nice!" at a score of 100.
		milestones.milestones = new[] { Milestone(100, "Nice!"), Milestone(500, "Great!"), Milestone(1000, "Amazing!") };

		var tile = Add<SpriteRenderer>("Tile");
		Host.Prefab(tile.gameObject);
		var tilePool = Add<PlatformTilePool>("Tile Pool Owner");
		tilePool.prefab = tile.gameObject;
		tilePool.startPoolSize = 20;

		var initial = PlatformObject("Initial Platform");
		// This platform is set to load at start with a length of 10 and a decoration component,
		// unlike the generated platforms.
		initial.loadOnStart = true;
		initial.lengthOnStart = 10;
		initial.transform.position = new Vector3(-6, -2);
		var decoration = Add<SpriteRenderer>("Decoration");
		Host.Prefab(decoration.gameObject);
		var decorations = initial.gameObject.AddComponent<PlatformDecoration>();
		decorations.tilePrefab = decoration.gameObject;
		decorations.sprites = new[] { Sprite("grass", 50, 50) };
		decorations.minCountPerUnit = 0.2f;
		decorations.maxCountPerUnit = 0.5f;
		decorations.parent = initial.transform;

		var generation = Add<PlatformGeneration>("Platform Generation");
		// This is the only entry, so every generated platform comes from PlatformPrefab whatever
		// the weight.
		generation.prefabs = new[] { new PlatformProperties { prefab = PlatformPrefab(), spawnWeight = 1 } };
		generation.poolUpdateTime = 0.5f;
		generation.poolSize = 8;
		generation.minPlatforms = 4;
		generation.minLength = 3;
		generation.maxLength = 8;
		generation.initialPlatform = initial;
		generation.maxDepth = 2;
		generation.maxPlayerJump = new Vector2(2, 2);

		// The name lets Status find the player, and the tag is set along with it.
		var player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(-3, 0);
		player.AddComponent<SpriteRenderer>();
		// The player's body is not kinematic, so the stub physics moves it under gravity and
		// pushes its 0.8 by 0.8 box out of the platforms' boxes.
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		var jump = player.AddComponent<Jump>();
		jump.velocityCurve = new AnimationCurve(new Keyframe(0, 7), new Keyframe(0.25f, 6), new Keyframe(0.4f, 2));
		jump.clip = Clip("jump");
		jump.extraControlSpeedLimit = 2;
		player.AddComponent<GroundDetect>();
		player.AddComponent<PerfectLandingCheck>().leftMargin = 0.5f;
		player.AddComponent<PlayerNitroBoost>();
		player.AddComponent<LockTransformAxis>().x = true;
		var tail = Add<TailPiece>("Tail");
		// The tail follows the player's transform at a distance of 0.6 and a speed of 10.
		tail.parent = player.transform;
		tail.followDistance = 0.6f;
		tail.speed = 10;

		var music = Add<AudioSource>("Music");
		music.clip = Clip("music");
		music.loop = true;
		var death = Add<Respawn>("Death Zone");
		death.transform.position = new Vector3(0, -7);
		// A trigger box 40 wide and 2 high centred at (0, -7) spans x from -20 to 20 and y from -8
		// to -6. The zone has no body, so the overlap is found from the player's side, and both
		// objects get OnTriggerEnter2D once the player's box drops below y -6.
		death.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		death.GetComponent<BoxCollider2D>().size = new Vector2(40, 2);
		death.textStyle = new GUIStyle { fontSize = 40 };
		death.clip = Clip("death");

		var digits = Gui<spriteFont2>("Score Digits", -330, -260, 40, 40);
		digits.background = Tex("digits", 400, 40);
		var pauseMenu = Gui<Panel>("Pause Menu", 0, 0, 300, 200);
		pauseMenu.background = Tex("panel", 64, 64);
		var resume = Button("Resume", 0, 0, 200, 50);
		resume.transform.parent = pauseMenu.transform;
		resume.GetComponent<GUITransform>().userDimensions = new Vector2(200f / 300, 50f / 200);
		// Resume sets the RESUME state and also hides the pause menu through GameObjectActivity.
		resume.gameObject.AddComponent<SetGameState>().state = GameState.RESUME;
		var closeMenu = resume.gameObject.AddComponent<GameObjectActivity>();
		closeMenu.activate = new GameObject[0];
		closeMenu.deactivate = new[] { pauseMenu.gameObject };
		// The pause menu is hidden only after its Resume child is attached, so the button starts
		// hidden along with it.
		pauseMenu.gameObject.SetActive(false);
		var pause = Button("Pause", 350, -260, 60, 40);
		// Pause does the reverse of Resume: pauseActivity shows the pause menu, and SetGameState
		// sets PAUSE.
		var showMenu = pause.gameObject.AddComponent<pauseActivity>();
		showMenu.activate = new[] { pauseMenu.gameObject };
		showMenu.deactivate = new GameObject[0];
		pause.gameObject.AddComponent<SetGameState>().state = GameState.PAUSE;
		var tutorial = Gui<Panel>("Tutorial", 0, -150, 400, 60);
		tutorial.background = Tex("panel", 64, 64);
		var hint = tutorial.gameObject.AddComponent<Text>();
		hint.text = "Press [jump] to jump";
		hint.fontSizeRatio = 0.5f;
		hint.textColor = Color.white;
		hint.skin = skin;
		tutorial.gameObject.AddComponent<TutorialInfo>();

		// GetAdvert in the IAS stub reports failure at once, so no advert is loaded here unless a
		// host sets one and raises the callbacks.
		Add<IAS>("IAS");
		var deathPanel = Gui<Panel>("Death Panel", 0, -40, 420, 300);
		deathPanel.background = Tex("panel", 64, 64);
		var menu = Button("Menu", -100, -150, 180, 50);
		menu.gameObject.AddComponent<ChangeScene>().sceneIndex = 0;
		menu.gameObject.AddComponent<SetGameState>().state = GameState.RESUME;
		var breakAd = Gui<breakAd>("Break Ad", 0, -40, 300, 120);
		breakAd.upSprite = breakAd.hoverSprite = breakAd.downSprite = Sprite("break ad sprite", 300, 120);
		// As with the menu's advert, the break ad's Button is disabled so OpenGameAd handles it.
		Action<OpenGameAd>(breakAd);
		var gameOver = Gui<Text>("Game Over", 0, -250, 300, 50);
		gameOver.text = "Game over";
		gameOver.fontSizeRatio = 0.6f;
		gameOver.textColor = Color.white;
		var sound = Button("Sound", 100, -150, 180, 50);
		sound.gameObject.AddComponent<ToggleVolume>();
		var more = Button("More games", 0, 80, 180, 50);
		more.gameObject.AddComponent<OpenURL>().URL = MoreGamesUrl;
		var deathMenu = Add<InterstitialOnDeath>("Death Menu");
		deathMenu.act = deathPanel.gameObject;
		deathMenu.act2 = menu.gameObject;
		deathMenu.act3 = breakAd.gameObject;
		deathMenu.act4 = pause.gameObject;
		deathMenu.act5 = gameOver.gameObject;
		deathMenu.act6 = sound.gameObject;
		deathMenu.act7 = more.gameObject;
		// All of the death menu's objects start hidden except act4, the Pause button, which stays
		// visible during play.
		foreach (var o in new[] { deathMenu.act, deathMenu.act2, deathMenu.act3, deathMenu.act5, deathMenu.act6, deathMenu.act7 }) o.SetActive(false);

		var ads = Add<AdmobAdListener>("Ad Listeners");
		ads.gameObject.AddComponent<IASListener>();
		Add<CoroutineCreator>("Coroutine Creator");
		Add<GameStartWorker>("Game Start Worker");
	}

	/// <summary>
	/// Shared by the initial platform and the platform prefab. A kinematic body is never moved by
	/// gravity or pushed out by the stub physics; only the player's box is pushed out of it.
	/// </summary>
	private static Platform PlatformObject(string name)
	{
		var platform = Add<Platform>(name);
		platform.offScreen = -12;
		platform.pastPlayer = -3.5f;
		platform.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		platform.gameObject.AddComponent<BoxCollider2D>();
		var tiler = platform.gameObject.AddComponent<PlatformTiler>();
		tiler.leftTile = Sprite("left tile", 100, 100);
		tiler.centreTile = Sprite("centre tile", 100, 100);
		tiler.rightTile = Sprite("right tile", 100, 100);
		tiler.target = platform.gameObject;
		return platform;
	}

	private static GameObject PlatformPrefab()
	{
		var platform = PlatformObject("Platform");
		var placer = platform.gameObject.AddComponent<PickupPlacer>();
		var jumpBoost = Pickup<JumpBoost>("Jump Boost");
		jumpBoost.velocity = new Vector2(0, 10);
		var nitro = Pickup<NitroBoost>("Nitro Boost");
		nitro.time = 3;
		nitro.ammountMultiplier = 2;
		// Each of the two pickups has a spawn chance of 0.15 on a platform.
		placer.pickups = new[]
		{
			new PickupProperties { prefab = jumpBoost.gameObject, spawnChance = 0.15f },
			new PickupProperties { prefab = nitro.gameObject, spawnChance = 0.15f }
		};
		Host.Prefab(platform.gameObject);
		return platform.gameObject;
	}

	private static T Pickup<T>(string name) where T : Pickup
	{
		var pickup = Add<T>(name);
		pickup.gameObject.AddComponent<SpriteRenderer>();
		// The trigger box lets the player pass through while both objects still get
		// OnTriggerEnter2D.
		pickup.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		pickup.alphaCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
		pickup.scaleCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 2));
		Host.Prefab(pickup.gameObject);
		return pickup;
	}

	private static Camera MainCamera()
	{
		var cam = Add<Camera>("Main Camera");
		// Camera.main finds the camera by this tag, in both levels.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	private static Button MenuButton(string text, float y)
	{
		return Button(text, 0, y, 200, 50);
	}

	private static Button Button(string text, float x, float y, float width, float height)
	{
		// The button's sprites are always made 200 by 50, whatever its width and height.
		var button = Gui<Button>(text + " Button", x, y, width, height);
		button.text = text;
		button.fontSizeRatio = 0.5f;
		button.upSprite = Sprite(text + " up", 200, 50);
		button.hoverSprite = Sprite(text + " hover", 200, 50);
		button.downSprite = Sprite(text + " down", 200, 50);
		return button;
	}

	/// <summary>
	/// Adds a button action to a GUI object that runs its actions itself: the Button that every
	/// action requires is added with it, and stays disabled.
	/// </summary>
	private static T Action<T>(GUIObject on) where T : ButtonAction
	{
		// Adding T also adds its required Button, which is disabled so the action runs on its own
		// instead of through that button.
		var action = on.gameObject.AddComponent<T>();
		on.GetComponent<Button>().enabled = false;
		return action;
	}

	/// <summary>A GUI object centred on the screen's centre plus (x, y), in pixels.</summary>
	private static T Gui<T>(string name, float x, float y, float width, float height) where T : GUIObject
	{
		var gui = Add<T>(name);
		gui.skin = skin;
		// Expects a GUITransform to be on the object once T is added. It is placed at its centre,
		// in pixels, with (x, y) from the screen's centre.
		var t = gui.GetComponent<GUITransform>();
		t.screenAnchor = t.objectAnchor = Anchor.CENTRE;
		t.positionMode = t.dimensionsMode = Mode.Pixels;
		t.userPosition = new Vector2(x, y);
		t.userDimensions = new Vector2(width, height);
		return gui;
	}

	private static T Add<T>(string name) where T : Component
	{
		// Each call makes a separate GameObject with the given name, which is what GameObject.Find
		// in Status matches on.
		return new GameObject(name).AddComponent<T>();
	}

	private static Texture2D Tex(string name, int width, int height)
	{
		// A blank texture that carries only its size and name.
		return new Texture2D(width, height) { name = name };
	}

	private static Sprite Sprite(string name, int width, int height)
	{
		// The sprite covers the whole texture with a centred pivot and takes the texture's name.
		return UnityEngine.Sprite.Create(Tex(name, width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
	}

	private static AudioClip Clip(string name)
	{
		// A null name gives no clip, so an Entry without a sound plays nothing.
		return name == null ? null : new AudioClip { name = name };
	}

	private static ScoreEntry Entry(int amount, string message, string sound)
	{
		return new ScoreEntry { ammount = amount, message = message, soundEffect = Clip(sound) };
	}

	private static Milestone Milestone(int score, string message)
	{
		// Every milestone is green and has a clip named after its message.
		return new Milestone { score = score, message = message, color = Color.green, specificClip = Clip(message) };
	}
}
