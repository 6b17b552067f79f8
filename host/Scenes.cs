/*
 * Registers a builder for each of the four scenes with World; each builder makes that scene's
 * objects and components in code and sets the fields that link them. StartUp makes a scene loader
 * aimed at MainMenu and an AudioManager holding one named clip per field. GameScene builds the
 * title, the number and the pickups as templates, wires them into a Cell template, makes them all
 * prefabs, and hands the cell to Level with default settings.
 */
using UnityEngine;
using PathUI;

/// <summary>
/// Builds each scene and the prefabs in code, as the scene files would; art and sound are blank
/// placeholders.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Program.Main calls this before its first Application.LoadLevel, so each name is known by the
	/// time StartUp is loaded.
	/// </summary>
	public static void Register(){
		World.AddScene("StartUp", BuildStartUp);
		World.AddScene("MainMenu", BuildMainMenu);
		World.AddScene("GameScene", BuildGameScene);
		World.AddScene("EndGameMenu", BuildEndGameMenu);
	}

	static void BuildStartUp(){
		GameObject startUp = new GameObject("StartUp");
		startUp.AddComponent<TargetFPS>();
		LoadScene load = startUp.AddComponent<LoadScene>();
		load.sceneToLoad = CommonApp.Scenes.MainMenu;
		load.loadAfter = 1;

		GameObject audio = new GameObject("AudioManager");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<DontDestroyOnLoad>();
		AudioManager manager = audio.AddComponent<AudioManager>();
		manager.start = Clip("start");
		manager.tap = Clip("tap");
		manager.scoreIN = Clip("scoreIN");
		manager.die = Clip("die");
		manager.checkpointIN = Clip("checkpointIN");
		manager.checkpointCrash = Clip("checkpointCrash");
		manager.slowIN = Clip("slowIN");
		manager.slowWarn = Clip("slowWarn");
		manager.slowOUT = Clip("slowOUT");
		// An array of one clip is enough, because PlayOne indexes it by UI_Sounds, whose only
		// value ButtonTap is 0.
		manager.uiSounds = new[] { Clip("buttonTap") };
	}

	/// <summary>The tutorial dot runs round a square, turned by a trigger box at each corner.</summary>
	static void BuildMainMenu(){
		GameObject label = new GameObject("TapLabel");
		label.transform.position = new Vector3(0, -15, 0);
		label.AddComponent<TextMesh>();
		TweenAlpha alpha = label.AddComponent<TweenAlpha>();
		alpha.from = 1;
		alpha.to = 0;
		// A tween plays while it is enabled, so both tweens start disabled and stay still until
		// PlayForward enables them.
		alpha.enabled = false;
		TweenScale scale = label.AddComponent<TweenScale>();
		scale.to = Vector3.one * 1.5f;
		scale.enabled = false;
		label.AddComponent<InternationalTextMeshLabel>().m_key = "TapToPlay";

		GameObject dot = Sprite("PlayerTutorial", null);
		dot.tag = "Player";
		// Starts at the middle of the square's top edge, between the corners at (-10, 10) and (10,
		// 10).
		dot.transform.position = new Vector3(0, 10, 0);
		dot.AddComponent<BoxCollider2D>();
		dot.AddComponent<Rigidbody2D>();
		dot.AddComponent<PlayerTutorial>().tapLabel = label;

		foreach(Vector3 corner in new[] { new Vector3(10, 10), new Vector3(10, -10), new Vector3(-10, -10), new Vector3(-10, 10) }){
			GameObject box = new GameObject("Corner");
			box.transform.position = corner;
			box.AddComponent<BoxCollider2D>();
		}
		new GameObject("BackKey").AddComponent<BackKeyAndroid>();
	}

	static void BuildGameScene(){
		GameObject player = Sprite("Player", null);
		player.tag = "Player";
		player.transform.rotation = Quaternion.Euler(0, 0, 135);
		// The collider and PlayerControl start disabled, so the player neither triggers anything
		// nor is steered until they are enabled.
		player.AddComponent<CircleCollider2D>().enabled = false;
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<PlayerControl>().enabled = false;
		Trail trail = player.AddComponent<Trail>();
		trail.material = new Material("Trail");
		trail.materialColour = Color.white;
		player.AddComponent<AnimateIN>();
		player.AddComponent<AnimateOUT>().enabled = false;
		Sprite("glow sprite", player.transform);

		GameObject camera = new GameObject("Main Camera");
		// Half the view height is 40 units, and Renderer.isVisible tests positions against this
		// and the screen's aspect.
		camera.AddComponent<Camera>().orthographicSize = 40;
		camera.AddComponent<Follow>().target = player.transform;

		GameObject title = new GameObject("Title");
		title.AddComponent<TextMesh>();
		title.AddComponent<TextComponent>();
		GameObject number = new GameObject("CellNumber");
		number.AddComponent<TextMesh>();
		number.AddComponent<Score>();

		GameObject slow = Pickup("TimeSlowPU");
		TimeSlowPU slowPU = slow.AddComponent<TimeSlowPU>();
		slowPU.Title = title;
		slowPU.Up = Sprite("Up", slow.transform);
		slowPU.Down = Sprite("Down", slow.transform);

		GameObject checkPoint = Pickup("CheckPointPU");
		checkPoint.AddComponent<SpriteRenderer>();
		CheckPointPU checkPointPU = checkPoint.AddComponent<CheckPointPU>();
		checkPointPU.Title = title;
		checkPointPU.Glow = Sprite("Glow", checkPoint.transform);

		GameObject cell = Sprite("Cell", null);
		cell.tag = "Wall";
		cell.AddComponent<BoxCollider2D>();
		Cell c = cell.AddComponent<Cell>();
		c.scorePU = ScorePickup<ScorePU>(number);
		c.scoreEvasivePU = ScorePickup<ScoreEvasivePU>(number);
		c.scoreEvasivePU.GetComponent<ScoreEvasivePU>().gateObject = Sprite("Gate", c.scoreEvasivePU.transform);
		c.checkPointPU = checkPoint;
		c.timeSlowPU = slow;
		// They become prefabs only after every reference between them is set, so each template
		// keeps those references; Cell.RegisterCell then instantiates the pickup templates into
		// each room.
		foreach(GameObject prefab in new[] { title, number, slow, checkPoint, cell, c.scorePU, c.scoreEvasivePU })
			World.MakePrefab(prefab);

		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<GameManager>();
		Level level = manager.AddComponent<Level>();
		level.cellPrefab = cell;
		level.settings = new Generator.Settings();
		manager.AddComponent<BackKeyAndroid>();
	}

	static void BuildEndGameMenu(){
		new GameObject("BackKey").AddComponent<BackKeyAndroid>();
	}

	/// <summary>
	/// Gives ScorePU and any subclass of it, such as ScoreEvasivePU, the same parts, and names the
	/// object after the type.
	/// </summary>
	static GameObject ScorePickup<T>(GameObject cellNumber) where T : ScorePU {
		GameObject go = Pickup(typeof(T).Name);
		T pickup = go.AddComponent<T>();
		pickup.cellNumberPrefab = cellNumber;
		pickup.S1 = Sprite("S1", go.transform);
		pickup.S2 = Sprite("S2", go.transform);
		pickup.S3 = Sprite("S3", go.transform);
		pickup.S4 = Sprite("S4", go.transform);
		return go;
	}

	/// <summary>A pickup two units wide with a round trigger.</summary>
	static GameObject Pickup(string name){
		GameObject go = new GameObject(name);
		// With the default radius of 0.5, a scale of 2 gives the circle trigger a half-size of 1.
		go.transform.localScale = new Vector3(2, 2, 1);
		go.AddComponent<CircleCollider2D>();
		return go;
	}

	static GameObject Sprite(string name, Transform parent){
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		go.transform.parent = parent;
		// Reset after parenting. Under a Pickup of scale 2, the parent setter leaves a local scale
		// of 0.5 to keep the world size, and this line sets it back to 1, so the sprite is as
		// large as its parent.
		go.transform.localScale = Vector3.one;
		return go;
	}

	static AudioClip Clip(string name){
		// One sample and one channel; only the name is used when the clip plays, because
		// PlayOneShot prints it.
		return AudioClip.Create(name, 1, 1, 44100, false, false);
	}
}

/// <summary>Keeps the camera over its target.</summary>
public class Follow : MonoBehaviour {
	/// <summary>
	/// Must be set before the first Update, which reads it every frame.
	/// </summary>
	public Transform target;

	void Update(){
		transform.position = new Vector3(target.position.x, target.position.y, -10);
	}
}
