/*
 * Builds in code the game objects and components the game's scripts expect, and fills their
 * references, reaching private serialized fields by reflection through set. load has to run in
 * order: Engine.beginScene before anything is created, then build, then Engine.loadScene. build
 * hands the GameEngine its camera, input, services, environment template, heroes and GUI. Template
 * objects go under the inactive Prefabs holder, and every screen starts deactivated and pushed
 * below the canvas. Empty SpriteRenderers and Images and one-sample AudioClips fill the slots
 * where art and sound would go.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using BRARIVEL.FaceGuess.Presentation;
using BRARIVEL.FaceGuess.Systems;
using GameToolkit.Localization;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// Does the part of Unity's scene loader: builds in code the objects the scripts expect, wires their
/// fields (private serialized ones too), then loads the scene (every Awake, then every Start).
/// Art is left out: blank objects stand where sprites and sounds would be.
/// </summary>
public class Scene {

	/// <summary>
	/// The GameEngine created by build; Commands reads the current screen, stars, score and balls
	/// through it.
	/// </summary>
	public GameEngine engine;

	/// <summary>
	/// Inactive holder for the template objects: the environment, balls, heroes, ball miniatures
	/// and level button. It is assigned first in build, before any of them is made.
	/// </summary>
	protected Transform prefabs;

	/// <summary>
	/// The screen size is set after beginScene and before build, so it is in place before any
	/// object exists or wakes. The defaults give a portrait 1080x1920 screen.
	/// </summary>
	public static Scene load(int width = 1080, int height = 1920) {
		Engine.beginScene();
		Screen.width = width;
		Screen.height = height;
		Scene scene = new Scene();
		scene.build();
		// The scene wakes only after build has set every reference, so Awake and Start find their
		// fields filled.
		Engine.loadScene();
		return scene;
	}

	protected void build() {
		// Prefabs sit under an inactive holder, so they never wake or update themselves.
		prefabs = obj("Prefabs", null).transform;
		prefabs.gameObject.SetActive(false);

		engine = obj("GameEngine", null).AddComponent<GameEngine>();
		engine.gameCamera = obj("Main Camera", null).AddComponent<Camera>();
		// The camera sits 10 units back from the z = 0 plane that the world objects are placed on.
		engine.gameCamera.transform.position = new Vector3(0f, 0f, -10f);
		engine.sceneCamera = buildCamera(engine.gameCamera);

		buildInput();
		buildServices();
		engine.envPrefab = buildEnvironment();
		engine.jugglers = new List<Juggler>();
		// Hero ids run 0 to 3 and then jump to 18, so the fifth hero's id is not its index in
		// jugglers. That hero is the only one unlocked by a like instead of by stars.
		engine.jugglers.Add(buildHero(0, "MOUSTACHED", true, false));
		engine.jugglers.Add(buildHero(1, "STRONGMAN", true, false));
		engine.jugglers.Add(buildHero(2, "CLOWN", true, false));
		engine.jugglers.Add(buildHero(3, "ACROBAT", true, false));
		engine.jugglers.Add(buildHero(18, "FAN", false, true));
		engine.guiController = buildGui();
		// A bare object at the root; the engine is given only its Transform.
		engine.unlockedFromGift = obj("UnlockedFromGift", null).transform;
	}

	// ---------------------------------------------------------------- helpers

	protected static GameObject obj(string name, Transform parent) {
		// SetParent with worldPositionStays false keeps the new object's local position, rotation
		// and scale under the parent. A null parent leaves it at the scene root.
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	protected static RectTransform ui(string name, Transform parent) {
		// Creating the object with a RectTransform from the start makes it a UI element, which the
		// cast below relies on.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return (RectTransform)go.transform;
	}

	protected static Text text(string name, Transform parent) {
		return ui(name, parent).gameObject.AddComponent<Text>();
	}

	/// <summary>
	/// The object exists and can be referenced but is inactive from the start, until something
	/// switches it on.
	/// </summary>
	protected static GameObject hidden(string name, Transform parent) {
		GameObject go = ui(name, parent).gameObject;
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Looks the field up by name on the object's runtime type, public or not. An unknown name
	/// makes GetField return null, so SetValue then throws rather than doing nothing.
	/// </summary>
	protected static void set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>
	/// Builds an in-memory LocalizedText asset holding the English and the Polish string under
	/// their SystemLanguage keys.
	/// </summary>
	protected static LocalizedText loc(string english, string polish) {
		LocalizedText lt = ScriptableObject.CreateInstance<LocalizedText>();
		lt.LocaleItems = new LocaleItem<string>[] {
			new LocaleItem<string>(SystemLanguage.English, english),
			new LocaleItem<string>(SystemLanguage.Polish, polish)
		};
		return lt;
	}

	/// <summary>
	/// A screen: hidden, sliding in from below and fading its backdrop, as the screens' animations do.
	/// </summary>
	protected static T view<T>(string name, Transform parent) where T : View {
		RectTransform rt = ui(name, parent);
		// Starts 2000 units below its anchor, the off-screen point the slide comes in from.
		rt.anchoredPosition = new Vector2(0f, -2000f);
		UIAnimation_RectTransformMove move = rt.gameObject.AddComponent<UIAnimation_RectTransformMove>();
		set(move, "_target", rt);
		set(move, "_easing", Ease.OutQuad);
		// The fade acts on a Backdrop image made as the view's own child.
		UIAnimationFade fade = rt.gameObject.AddComponent<UIAnimationFade>();
		fade.tofade = ui("Backdrop", rt).gameObject.AddComponent<Image>();
		T v = rt.gameObject.AddComponent<T>();
		// CollectElements runs once the move, fade and view components are all on the object, and
		// before it is deactivated.
		v.CollectElements();
		// Deactivated last, so the screen waits hidden until shown.
		rt.gameObject.SetActive(false);
		return v;
	}

	// ---------------------------------------------------------------- engine parts

	protected SceneCamera buildCamera(Camera cam) {
		SceneCamera sc = cam.gameObject.AddComponent<SceneCamera>();
		sc.cam = cam;
		sc.topLeft = obj("TopLeft", null).transform;
		sc.bottomRight = obj("BottomRight", null).transform;
		sc.positions = new Transform[3];
		// One point per CameraPosition value, with index i cast to that enum; points 0, 1 and 2
		// sit at y 0, -1 and -0.5, all 10 units back like the camera.
		float[] heights = { 0f, -1f, -0.5f };
		for (int i = 0; i < sc.positions.Length; i++) {
			sc.positions[i] = obj("CameraPosition" + (CameraPosition)i, null).transform;
			sc.positions[i].position = new Vector3(0f, heights[i], -10f);
		}
		return sc;
	}

	protected void buildInput() {
		GameObject go = obj("Input", null);
		engine.mouseHandler = go.AddComponent<MouseInputHandler>();
		engine.multiHandler = go.AddComponent<MultiTouchInputHandler>();
		// The mouse and multi-touch handlers are kept in their own fields and in inputHandlers;
		// the keyboard handler is only in the list.
		engine.inputHandlers = new List<InputHandler> { engine.mouseHandler, engine.multiHandler, go.AddComponent<KeyboardInputHandler>() };
	}

	protected void buildServices() {
		GameObject go = obj("Services", null);
		// PlayerVals lives on its own root object rather than on Services, and it is built before
		// any service component is added.
		engine.playerVals = buildPlayerVals();
		engine.purchaser = go.AddComponent<Purchaser>();
		engine.adsManager = go.AddComponent<AdvertsManager>();
		engine.socialHandler = go.AddComponent<SocialHandler>();
		engine.notifs = go.AddComponent<Notifications>();
		go.AddComponent<LeaderboardsAccessor>();
		go.AddComponent<ApplovinAnals>();

		// The localization settings' shared language list is cleared and refilled with English,
		// Polish and German before LocalsManager is added.
		List<SystemLanguage> langs = LocalizationSettings.Instance.AvailableLanguages;
		langs.Clear();
		langs.Add(SystemLanguage.English);
		langs.Add(SystemLanguage.Polish);
		langs.Add(SystemLanguage.German);
		engine.localsManager = go.AddComponent<LocalsManager>();

		SoundEngine se = obj("SoundEngine", null).AddComponent<SoundEngine>();
		// The i-th enum here fills the bank whose type is ClipType value i, so MusicType's clips
		// go to ClipType 0, PlayerEffect's to ClipType 1, and so on through the six banks.
		Type[] clipEnums = { typeof(MusicType), typeof(PlayerEffect), typeof(GameplayEffect), typeof(UIClipType), typeof(SpecialEffect), typeof(AddonsEffect) };
		se.soundBanks = new SoundBank[clipEnums.Length];
		for (int i = 0; i < clipEnums.Length; i++) {
			SoundBank bank = obj("Bank" + (ClipType)i, se.transform).AddComponent<SoundBank>();
			bank.type = (ClipType)i;
			bank.randomClips = false;
			bank.audSource = bank.gameObject.AddComponent<AudioSource>();
			string[] names = Enum.GetNames(clipEnums[i]);
			bank.clips = new AudioClip[names.Length];
			// Clip c is a one-sample, one-channel 44.1 kHz clip carrying the c-th name GetNames
			// returns, and GetNames lists the members by value.
			for (int c = 0; c < names.Length; c++) {
				bank.clips[c] = AudioClip.Create(names[c], 1, 1, 44100, false);
			}
			se.soundBanks[i] = bank;
		}
	}

	protected PlayerVals buildPlayerVals() {
		PlayerVals pv = obj("PlayerVals", null).AddComponent<PlayerVals>();
		string[] names = Enum.GetNames(typeof(ValueType));
		pv.values = new StoredValue[names.Length];
		// Casting i to ValueType pairs the i-th name with value i, which holds when the members
		// run 0, 1, 2 and so on in order.
		for (int i = 0; i < names.Length; i++) {
			GameObject go = obj(names[i], pv.transform);
			ValueType vt = (ValueType)i;
			StoredValue sv;
			// UNLOCKED_JUGGLERS stores a list of ints, the five flags in the next test store
			// bools, and every other value stores an int.
			if (vt == ValueType.UNLOCKED_JUGGLERS) {
				sv = go.AddComponent<StoredIntList>();
			} else if (vt == ValueType.ENDLESS_BOUGHT || vt == ValueType.ADS_REMOVED || vt == ValueType.SOUND_OFF
				|| vt == ValueType.MUSIC_OFF || vt == ValueType.ADS_TRACKING_OPT_OFF) {
				sv = go.AddComponent<StoredBool>();
			} else {
				sv = go.AddComponent<StoredInt>();
			}
			// Each store key is the member's own name; for example, the SOUND_OFF value is kept
			// under "SOUND_OFF".
			sv.storeKey = names[i];
			pv.values[i] = sv;
		}
		return pv;
	}

	// ---------------------------------------------------------------- world

	protected GameObject buildEnvironment() {
		// The environment is a template under Prefabs, and the engine receives its GameObject
		// rather than the Environment component.
		GameObject go = obj("Environment", prefabs);
		Environment env = go.AddComponent<Environment>();
		env.jugglerPosition = obj("JugglerPosition", go.transform).transform;
		// The juggler stands 2 units below the environment's origin, and the two spawns sit 3
		// units to either side and 1 unit below.
		env.jugglerPosition.localPosition = new Vector3(0f, -2f, 0f);
		env.leftSpawn = obj("LeftSpawn", go.transform).transform;
		env.leftSpawn.localPosition = new Vector3(-3f, -1f, 0f);
		env.rightSpawn = obj("RightSpawn", go.transform).transform;
		env.rightSpawn.localPosition = new Vector3(3f, -1f, 0f);

		List<GameObject> balls = new List<GameObject>();
		// Five shared ball templates. Ball 0 is the environment's default, endless mode may use
		// all five, and normal levels can add only ball 4.
		for (int i = 0; i < 5; i++) {
			balls.Add(buildBall("Ball" + i, i));
		}
		env.ballPrefab = balls[0];

		Transform levels = obj("Levels", go.transform).transform;
		// Twenty normal and twenty extreme levels are built in pairs with the same index, so level
		// i and extreme level i share score, scenery and ball choice and differ only in their
		// speed steps.
		env.levels = new LevelData[20];
		env.extremeLevels = new LevelData[20];
		for (int i = 0; i < 20; i++) {
			env.levels[i] = buildLevel("Level" + i, levels, i, false, balls);
			env.extremeLevels[i] = buildLevel("Extreme" + i, levels, i, true, balls);
		}
		env.endlessLevel = obj("Endless", levels).AddComponent<LevelData>();
		env.endlessLevel.ballPrefabs = new List<GameObject>(balls);
		env.endlessLevel.data = new List<BallsData>();
		// Endless step b holds b + 1 balls from hits[b] hits on: 1 ball at 0, 2 at 5, 3 at 15, 4
		// at 30 and 5 at 50, each with time scale -1.
		int[] hits = { 0, 5, 15, 30, 50 };
		for (int b = 0; b < hits.Length; b++) {
			env.endlessLevel.data.Add(step(env.endlessLevel.transform, b + 1, hits[b], -1f));
		}

		// Three sceneries, each with three empty variants and a Sky whose ShiftedTexture gets a
		// bare Renderer.
		env.scenery = new GameObject[3];
		for (int i = 0; i < env.scenery.Length; i++) {
			GameObject scen = obj("Scenery" + i, go.transform);
			Scenery s = scen.AddComponent<Scenery>();
			s.variants = new GameObject[3];
			for (int v = 0; v < s.variants.Length; v++) {
				s.variants[v] = obj("Variant" + v, scen.transform);
			}
			ShiftedTexture sky = obj("Sky", scen.transform).AddComponent<ShiftedTexture>();
			sky.renderer = sky.gameObject.AddComponent<Renderer>();
			env.scenery[i] = scen;
		}

		env.starProducer = obj("StarProducer", go.transform).AddComponent<StarProducer>();
		// Stars hang on the balls' arcs between the hands.
		Vector3[] starPos = { new Vector3(0f, -0.1f, 0f), new Vector3(-0.6f, -0.6f, 0f), new Vector3(0.6f, -0.6f, 0f) };
		env.starProducer.stars = new Star[starPos.Length];
		for (int i = 0; i < starPos.Length; i++) {
			GameObject st = obj("Star" + i, env.starProducer.transform);
			// Each star is a trigger of radius 0.2 on STAR_LAYER; GetComponent reaches the
			// collider added on the line before.
			st.layer = GameEngine.STAR_LAYER;
			st.transform.localPosition = starPos[i];
			st.AddComponent<CircleCollider2D>().isTrigger = true;
			st.GetComponent<CircleCollider2D>().radius = 0.2f;
			env.starProducer.stars[i] = st.AddComponent<Star>();
		}

		// A 40 by 1 trigger strip on GROUND_LAYER, 5.5 units below the environment's origin,
		// spanning x from -20 to 20, well past the spawns at x = ±3.
		GameObject ground = obj("Ground", go.transform);
		ground.layer = GameEngine.GROUND_LAYER;
		ground.transform.localPosition = new Vector3(0f, -5.5f, 0f);
		BoxCollider2D gc = ground.AddComponent<BoxCollider2D>();
		gc.isTrigger = true;
		gc.size = new Vector2(40f, 1f);
		return go;
	}

	protected BallsData step(Transform parent, int balls, int hitsDone, float timeScale) {
		// Each step is a BallsData on its own child named after its ball count; for example,
		// step(parent, 3, 8, 1.3f) yields Step3 with 3 balls from 8 hits on at time scale 1.3.
		BallsData bd = obj("Step" + balls, parent).AddComponent<BallsData>();
		bd.ballsNumber = balls;
		bd.hitsDone = hitsDone;
		bd.customTimeScale = timeScale;
		return bd;
	}

	/// <summary>
	/// Plainest level content: more throws and balls as the index grows, faster on extreme levels,
	/// up-throws from level 4 on.
	/// </summary>
	protected LevelData buildLevel(string name, Transform parent, int i, bool extreme, List<GameObject> balls) {
		LevelData ld = obj(name, parent).AddComponent<LevelData>();
		// Score grows by 5 per level, from 10 for level 0 to 105 for level 19.
		ld.score = 10 + 5 * i;
		// The scenery index alternates between 1 and 2, and the type cycles through 0, 1 and 2;
		// for example, level 4 uses index 1 and type 1.
		ld.sceneryIndex = 1 + i % 2;
		ld.sceneryType = i % 3;
		ld.data = new List<BallsData>();
		// Time speeds up as balls join; extreme levels start faster.
		int maxBalls = 1 + i / 5;
		// maxBalls = 1 + i / 5 gives one ball for levels 0 to 4 and up to four for levels 15 to
		// 19. Step b starts at (b - 1) * 4 hits. For example, extreme level 12 has steps at 0, 4
		// and 8 hits with scales 1.3, 1.4 and 1.5. Normal level 12 uses -1 for its first step and
		// 1.2 and 1.3 for the others.
		for (int b = 1; b <= maxBalls; b++) {
			float speed = (extreme ? 1.3f : 1.1f) + 0.1f * (b - 1);
			ld.data.Add(step(ld.transform, b, (b - 1) * 4, b == 1 && !extreme ? -1f : speed));
		}
		ld.ballPrefabs = new List<GameObject>();
		// Only indices that leave 3 modulo 4 (3, 7, 11, 15, 19) add a ball type. For them 1 + i %
		// 4 is always 4, so the ball is always balls[4]. Every other level keeps an empty list.
		if (i % 4 == 3) {
			ld.ballPrefabs.Add(balls[1 + i % 4]);
		}
		// Levels from index 3 on get baseUp 5 and upMin 2; earlier ones keep whatever values the
		// component starts with.
		if (i >= 3) {
			ld.baseUp = 5;
			ld.upMin = 2;
		}
		return ld;
	}

	protected GameObject buildBall(string name, int index) {
		GameObject go = obj(name, prefabs);
		go.transform.localScale = Vector3.one * 0.8f;
		Ball ball = go.AddComponent<Ball>();
		ball.rigid = go.AddComponent<Rigidbody2D>();
		// Kinematic, so gravity and forces don't move it; its trigger collider of radius 0.2 only
		// reports overlaps.
		ball.rigid.bodyType = RigidbodyType2D.Kinematic;
		CircleCollider2D cc = go.AddComponent<CircleCollider2D>();
		cc.isTrigger = true;
		cc.radius = 0.2f;
		ball.collid = cc;
		ball.models = new GameObject[2];
		for (int i = 0; i < ball.models.Length; i++) {
			ball.models[i] = obj("Model" + i, go.transform);
			ball.models[i].AddComponent<SpriteRenderer>();
		}
		// The miniature is a separate UI object, also under Prefabs, not a child of the ball.
		ball.levelMiniature = ui(name + "Miniature", prefabs).gameObject;
		return go;
	}

	protected Juggler buildHero(int id, string heroName, bool byStars, bool byLike) {
		GameObject go = obj("Hero" + id, prefabs);
		go.transform.localScale = Vector3.one * 3.5f;
		Juggler jug = go.AddComponent<Juggler>();
		jug.jugglerId = id;
		jug.jugglerName = heroName;
		jug.unlockedByStars = byStars;
		jug.unlockedByLike = byLike;
		// Each hero gets its own ball template, built by the same method as the level balls and
		// also placed under Prefabs.
		jug.ballPrefab = buildBall("HeroBall" + id, id);
		jug.lockObj = obj("Lock", go.transform);
		jug.lockObj.SetActive(false);

		// The Korpus gets a Body transform and two Noga legs, 0.1 either side of centre and 0.3
		// below it.
		jug.korpus = obj("Korpus", go.transform).AddComponent<Korpus>();
		jug.korpus.korpus = obj("Body", jug.korpus.transform).transform;
		jug.korpus.korpus.gameObject.AddComponent<SpriteRenderer>();
		jug.korpus.nogi = new Noga[2];
		for (int i = 0; i < 2; i++) {
			jug.korpus.nogi[i] = obj("Leg" + i, jug.korpus.transform).AddComponent<Noga>();
			jug.korpus.nogi[i].transform.localPosition = new Vector3(i == 0 ? -0.1f : 0.1f, -0.3f, 0f);
			jug.korpus.nogi[i].gameObject.AddComponent<SpriteRenderer>();
		}

		jug.oczy = new List<Eyes>();
		jug.usta = new List<Eyes>();
		// For each Emotion value, one Eyes goes into oczy and one into usta, both under the Body,
		// so the two lists line up index by index by emotion.
		foreach (Emotion em in Enum.GetValues(typeof(Emotion))) {
			jug.oczy.Add(face("Eyes" + em, jug.korpus.korpus, em));
			jug.usta.Add(face("Mouth" + em, jug.korpus.korpus, em));
		}

		jug.leftScope = buildScope(go.transform, true);
		jug.rightScope = buildScope(go.transform, false);
		return jug;
	}

	protected Eyes face(string name, Transform parent, Emotion em) {
		// Each face part is an Eyes tagged with its emotion and given an empty SpriteRenderer.
		Eyes e = obj(name, parent).AddComponent<Eyes>();
		e.emotion = em;
		e.gameObject.AddComponent<SpriteRenderer>();
		return e;
	}

	/// <summary>
	/// A hand: the arm pivots on the shoulder, the catch zone (a trigger below the hand) takes a ball
	/// as it falls through, the spawn point rests a ball inside it.
	/// </summary>
	protected Scope buildScope(Transform hero, bool left) {
		// side is -1 for the left hand and 1 for the right, and it mirrors every x offset and the
		// swing angle: the left scope sits at x = -0.3, with its arm at x = 0.1 and swingAngle
		// -30.
		float side = left ? -1f : 1f;
		GameObject go = obj(left ? "LeftScope" : "RightScope", hero);
		go.transform.localPosition = new Vector3(0.3f * side, 0f, 0f);
		Scope sc = go.AddComponent<Scope>();
		sc.left = left;

		GameObject zone = obj("Zone", go.transform);
		// The box is centred 0.085 below the scope and is 0.35 tall, so it spans y from about
		// -0.26 to 0.09.
		zone.transform.localPosition = new Vector3(0f, -0.085f, 0f);
		BoxCollider2D bc = zone.AddComponent<BoxCollider2D>();
		bc.isTrigger = true;
		bc.size = new Vector2(0.25f, 0.35f);

		sc.destTransform = obj("Dest", go.transform).transform;
		sc.ballSpawnPoint = obj("Spawn", go.transform).transform;
		// At y = 0.015 the spawn point falls inside the catch zone's span.
		sc.ballSpawnPoint.localPosition = new Vector3(0f, 0.015f, 0f);

		sc.visuals = obj("Visuals", go.transform).transform;
		sc.visuals.gameObject.AddComponent<SpriteRenderer>();

		// The Hand and the arm are siblings under the scope; the hand reaches the arm only through
		// its rotable field.
		sc.hand = obj("Hand", go.transform).AddComponent<Hand>();
		RotableReka arm = obj("Arm", go.transform).AddComponent<RotableReka>();
		arm.transform.localPosition = new Vector3(-0.1f * side, 0.2f, 0f);
		arm.swingAngle = 30f * side;
		arm.gameObject.AddComponent<SpriteRenderer>();
		sc.hand.rotable = arm;
		return sc;
	}

	// ---------------------------------------------------------------- interface

	protected GUIController buildGui() {
		RectTransform canvas = ui("Canvas", null);
		GUIController gui = canvas.gameObject.AddComponent<GUIController>();
		gui.canvScl = canvas.gameObject.AddComponent<CanvasScaler>();
		// The CanvasScaler's reference resolution is 800x1280.
		gui.canvScl.referenceResolution = new Vector2(800f, 1280f);
		gui.stars = text("Stars", canvas);
		gui.plusStars = ui("PlusStars", canvas).gameObject;
		gui.plusStars.SetActive(false);
		gui.leaderboardsSmall = ui("LeaderboardsSmall", canvas).gameObject;
		gui.unlockTurboPrice = text("UnlockTurboPrice", canvas);
		gui.localizedFreeGift = loc("FREE GIFT", "DARMOWY PREZENT");

		gui.inGameScreen = buildInGame(canvas);
		gui.levelCompeted = buildLevelCompleted(canvas);
		gui.endScreen = buildEnd(canvas);
		// The start screen has no builder method of its own, so its NewHeroSign is added here.
		StartScreen start = view<StartScreen>("StartScreen", canvas);
		start.newHeroSign = hidden("NewHeroSign", start.transform);
		gui.mapScreen = buildMap(canvas);
		gui.shop = buildShop(canvas);
		gui.giftScreen = buildGift(canvas);
		gui.continueScreen = buildContinue(canvas);
		View pause = view<View>("PauseScreen", canvas);
		PucharsScreen puchars = buildPuchars(canvas);
		View unlockTurbo = view<View>("UnlockTurboScreen", canvas);
		View moreStarsScreen = view<View>("MoreStarsScreen", canvas);
		OptionsScreen options = buildOptions(canvas);
		// gui.screens lists thirteen views. NoAds, AllLevels, ShareScreen and RandomizeScreen are
		// made after this array and are not in it.
		View[] screens = { gui.inGameScreen, gui.levelCompeted, gui.endScreen, start, gui.mapScreen, gui.shop, gui.giftScreen,
			gui.continueScreen, pause, puchars, unlockTurbo, moreStarsScreen, options };
		gui.screens = screens;

		// The start screen's decorations: a bouncing arrow, turning rays and a scrolling backdrop.
		MovingElem arrow = ui("Arrow", start.transform).gameObject.AddComponent<MovingElem>();
		arrow.animated = (RectTransform)arrow.transform;
		arrow.botTr = ui("ArrowBottom", start.transform);
		arrow.topTr = ui("ArrowTop", start.transform);
		// ArrowTop sits 30 units above ArrowBottom, which stays at the start screen's origin.
		arrow.topTr.localPosition = new Vector3(0f, 30f, 0f);
		Rotable rays = ui("Rays", start.transform).gameObject.AddComponent<Rotable>();
		rays.rt = (RectTransform)rays.transform;
		ShiftedTextureImage stripes = ui("Stripes", start.transform).gameObject.AddComponent<ShiftedTextureImage>();
		stripes._image = stripes.gameObject.AddComponent<Image>();

		// Gift buttons on the start and end screens, each with its countdown label.
		Transform[] giftParents = { start.transform, gui.endScreen.transform };
		// Index 0 is the start screen's gift button and index 1 the end screen's, and freegifts
		// and freeGiftTimes share that index.
		gui.freegifts = new Button[giftParents.Length];
		gui.freeGiftTimes = new Text[giftParents.Length];
		for (int i = 0; i < giftParents.Length; i++) {
			RectTransform b = ui("GiftButton", giftParents[i]);
			gui.freegifts[i] = b.gameObject.AddComponent<Button>();
			b.gameObject.AddComponent<GiftButton>().tr = b;
			gui.freeGiftTimes[i] = text("GiftTime", b);
		}

		gui.moreStars = new MoreStarsButton[4];
		for (int i = 0; i < gui.moreStars.Length; i++) {
			MoreStarsButton msb = ui("MoreStarsPack" + i, moreStarsScreen.transform).gameObject.AddComponent<MoreStarsButton>();
			// The last pack is the video one: it has no price label.
			if (i < 3) {
				// Packs 0 to 2 map by cast to the ProductsConsumable values 0 to 2.
				msb.product = (ProductsConsumable)i;
				msb.price = text("Price", msb.transform);
			}
			gui.moreStars[i] = msb;
		}

		// These views are children of the canvas but are outside gui.screens.
		gui.noAds = view<View>("NoAds", canvas);
		gui.allLevels = view<View>("AllLevels", canvas);
		gui.shareScreen = view<ShareScreen>("ShareScreen", canvas);
		gui.shareScreen.scoreLabel = text("ShareScore", gui.shareScreen.transform);
		gui.shareScreen.levelObject = ui("ShareLevel", gui.shareScreen.transform).gameObject;
		gui.shareScreen.endlessObject = ui("ShareEndless", gui.shareScreen.transform).gameObject;

		gui.losujScreen = view<LosujScreen>("RandomizeScreen", canvas);
		gui.losujScreen.toRandom = ui("ToRandom", gui.losujScreen.transform);
		gui.losujScreen.startTr = ui("RandomStart", gui.losujScreen.transform);
		// The start and destination points sit 400 units to the left and right of the randomize
		// screen's centre.
		gui.losujScreen.startTr.anchoredPosition = new Vector2(-400f, 0f);
		gui.losujScreen.destTr = ui("RandomDest", gui.losujScreen.transform);
		gui.losujScreen.destTr.anchoredPosition = new Vector2(400f, 0f);
		gui.losujScreen.centerPos = ui("RandomCenter", gui.losujScreen.transform);

		// The bottom bar and the small leaderboards object are the two RectTransforms handed over
		// in toShiftBottom.
		gui.toShiftBottom = new RectTransform[] { ui("BottomBar", canvas), (RectTransform)gui.leaderboardsSmall.transform };
		return gui;
	}

	protected InGameScreen buildInGame(Transform canvas) {
		InGameScreen s = view<InGameScreen>("InGameScreen", canvas);
		s.scoreLabel = text("Score", s.transform);
		s.levelLabel = text("Level", s.transform);
		// AnimationInfo and the two finger views are views nested inside the in-game screen, so
		// each one starts hidden and 2000 units below its parent.
		s.animationInfo = view<View>("AnimationInfo", s.transform);
		s.palce = new View[] { view<View>("FingerLeft", s.transform), view<View>("FingerRight", s.transform) };
		s.levelText = loc("LEVEL", "POZIOM");
		s.endlessText = loc("TURBO", "TURBO");
		return s;
	}

	protected LevelCompletedScreen buildLevelCompleted(Transform canvas) {
		LevelCompletedScreen s = view<LevelCompletedScreen>("LevelCompletedScreen", canvas);
		s.levelCompetedNumber = text("LevelNumber", s.transform);
		s.starsNumber = text("Stars", s.transform);
		s.nextPos = ui("NextPos", s.transform);
		s.rotable = ui("Shine", s.transform);
		// The Shine transform is both the screen's rotable and the rt of its own Rotable.
		s.rotable.gameObject.AddComponent<Rotable>().rt = s.rotable;
		s.nextItemArrow = ui("NextArrow", s.transform).gameObject;
		s.allLevelsL = text("AllLevels", s.transform);
		s.levelTitle = loc("LEVEL", "POZIOM");
		s.allNormal = loc("ALL LEVELS PASSED!", "WSZYSTKIE POZIOMY!");
		s.allExtreme = loc("ALL MASTER LEVELS PASSED!", "WSZYSTKIE POZIOMY MISTRZA!");
		return s;
	}

	protected ProgressBar progress(string name, Transform parent) {
		ProgressBar p = ui(name, parent).gameObject.AddComponent<ProgressBar>();
		// The mask is 300 by 20 units.
		p.mask = ui("Mask", p.transform);
		p.mask.sizeDelta = new Vector2(300f, 20f);
		return p;
	}

	protected EndScreen buildEnd(Transform canvas) {
		EndScreen s = view<EndScreen>("EndScreen", canvas);
		s.scoreLabel = text("Score", s.transform);
		s.starsLabel = text("Stars", s.transform);
		s.progress = progress("Progress", s.transform);
		// The current and next level labels are children of the progress bar rather than of the
		// screen.
		s.levelCurrent = text("LevelCurrent", s.progress.transform);
		s.levelNext = text("LevelNext", s.progress.transform);
		s.bestScr = text("Best", s.transform);
		s.title = text("Title", s.transform);
		s.newHeroSign = hidden("NewHeroSign", s.transform);
		s.endlessShare = hidden("EndlessShare", s.transform);
		s.bestLoc = loc("BEST", "NAJLEPSZY");
		s.scoreLoc = loc("SCORE", "WYNIK");
		s.lvlLoc = loc("LEVEL", "POZIOM");
		s.endLoc = loc("END", "KONIEC");
		s.missingLoc = loc("MISSING THROWS", "BRAKUJACE RZUTY");
		return s;
	}

	protected MapScreen buildMap(Transform canvas) {
		MapScreen s = view<MapScreen>("MapScreen", canvas);
		Transform pages = ui("Pages", s.transform);
		s.normalPage = ui("NormalPage", pages);
		s.extremePage = ui("ExtremePage", pages);
		s.buttonsParent = ui("Buttons", s.transform);
		// Level buttons sit under a parent raised 200 units, and buttonPrefab is a template under
		// Prefabs.
		s.buttonsParent.anchoredPosition = new Vector2(0f, 200f);
		s.buttonPrefab = buildLevelButton();
		s.best = text("Best", s.transform);
		s.lockedEndless = ui("EndlessLocked", s.transform).gameObject;
		s.unlockedEndless = ui("EndlessUnlocked", s.transform).gameObject;
		s.normalTitle = text("NormalTitle", s.transform);
		s.extremeTitle = text("ExtremeTitle", s.transform);
		s.bestLoc = loc("BEST", "NAJLEPSZY");
		return s;
	}

	protected GameObject buildLevelButton() {
		RectTransform rt = ui("LevelButton", prefabs);
		LevelButton lb = rt.gameObject.AddComponent<LevelButton>();
		lb.levelNumber = new Text[] { text("Number", rt), text("NumberShadow", rt) };
		lb.levelLabel = text("Label", rt);
		lb.miniaturePos = ui("MiniaturePos", rt);
		// Locked buttons use an opaque mid-grey, and the level number has a second Text for its
		// shadow.
		lb.lockedColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		lb.unlockedObj = ui("Unlocked", rt).gameObject;
		lb.lockedObj = ui("Locked", rt).gameObject;
		return rt.gameObject;
	}

	protected ShopScreen buildShop(Transform canvas) {
		ShopScreen s = view<ShopScreen>("ShopScreen", canvas);
		s.heroName = text("HeroName", s.transform);
		s.heroNumber = text("HeroNumber", s.transform);
		s.unlockButton = ui("UnlockRandomButton", s.transform).gameObject;
		s.unlockByMoneyButton = ui("UnlockByMoneyButton", s.transform).gameObject;
		s.unlockByLikeButton = ui("UnlockByLikeButton", s.transform).gameObject;
		s.playButton = ui("PlayButton", s.transform).gameObject;
		// The price label is a child of the unlock-by-money button.
		s.heroPrice = text("HeroPrice", s.unlockByMoneyButton.transform);
		s.newHeroSign = hidden("NewHeroSign", s.transform);
		return s;
	}

	protected GiftScreen buildGift(Transform canvas) {
		GiftScreen s = view<GiftScreen>("GiftScreen", canvas);
		s.value = text("Value", s.transform);
		s.rct = (RectTransform)s.value.transform;
		// A SkeletonAnimation with no skeleton data assigned; outGift sits 300 units above GiftIn,
		// which stays at the screen's origin.
		s.skelet = obj("GiftBox", s.transform).AddComponent<SkeletonAnimation>();
		s.inGift = obj("GiftIn", s.transform).transform;
		s.outGift = obj("GiftOut", s.transform).transform;
		s.outGift.localPosition = new Vector3(0f, 300f, 0f);
		s.bottomButtons = view<View>("GiftButtons", s.transform);
		s.doubleButton = ui("DoubleButton", s.bottomButtons.transform).gameObject;
		return s;
	}

	protected ContinueScreen buildContinue(Transform canvas) {
		ContinueScreen s = view<ContinueScreen>("ContinueScreen", canvas);
		s.clockImage = ui("Clock", s.transform).gameObject.AddComponent<Image>();
		s.progress = progress("Progress", s.transform);
		s.stLev = text("LevelStart", s.transform);
		s.endLev = text("LevelEnd", s.transform);
		s.missTitle = text("Title", s.transform);
		s.score = text("Score", s.transform);
		s.forStars = ui("ContinueForStars", s.transform).gameObject;
		s.forFree = ui("ContinueForFree", s.transform).gameObject;
		s.freeconts = ui("UnlimitedContinues", s.transform).gameObject;
		s.missingLoc = loc("MISSING THROWS", "BRAKUJACE RZUTY");
		s.scoreLoc = loc("SCORE", "WYNIK");
		s.endLoc = loc("END", "KONIEC");
		return s;
	}

	protected PucharsScreen buildPuchars(Transform canvas) {
		PucharsScreen s = view<PucharsScreen>("PucharsScreen", canvas);
		s.totalScore = text("TotalThrows", s.transform);
		Array types = Enum.GetValues(typeof(PucharType));
		s.pucharObjects = new PucharButton[types.Length];
		for (int i = 0; i < types.Length; i++) {
			// One PucharButton per PucharType value in GetValues order, so pucharObjects[i] holds
			// the i-th value.
			PucharButton pb = ui("Puchar" + types.GetValue(i), s.transform).gameObject.AddComponent<PucharButton>();
			pb.pucharType = (PucharType)types.GetValue(i);
			pb.unlockedObj = ui("Reached", pb.transform).gameObject;
			pb.lockedObj = ui("NotReached", pb.transform).gameObject;
			s.pucharObjects[i] = pb;
		}
		return s;
	}

	protected OptionsScreen buildOptions(Transform canvas) {
		OptionsScreen s = view<OptionsScreen>("OptionsScreen", canvas);
		// Only English and Polish have flags, in that order.
		s.flags = new GameObject[] { ui("FlagEnglish", s.transform).gameObject, ui("FlagPolish", s.transform).gameObject };
		OptionType[] types = { OptionType.MUSIC, OptionType.SFX, OptionType.ADS_TRACKING };
		foreach (OptionType t in types) {
			// Each toggle is parented to the screen but not stored on it, so it is reached only
			// through the hierarchy.
			OptionsToggle tg = ui("Toggle" + t, s.transform).gameObject.AddComponent<OptionsToggle>();
			tg.optionType = t;
			tg.button = tg.gameObject.AddComponent<Button>();
			tg.images = new Image[] { ui("On", tg.transform).gameObject.AddComponent<Image>(), ui("Off", tg.transform).gameObject.AddComponent<Image>() };
		}
		return s;
	}
}
