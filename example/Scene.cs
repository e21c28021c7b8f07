// The start: the engine's part, no more. It builds the game's scene in code, wired as the inspector
// would (the engine would load it from the scene file), and runs it one frame after another from
// typed commands: tilt X Y, touch, click NAME, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ELDETEC.Audio;
using ELDETEC.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Keeps the clickable buttons by name and the Fader object's CanvasGroup, which Click consults
/// after the constructor has built and loaded the scene; Main feeds Run one typed line at a time.
/// </summary>
public class Scene
{
	/// <summary>
	/// One frame at 60 per second; wait turns seconds into a count of these, e.g. wait 0.5 gives
	/// Math.Round(0.5 / 0.01667) = 30 frames.
	/// </summary>
	const float cFrame = 1f / 60f;
	/// <summary>
	/// The keys are the names that click accepts; registering a name twice replaces the earlier
	/// button.
	/// </summary>
	readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	readonly CanvasGroup fader;

	public static void Main() {
		var scene = new Scene();
		string line;
		// Stops at end of input or when Run returns false; at end of input Quit still runs here,
		// while quit has already called it inside Run.
		while((line = Console.ReadLine()) != null) {
			if(!scene.Run(line)) return;
		}
		PlayerLoop.Quit();
	}

	/// <summary>Builds the scene anew and loads it.</summary>
	public Scene() {
		// Destroys whatever an earlier Scene left and marks the loop unloaded, so no Awake runs
		// while the objects below are built.
		PlayerLoop.Clear();
		var gm = Make("GameManager", null).AddComponent<GameManager>();
		var prm = Make("GameParams", null).AddComponent<GameParams>();
		// Five camera stops, each 0.5 higher and 0.5 further back: index 0 is (0, 1.5, -2), index
		// 4 is (0, 3.5, -4).
		prm.cameraPositions = Enumerable.Range(0, 5).Select(i => new Vector3(0f, 1.5f + 0.5f * i, -2f - 0.5f * i)).ToArray();
		// Matching pitches run from 30 to 50 degrees in steps of 5.
		prm.cameraAngles = Enumerable.Range(0, 5).Select(i => 30f + 5f * i).ToArray();
		prm.resultCameraPosition = new Vector3(0f, 0.6f, -1.2f);
		prm.resultCameraAngle = 20f;
		var camera = Make("Camera", null);
		camera.transform.localPosition = prm.cameraPositions[0];
		camera.AddComponent<CameraController>();
		camera.AddComponent<MosaicEffect>().enabled = false;
		var lights = Make("Lights", null).AddComponent<LightingManager>();
		lights.directional = Make("DirectionalLight", lights.gameObject).AddComponent<Light>();
		lights.spot = Make("SpotLight", lights.gameObject).AddComponent<Light>();
		RenderSettings.fog = true;
		var fog = Make("FogManager", null).AddComponent<FogManager>();
		fog.title = new Vector2(5f, 30f);
		fog.game = new Vector2(2f, 12f);
		fog.result = new Vector2(1f, 8f);
		// These names are what PlaySe matches, so a name missing here plays nothing.
		Make("SoundManager", null).AddComponent<SoundManager>().clips = new[] { "fall", "break", "preBreak", "landing", "eggCrash", "chick" }
			.Select(n => new AudioClip { name = n }).ToArray();
		Make("WindManager", null).AddComponent<WindManager>();
		Make("RankingManager", null).AddComponent<RankingManager>().androidLeaderBoardID = "best_time";
		Make("AskReviewSceneManager", null).AddComponent<AskReviewSceneManager>();
		Make("AdListener", null).AddComponent<AdListener>();
		Make("DebugConsole", null).AddComponent<DebugConsole>();

		// The field: thick walls standing on the first floor's rim, four thick floors each smaller (a
		// floor that tilts up under the egg lifts it), and the broken copies of the first three, a
		// part each, hanging under their floor so that they fall clear of it.
		var field = Make("Field", null).AddComponent<FieldController>();
		// Each wall is 0.1 thick and centred 0.2 out, rotated 90 * i degrees about y, so it spans
		// 0.15 to 0.25 from the centre, on the rim of the 0.5-wide first floor.
		field.wallsCtrl = Make("Walls", field.gameObject).AddComponent<WallsController>();
		for(int i = 0; i < 4; i++) {
			var rotation = Quaternion.Euler(0f, 90f * i, 0f);
			var wall = Part("Wall" + i, field.wallsCtrl.gameObject, rotation * new Vector3(0.2f, 0f, 0f), new Vector3(0.1f, 0.2f, 0.5f));
			wall.transform.localRotation = rotation;
		}
		float[] sizes = { 0.5f, 0.4f, 0.3f, 0.2f };
		// Each box is 0.25 high with its centre at -0.125, so it spans -0.25 to 0 and its top lies
		// at the object's origin; the widths shrink from 0.5 to 0.2.
		field.fields = sizes.Select((s, i) => Box(Make("Floor" + i, field.gameObject), new Vector3(0f, -0.125f, 0f), new Vector3(s, 0.25f, s))).ToArray();
		// Only the first three floors get a broken copy; the 0.2-wide fourth has none.
		field.brokenFields = sizes.Take(3).Select((s, i) => {
			var broken = Make("BrokenFloor" + i, field.gameObject);
			// The part sits 0.25 down with its box centre raised 0.125, so the box spans -0.25 to
			// 0 like the floor's, with the part's pivot at its base.
			Part("Part", broken, new Vector3(0f, -0.25f, 0f), new Vector3(s, 0.25f, s)).GetComponent<BoxCollider>().center = new Vector3(0f, 0.125f, 0f);
			return broken.AddComponent<BrokenPartsFieldController>();
		}).ToArray();
		field.fieldDustRoot = Make("FieldDust", null).transform;
		var ball = Make("Ball", null);
		field.ballCtrl = ball.AddComponent<BallController>();
		field.ballCtrl.ball = Make("Egg", ball);
		field.ballCtrl.ball.AddComponent<Rigidbody>().mass = 0.06f;
		field.ballCtrl.shadowProjector = Make("EggShadow", ball).AddComponent<Projector>();
		field.ballCtrl.shadowOffset = new Vector3(0f, 1f, 0f);

		var canvas = Make("Canvas", null);
		var title = Make("Title", canvas);
		title.AddComponent<SimpleSceneObjectController>();
		gm.titleSceneMgr = title.AddComponent<TitleSceneManager>();
		Button("start", title, gm.GoToGame);
		Button("ranking", title, gm.titleSceneMgr.ShowRanking);
		var sound = Make("sound", title).AddComponent<SoundButtonController>();
		// Registered by hand: the Button is fetched from the object with GetComponent instead of
		// being added by Button.
		buttons["sound"] = sound.GetComponent<Button>();
		buttons["sound"].onClick.AddListener(sound.ClickCallback);
		sound.onImage = Icon("SoundOn", sound.gameObject);
		sound.offImage = Icon("SoundOff", sound.gameObject);
		var logo = Make("Logo", title).AddComponent<LogoController>();
		foreach(var language in new[] { "jpn", "eng" }) {
			// The two sprites are non-public instance fields named jpn and eng, set by reflection
			// as the inspector would; if a field is renamed, GetField gives null and SetValue
			// throws.
			typeof(LogoController).GetField(language, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(logo, new Sprite { name = "logo_" + language });
		}
		gm.bestScoreDisplayCtrl = Make("Best", title).AddComponent<BestScoreDisplayController>();
		gm.bestScoreDisplayCtrl.bestText = Label("BestTime", gm.bestScoreDisplayCtrl.gameObject, "");
		gm.bestScoreDisplayCtrl.updatedMark = Label("NewBest", gm.bestScoreDisplayCtrl.gameObject, "NEW").gameObject;
		// The NEW mark starts hidden until SetEnableUpdated shows it.
		gm.bestScoreDisplayCtrl.updatedMark.SetActive(false);
		// If the text table has an id equal to this text, ApplyAllUIText replaces it with that
		// id's text; otherwise it shows as written.
		Label("Guide", title, "1007");

		var intro = Make("Introduction", canvas);
		intro.AddComponent<SlideInSceneObjController>();
		gm.introductionSceneMgr = intro.AddComponent<IntroductionSceneManager>();
		Label("HowTo", intro, "1007");

		var game = Make("Game", canvas);
		game.AddComponent<SimpleSceneObjectController>();
		gm.gameSceneMgr = game.AddComponent<GameSceneManager>();
		gm.gameSceneMgr.timerText = Label("Timer", game, "");
		gm.gameSceneMgr.ball = ball;
		gm.gameSceneMgr.cFallDownWaitTime = new[] { 8f, 20f, 32f, 44f };

		var result = Make("Result", canvas);
		result.AddComponent<SimpleSceneObjectController>();
		var rsm = gm.resultSceneMgr = result.AddComponent<ResultSceneManager>();
		rsm.resultText = Label("ResultText", result, "");
		rsm.resultSubText = Label("ResultTime", result, "");
		rsm.rankText = Label("Rank", result, "");
		rsm.eggFlat0 = Make("EggFlat0", result);
		rsm.eggFlat1 = Make("EggFlat1", result);
		rsm.eggFlat2 = Make("EggFlat2", result);
		rsm.eggGrotesque = Make("EggGrotesque", result);
		rsm.chick = Make("Chick", result);
		rsm.chicken = Make("Chicken", result);
		rsm.mosaic = camera.GetComponent<MosaicEffect>();
		Button("back", result, rsm.GoToTitle);
		// Made with no listener so that ShareButton, added afterwards, can be wired through
		// buttons["share"].
		var share = Button("share", result, null).gameObject.AddComponent<ShareButton>();
		buttons["share"].onClick.AddListener(share.ClickCallback);

		var faderObject = Make("Fader", canvas);
		fader = faderObject.AddComponent<CanvasGroup>();
		gm.sceneChangeFader = faderObject.AddComponent<Fader>();
		// Wakes everything built above, calling each behaviour's Awake once, as a scene load
		// would.
		PlayerLoop.Load();
	}

	static GameObject Make(string name, GameObject parent) {
		var g = new GameObject(name);
		// A null parent leaves the object at the root; SetParent keeps the world pose, which for a
		// new object is the origin.
		g.transform.SetParent(parent == null ? null : parent.transform);
		return g;
	}

	static Text Label(string name, GameObject parent, string text) {
		var label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Icon(string name, GameObject parent) {
		var image = Make(name, parent).AddComponent<Image>();
		// The sprite carries the icon's name, which ShowTree prints in brackets.
		image.sprite = new Sprite { name = name };
		return image.gameObject;
	}

	Button Button(string name, GameObject parent, UnityAction call) {
		var button = buttons[name] = Make(name, parent).AddComponent<Button>();
		// With a null call the caller wires the button itself.
		if(call != null) button.onClick.AddListener(call);
		return button;
	}

	static GameObject Box(GameObject g, Vector3 center, Vector3 size) {
		var box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		return g;
	}

	/// <summary>A loose piece of the field, held until it breaks.</summary>
	static GameObject Part(string name, GameObject parent, Vector3 position, Vector3 size) {
		var part = Box(Make(name, parent), Vector3.zero, size);
		part.transform.localPosition = position;
		// Adding BrokenPartsController also adds the Rigidbody it requires, which GetComponent
		// then finds; the body is held kinematic and without gravity until PreBreak and FallDown.
		var body = part.AddComponent<BrokenPartsController>().GetComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		return part;
	}

	/// <summary>Runs one typed command; false once it quits.</summary>
	public bool Run(string line) {
		// Splits on any whitespace and drops empty entries, so "  tilt 0.1  -0.2" gives three
		// words and a blank line gives none.
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch(words.Length == 0 ? "" : words[0]) {
				case "": break;
				// The tilt stays until the next tilt; a missing number throws
				// IndexOutOfRangeException and a malformed one FormatException, both caught below.
				case "tilt": Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0f); break;
				case "touch":
					// A touch lasts exactly one frame: touchCount is 1 during it and 0 again
					// after.
					Input.touchCount = 1;
					PlayerLoop.Frame(cFrame);
					Input.touchCount = 0;
					break;
				case "click": Click(words[1]); break;
				case "wait":
					for(int i = (int)Math.Round(Number(words[1]) / cFrame); i > 0; i--) PlayerLoop.Frame(cFrame);
					break;
				case "show": Show(); break;
				case "quit":
					PlayerLoop.Quit();
					return false;
				// An unknown command ends in the same usage message as bad arguments.
				default: throw new FormatException();
			}
		} catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("Commands: tilt X Y | touch | click NAME | wait SECONDS | show | quit");
		}
		return true;
	}

	/// <summary>
	/// Invariant culture, so the decimal separator is '.' whatever the system locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>A button takes the click only while it is on screen and takes touches.</summary>
	void Click(string name) {
		Button button;
		if(!buttons.TryGetValue(name, out button)) {
			Console.WriteLine("No button " + name + "; buttons: " + string.Join(", ", buttons.Keys));
			return;
		}
		// A click needs the object active, the fader not blocking, and every CanvasGroup from the
		// button up to its root taking raycasts; after FadeOut, for example, the screen's group
		// stops and its buttons refuse clicks.
		bool onScreen = button.gameObject.activeInHierarchy && !fader.blocksRaycasts;
		for(var t = button.transform; t != null; t = t.parent) {
			var group = t.GetComponent<CanvasGroup>();
			if(group != null && !group.blocksRaycasts) onScreen = false;
		}
		if(!onScreen) {
			Console.WriteLine("The button " + name + " is not on screen.");
			return;
		}
		Console.WriteLine("Click: " + name);
		// No frame runs here, so whatever the listeners start advances only on a later touch or
		// wait.
		button.onClick.Invoke();
	}

	/// <summary>The screen in words.</summary>
	static void Show() {
		// FindObjectsOfType returns only components of active objects, so inactive roots are
		// skipped.
		foreach(var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) ShowTree(root, "");
		// Instance finds the active object of that type, or makes a new one if there is none.
		var field = SingletonMonoBehaviour<FieldController>.Instance.transform;
		var camera = SingletonMonoBehaviour<CameraController>.Instance.transform;
		var lights = SingletonMonoBehaviour<LightingManager>.Instance;
		var mosaic = SingletonMonoBehaviour<MosaicEffect>.Instance;
		var wind = SingletonMonoBehaviour<WindManager>.Instance;
		Console.WriteLine("Egg: " + SingletonMonoBehaviour<FieldController>.Instance.ballCtrl.GetBallTransform().position);
		Console.WriteLine("Field: " + field.localPosition + ", rotation " + field.localRotation.eulerAngles);
		Console.WriteLine("Wind: " + wind.GetWindAcceralation() + (wind.IsBlowing() ? ", blowing" : ""));
		Console.WriteLine("Camera: " + camera.localPosition + ", pitch " + camera.localRotation.eulerAngles.x.ToString("F1"));
		Console.WriteLine("Fog: " + (RenderSettings.fog ? "on " : "off ") + RenderSettings.fogStartDistance.ToString("F2") + " to " + RenderSettings.fogEndDistance.ToString("F2"));
		Console.WriteLine("Lights: directional " + lights.directional.intensity + ", spot " + lights.spot.intensity + " at " + lights.spot.spotAngle + " degrees, ambient " + RenderSettings.ambientMode);
		Console.WriteLine("Mosaic: " + (mosaic.enabled ? "on, block " + mosaic.BlockSize : "off"));
		Console.WriteLine("Sleep: " + (Screen.sleepTimeout == SleepTimeout.NeverSleep ? "never" : "system setting"));
	}

	/// <summary>
	/// Prints the name, any quoted text, bracketed sprite and group alpha, two spaces deeper per
	/// level.
	/// </summary>
	static void ShowTree(Transform t, string indent) {
		var text = t.GetComponent<Text>();
		var image = t.GetComponent<Image>();
		var group = t.GetComponent<CanvasGroup>();
		Console.WriteLine(indent + t.gameObject.name
			+ (text != null ? " \"" + text.text + "\"" : "")
			+ (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "")
			+ (group != null ? " alpha " + group.alpha.ToString("F2") : ""));
		foreach(Transform child in t) {
			// Only active children are printed, which hides a deactivated object's whole subtree.
			if(child.gameObject.activeSelf) ShowTree(child, indent + "  ");
		}
	}
}
