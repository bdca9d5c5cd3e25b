// Builds the game's one scene in code, as the editor would have saved it: every behaviour of src/
// on its object, its fields wired, plain inspector values and blank placeholder art.
//
// Layout: screen 1200x900 (4:3 landscape). The main camera is orthographic, size 9, at (0, 7), so
// one world unit is 50 pixels: world x = (pixel x - 600) / 50, world y = pixel y / 50 - 2. The jelly
// top is at y 0, the zeppelin floats at y 15..16, the truck stands right of the win line (x 5.5).
// The NGUI root sits at the screen centre scaled 1/50, so UI positions below are pixels from the
// centre of the screen.
//
// Buttons (names for `click NAME`):
//   mainmenu: Play, Share            bottomButtons: Shop, NoAds        crosspromo: FreeStuff
//   dropdown: Options, Sound, Restore, RateUs, ShareApp, Leaderboards (iOS row hidden: OptionsIOS, SoundIOS)
//   shop: Select, BuyCoins, BuyMoney, UnlockAll, RemoveAds, ShopBack
//   score: Replay, Home, ScoreShare  scorebanner: RateNow, RateLater, RateNever, WatchVideo
//   beforeshop: GoShop, NoThanks     noads: NoAdsBuy, NoAdsClose
// Taps: the warm-up and the gift banner move on with a tap anywhere (ViewInputController), the
// surprise box opens and closes with taps (SurpriseBoxInput). AdsGUI's debug buttons are the
// 100x100 squares at GUI (50,50), (150,50), (50,150), (150,150) from the top left, i.e. tap
// (100, 800) interstitial, (200, 800) rewarded, (100, 700) banner on, (200, 700) banner off.
using System;
using System.Collections.Generic;
using UnityEngine;
using VN = ViewManager.ViewNames;

namespace Example
{
	/// <summary>
	/// Build fills the public fields that the runner reads afterwards: shopScroll for drag,
	/// gamePlayView, player and logic for show. The private fields hand references from one build
	/// step to a later one. Every field stays null until Build has run.
	/// </summary>
	public class SceneBuilder
	{
		/// <summary>
		/// With the main camera's orthographic size 9, the 900 px height spans 18 world units, so
		/// 900 / 18 = 50 px per unit. The 1200 px width then spans 24 units, x -12..12 around the
		/// camera.
		/// </summary>
		public const int ScreenWidth = 1200, ScreenHeight = 900;

		// Ball arcs: a piece falls from the zeppelin, bounces at y 0 on the jelly, then hops arcs of
		// length pi * period = 4 units (period 4/pi) until it passes the win line into the truck.
		const float Period = 4f / Mathf.PI, WinLine = 5.5f, DeathLine = -3f;

		/// <summary>
		/// Set by Managers, World, GamePlay and Shop in turn. The runner's show and drag commands
		/// dereference these, so they must not be used before Build.
		/// </summary>
		public ViewManager viewManager;
		public ButtonsController buttons;
		public CoreLogic logic;
		public PlayerController player;
		public GamePlayView gamePlayView;
		public UIScrollView shopScroll;

		/// <summary>
		/// Ui creates both. View&lt;T&gt; parents every view under viewRoot, so Ui must run before
		/// Views.
		/// </summary>
		GameObject uiRoot, viewRoot;
		/// <summary>
		/// Shop sets it and the NoAdsView button in Views targets it. The Shop call therefore has
		/// to stay above the no-ads block in Views.
		/// </summary>
		ShopView shopView;
		/// <summary>
		/// Score sets it and ScoreBanner assigns scoreView.scoreBannerView. Views calls Score
		/// before ScoreBanner for that reason.
		/// </summary>
		ScoreView scoreView;
		AudioManager audioManager;
		GameManager gameManager;
		ScoreManager scoreManager;
		PatternManager patternManager;
		ParticleManager particleManager;
		CandyManager candyManager;
		CharactersManager charactersManager;
		TutorialManager tutorialManager;
		FreeGiftManager freeGiftManager;
		/// <summary>
		/// World creates the halo sprite and WireManagers hands it to charactersManager.halo, two
		/// steps apart.
		/// </summary>
		GameObject halo;

		/// <summary>
		/// Both tables have 12 entries, one per car. Index i is carousel slot i in Shop and the car
		/// named by the gift in SurpriseBox (CarNames[BoughtTypes.EXTRACHAR]).
		/// </summary>
		static readonly string[] CarNames = { "Classic", "Cherry", "Lemon", "Mint", "Blueberry", "Grape", "Peach", "Lime", "Cocoa", "Bubblegum", "Caramel", "Angel" };
		/// <summary>
		/// Shop gives the view a Clone of this array. Changes the view makes to its prices cannot
		/// reach the static table, and a second SceneBuilder starts from the same values.
		/// </summary>
		static readonly int[] CarPrices = { 0, 50, 100, 150, 200, 300, 400, 500, 600, 750, 900, 1200 };

		/// <summary>
		/// Each step relies on objects made by earlier ones. World writes logic.car and
		/// gameManager.jellyCar, so it needs Managers. Patterns needs patternManager. Ui writes
		/// viewManager.rootFolder. Views wires buttons to buttons, shopView, scoreManager and
		/// tutorialManager. WireManagers needs halo, player and gamePlayView.
		/// </summary>
		public void Build()
		{
			// The screen size is set before any camera or UI exists, so everything built
			// afterwards sees the 1200x900 layout the pixel positions below assume.
			Host.SetScreen(ScreenWidth, ScreenHeight);
			Cameras();
			Managers();          // before the views: their OnEnable at load uses AudioManager and CoreLogic
			World();
			Patterns();
			Ui();
			Views();
			WireManagers();
		}

		// ---------------------------------------------------------------- helpers

		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			// With no parent the object is a root and (x, y, z) are world coordinates. With a
			// parent they are local to it.
			var go = new GameObject(name);
			// worldPositionStays false keeps the fresh object's zero local transform under the
			// parent. The next line then places it in the parent's space, e.g. a UI label at
			// (-450, 425) in pixels under the 1/50-scaled root.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// Adding a component the object already has (a RequireComponent dependency or an earlier
		/// call) would give it a second copy. Returning the existing one keeps each kind unique per
		/// object.
		/// </summary>
		static T Add<T>(GameObject go) where T : Component
		{
			T c = go.GetComponent<T>();     // RequireComponent may have added it already
			return c != null ? c : go.AddComponent<T>();
		}

		/// <summary>
		/// Placeholder art: each sprite is named after its object, so the names printed by show
		/// match the assets they stand for.
		/// </summary>
		static Sprite Spr(string name) => new Sprite(name);
		static Sprite[] Sprites(string name, int n) { var s = new Sprite[n]; for (int i = 0; i < n; i++) s[i] = Spr(name + i); return s; }
		/// <summary>
		/// Clips default to 0.5 s. Callers pass longer lengths where timing matters, e.g. gameOver
		/// at 1.5 s and music at 180 s.
		/// </summary>
		static AudioClip Clip(string name, float length = 0.5f) => new AudioClip(name, length);
		static Color Rgb(float r, float g, float b, float a = 1f) => new Color(r, g, b, a);

		/// <summary>A curve through (time, value) pairs.</summary>
		static AnimationCurve Curve(params float[] tv)
		{
			// Integer division drops an unpaired last value. Curve(0, 1, 0.5f, 1.3f, 1, 1) gives
			// three keys: (0, 1), (0.5, 1.3) and (1, 1).
			var keys = new Keyframe[tv.Length / 2];
			for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
			return new AnimationCurve(keys);
		}

		static SpriteRenderer SpriteObj(string name, GameObject parent, float x, float y, float z = 0)
		{
			// Add is used even on a fresh object, so a SpriteRenderer required by another
			// component is never duplicated.
			var r = Add<SpriteRenderer>(Obj(name, parent, x, y, z));
			r.sprite = Spr(name);
			return r;
		}

		static UILabel Label(string name, GameObject parent, float x, float y, string text)
		{
			var l = Add<UILabel>(Obj(name, parent, x, y));
			l.text = text;
			return l;
		}

		/// <summary>
		/// Left at 0, 0 the sprite sits on its parent's origin. The shop's black overlays and the
		/// gift car's parts rely on this to stack over their parent sprite.
		/// </summary>
		static UI2DSprite Sprite2D(string name, GameObject parent, float x = 0, float y = 0)
		{
			var s = Add<UI2DSprite>(Obj(name, parent, x, y));
			s.sprite2D = Spr(name);
			return s;
		}

		/// <summary>An NGUI button whose onClick calls target.method, as the inspector wires it.</summary>
		static UIButton Button(string name, GameObject parent, float x, float y, MonoBehaviour target, string method)
		{
			// The method is named by string, as the inspector stores it. A misspelt name fails
			// only when the button is clicked, not here.
			var b = ButtonObj(name, parent, x, y);
			b.onClick.Add(new EventDelegate(target, method));
			return b;
		}

		/// <summary>A button whose action takes a parameter (the inspector's EventDelegate parameter).</summary>
		static UIButton Button(string name, GameObject parent, float x, float y, EventDelegate.Callback action)
		{
			// The callback is a closure, so values such as the view passed to Go are captured when
			// the button is built.
			var b = ButtonObj(name, parent, x, y);
			b.onClick.Add(new EventDelegate(action));
			return b;
		}

		static UIButton ButtonObj(string name, GameObject parent, float x, float y)
		{
			// Every button is a UI2DSprite with a UIButton on the same object. That makes the
			// runner's Visible check use the widget, and the object name is the one `click NAME`
			// looks up.
			var go = Sprite2D(name, parent, x, y).gameObject;
			return Add<UIButton>(go);
		}

		/// <summary>Adds the click pulse that GUIButtonEvents plays on the button.</summary>
		static void Pulse(UIButton b)
		{
			// The pulse scales 1 -> 1.15 in 0.1 s. Scale resets the button's localScale to
			// Vector3.one, which leaves a button at rest unchanged.
			var events = Add<GUIButtonEvents>(b.gameObject);
			events.onClickTweens = new UITweener[] { Scale(b.gameObject, Vector3.one, new Vector3(1.15f, 1.15f, 1f), 0.1f) };
		}

		/// <summary>A tween that waits to be played (disabled, at its start).</summary>
		static TweenScale Scale(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0)
		{
			// A tween created disabled does nothing until something enables or plays it.
			var t = go.AddComponent<TweenScale>();
			t.from = from; t.to = to; t.duration = duration; t.delay = delay; t.enabled = false;
			// The object is put at the tween's start at once. A panel whose tween starts at
			// Vector3.zero stays hidden until played, and the runner's Visible treats scales under
			// 1e-5 as off screen.
			go.transform.localScale = from;
			return t;
		}

		static TweenAlpha Alpha(GameObject go, float from, float to, float duration, float delay = 0)
		{
			// Unlike Scale, this does not apply the start value. The widget keeps its current
			// alpha until the tween runs.
			var t = go.AddComponent<TweenAlpha>();
			t.from = from; t.to = to; t.duration = duration; t.delay = delay; t.enabled = false;
			return t;
		}

		static TweenPosition Move(GameObject go, Vector3 from, Vector3 to, float duration)
		{
			// The start position is not applied here either. The object stays where Obj placed it
			// until the tween plays, e.g. the rate-us banner waits at y -330 although its tween
			// starts at -600.
			var t = go.AddComponent<TweenPosition>();
			t.from = from; t.to = to; t.duration = duration; t.enabled = false;
			return t;
		}

		static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);

		/// <summary>
		/// Every view is parented under viewRoot and flagged inGame. An empty compatible list
		/// arrives as an empty array, not null.
		/// </summary>
		T View<T>(string name, VN viewName, VN next, params VN[] compatible) where T : View
		{
			var v = Add<T>(Obj(name, viewRoot));
			v.viewName = viewName;
			v.inGame = true;
			v.nextDefaultView = next;
			v.compatibleViews = compatible;
			return v;
		}

		/// <summary>A button that switches to a view (ButtonsController.ActivateView with its parameter).</summary>
		void Go(string name, GameObject parent, float x, float y, VN view)
		{
			// The lambda reads the buttons field at click time. Managers has already set it, so
			// the captured view is passed to ActivateView.
			Pulse(Button(name, parent, x, y, () => buttons.ActivateView(view)));
		}

		static ParticleSystem Particles(string name, GameObject parent)
		{
			return Add<ParticleSystem>(Obj(name, parent));
		}

		// ---------------------------------------------------------------- cameras

		void Cameras()
		{
			// At (0, 7) with size 9 the camera shows y -2..16 and x -12..12. That frame gives the
			// pixel mapping world x = (px - 600) / 50 and world y = px / 50 - 2.
			var main = Obj("Main Camera", null, 0, 7, -10);
			main.tag = "MainCamera";
			var cam = Add<Camera>(main);
			cam.orthographic = true;
			cam.orthographicSize = 9f;
			var shake = Add<CameraShake>(main);
			shake.maxDisplacement = new Vector2(0.2f, 0.2f);
			shake.speedDisplacement = new Vector2(4f, 4f);
			shake.shakeDuration = 0.4f;
			shake.shakeClip = Clip("shake");
			Add<CamController>(main);

			// It uses the same position and size as the main camera, so both frame the same area.
			// Depth 1 draws it after the main camera's default depth 0.
			var gameplay = Obj("GameplayCamera", null, 0, 7, -10);
			var gcam = Add<Camera>(gameplay);
			gcam.orthographic = true;
			gcam.orthographicSize = 9f;
			gcam.depth = 1;
			Add<GamePlayScreen>(gameplay).screenBounds = new ScreenBounds();
		}

		// ---------------------------------------------------------------- managers

		void Managers()
		{
			// The three sources loop. Music runs 180 s, the night ambience 60 s and the engine 2
			// s.
			var audio = Obj("AudioManager");
			audioManager = Add<AudioManager>(audio);
			audioManager.sourceMusic = Source("Music", audio, 180f, true);
			audioManager.nightSound = Source("NightSound", audio, 60f, true);
			audioManager.engine = Source("Engine", audio, 2f, true);
			audioManager.sourceMusicVolume = 0.6f;

			Add<AppEventHandler>(Obj("AppEventHandler"));

			gameManager = Add<GameManager>(Obj("GameManager"));
			gameManager.ballsToLose = 3;
			gameManager.bounceAudio = Clip("bounce");
			gameManager.coinAudio = Clip("coin");
			gameManager.candySmash = Clip("candySmash");
			gameManager.coinSmash = Clip("coinSmash");
			gameManager.goAudio = Clip("go");
			gameManager.gameOverAudio = Clip("gameOver", 1.5f);

			var core = Obj("CoreLogic");
			logic = Add<CoreLogic>(core);
			logic.timeToCloseIfLose = 3f;    // the game-over text shows for 2.5 s
			logic.timeToCloseIfWin = 2f;
			logic.timeToStartPlaying = 3f;   // the car drives in for 2 + 1 s
			logic.timeAfterPause = 1f;
			logic.timeAfterContinueForFree = 1f;
			// With no free continue, continue-for-free is off for every round.
			logic.hasContinueForFree = false;
			Add<DemoInput>(core);

			patternManager = Add<PatternManager>(Obj("PatternManager"));
			// These counts match the patterns that Patterns builds: Tutorial 2, Easy 3, Medium 2
			// plus CoinsEasy 2 and CoinsHard 1 under other tags, Hard 2 and VeryHard 1.
			patternManager.numTutorialPatterns = 2;
			patternManager.numEasyPatterns = 3;
			patternManager.numMediumPatterns = 3;
			patternManager.numHardPatterns = 3;
			// These are the same constants that set each ball's arc in Pattern, so the limits and
			// the arcs agree: win line x 5.5, death line y -3.
			patternManager.yDeathLine = DeathLine;
			patternManager.xWinLine = WinLine;

			scoreManager = Add<ScoreManager>(Obj("ScoreManager"));
			particleManager = Add<ParticleManager>(Obj("ParticleManager"));
			candyManager = Add<CandyManager>(Obj("CandyManager"));
			charactersManager = Add<CharactersManager>(Obj("CharactersManager"));
			tutorialManager = Add<TutorialManager>(Obj("TutorialManager"));
			freeGiftManager = Add<FreeGiftManager>(Obj("FreeGiftManager"));
			freeGiftManager.timeBetweenNextGift = new[] { 0, 120, 600, 3600 };   // seconds, by gift index
			Add<RateUsManager>(Obj("RateUsManager"));
			Add<InputController>(Obj("InputController"));
			// Scores under 10 are not recorded.
			Add<RecordScoreController>(Obj("RecordScoreController")).minScoreToRecord = 10;

			// ViewManager and ButtonsController share one object. buttons.ActivateView in Go and
			// ActivateLastView in the back buttons act on this manager's views.
			var vm = Obj("ViewManager");
			viewManager = Add<ViewManager>(vm);
			buttons = Add<ButtonsController>(vm);
			// The main menu is the first view. The warm-up view leads there with a tap.
			viewManager.firstView = VN.mainmenu;
		}

		static AudioSource Source(string name, GameObject parent, float length, bool loop)
		{
			var s = Add<AudioSource>(Obj(name, parent));
			s.clip = Clip(name, length);
			s.loop = loop;
			return s;
		}

		// ---------------------------------------------------------------- world

		void World()
		{
			// The player: its jelly mesh carries the car's texture; the collider is the bounce surface.
			var car = Obj("Player", null, -13f, -1f);
			// The collider is 3 x 1 and offset 0.5 up from the car at y -1. Its centre is at -0.5
			// and its top at 0, which is the jelly top the ball arcs bounce on.
			Add<MeshFilter>(car);
			var mesh = Add<MeshRenderer>(car);
			mesh.material = new Material();
			var jelly = Add<Jelly>(car);
			// A 3 x 5 grid over a 3 x 2 body. k, c and force are the jelly's own spring settings.
			jelly.rows = 3; jelly.columns = 5; jelly.width = 3f; jelly.height = 2f;
			jelly.k = 10f; jelly.c = 1f; jelly.force = 200f;
			var box = Add<BoxCollider2D>(car);
			box.size = new Vector2(3f, 1f);
			box.offset = new Vector2(0.05f, 0.5f);
			player = Add<PlayerController>(car);
			player.carMeshRenderer = mesh;
			player.leftWheelSprite = SpriteObj("LeftWheel", car, -1f, -1.2f);
			player.rightWheelSprite = SpriteObj("RightWheel", car, 1f, -1.2f);
			player.leftWheelPosition = player.leftWheelSprite.transform;
			player.rightWheelPosition = player.rightWheelSprite.transform;
			player.hornAudio = Clip("horn");
			player.collid = box;
			// The car starts at x -13, one unit left of the visible x -12. This drive-in plus 1 s
			// more fits inside the 3 s timeToStartPlaying set in Managers.
			player.appearTime = 2f;
			Add<InputManager>(car).speed = 10f;
			Add<ShadowRattle>(SpriteObj("Shadow", car, 0, -1.6f).gameObject).intervale = 0.2f;
			logic.car = car;
			gameManager.jellyCar = jelly;

			// Starts at x -15, off screen. Halo.player and delay tie it to the car.
			halo = SpriteObj("Halo", null, -15f, 0.3f).gameObject;
			var h = Add<Halo>(halo);
			h.player = car;
			h.delay = 0.06f;

			// Zeppelin: waits above the screen until a round brings it down to y 15.5.
			var zep = SpriteObj("Zeppelin", null, 0, 22f).gameObject;
			// Placed at y 22, above the camera's top edge at 16. A round moves it into view.
			var zeppelin = Add<Zeppelin>(zep);
			zeppelin.pipeAnim = Pipe(zep, true);
			zeppelin.candyAudio = Clip("popCandy");
			zeppelin.coinAudio = Clip("popCoin");
			Add<Rattle>(SpriteObj("Propeller", zep, -3f, 0).gameObject).boundary = 0.1f;
			var crank = Add<Crank>(SpriteObj("Crank", zep, 1.5f, -0.5f).gameObject);
			crank.frames = Sprites("crank", 4);

			// Truck: waits right of the screen until a round brings it to the win line.
			var trk = SpriteObj("Truck", null, 15f, -0.5f).gameObject;
			// Placed at x 15, beyond the right edge at 12.
			var truck = Add<Truck>(trk);
			truck.pipeAnim = Pipe(trk, false);
			truck.textAnim = ComboText("TruckText", trk, new[] { "Sweet!", "Great!", "Yummy!", "Perfect!" });
			truck.textAnim2 = ComboText("ComboText", trk, new[] { "Combo!" });
			truck.candyAudio = Clip("truckCandy");
			truck.coinAudio = Clip("truckCoin");
			truck.wooAudio = Clip("woo");
			Add<Rattle>(SpriteObj("TruckBody", trk, 0, 0.5f).gameObject).delay = 0.5f;
			Add<ArrowLight>(SpriteObj("ArrowLight", trk, -1.5f, 2f).gameObject);

			Background();
		}

		/// <summary>
		/// The zeppelin's pipe hangs 1.5 below its body and the truck's sits 1.5 above. Both curves
		/// start and end at 1 and peak at mid-time: x widens to 1.3 while y squashes to 0.8.
		/// </summary>
		static PipeAnimation Pipe(GameObject parent, bool zeppelin)
		{
			var pipe = Add<PipeAnimation>(SpriteObj("Pipe", parent, 0, zeppelin ? -1.5f : 1.5f).gameObject);
			pipe.animX = Curve(0, 1, 0.5f, 1.3f, 1, 1);
			pipe.animY = Curve(0, 1, 0.5f, 0.8f, 1, 1);
			pipe.speed = 4f;
			pipe.zeppelin = zeppelin;
			return pipe;
		}

		static TextAnimation ComboText(string name, GameObject parent, string[] messages)
		{
			var go = Obj(name, parent, 0, 3f);
			Add<TextMesh>(go);
			// The text starts hidden. The runner's show lists a TextMesh only when its
			// MeshRenderer is enabled, so no combo text appears there until the animation turns it
			// on.
			Add<MeshRenderer>(go).enabled = false;
			var t = Add<TextAnimation>(go);
			t.animX = Curve(0, 0, 0.5f, 1.2f, 1, 1);
			t.animY = Curve(0, 0, 0.5f, 1.2f, 1, 1);
			// The text rises from height 3 to 3.5 over the curve.
			t.animHeigth = Curve(0, 3f, 1, 3.5f);
			t.speed = 2f;
			t.color = new[] { Rgb(1, 0.8f, 0.2f), Rgb(1, 0.4f, 0.7f), Rgb(0.5f, 1, 0.5f) };
			t.message = messages;
			return t;
		}

		void Background()
		{
			// At z 20 it is well behind the z 0 world. Children are offset from y 7, so Hills1 at
			// -6 is at world y 1.
			var bg = Obj("Background", null, 0, 7f, 20f);
			var sky = Add<BackgroundColor>(SpriteObj("Sky", bg, 0, 0).gameObject);
			sky.sun = SpriteObj("Sun", bg, -12f, 0).gameObject;
			// The sun travels between x -12 and 12, the two screen edges.
			sky.xSun = new[] { -12f, 12f };
			sky.scaleSun = 1.5f;
			sky.moon = SpriteObj("Moon", bg, 8f, 7f);
			// The moon and stars start fully transparent.
			sky.moon.color = Rgb(1, 1, 1, 0);
			sky.stars = new[] { SpriteObj("Star0", bg, -8f, 8f), SpriteObj("Star1", bg, -2f, 7.5f), SpriteObj("Star2", bg, 5f, 8.5f) };
			foreach (var s in sky.stars) s.color = Rgb(1, 1, 1, 0);
			sky.spriteBackground1 = new[] { SpriteObj("Hills1", bg, 0, -6f) };
			sky.spriteBackground2 = new[] { SpriteObj("Hills2", bg, 0, -5f) };
			sky.spriteBackground3 = new[] { SpriteObj("Hills3", bg, 0, -4f) };
			sky.spriteBackground4 = new[] { SpriteObj("Hills4", bg, 0, -3f) };
			sky.spriteClouds = new[] { SpriteObj("Cloud0", bg, -6f, 5f), SpriteObj("Cloud1", bg, 6f, 6f) };
			sky.spriteCloudShadows = new[] { SpriteObj("CloudShadow0", bg, -6f, 4.8f), SpriteObj("CloudShadow1", bg, 6f, 5.8f) };
			// Clouds scroll at 0.5 per second. The 24-unit tile size matches the 24-unit screen
			// width.
			foreach (var c in sky.spriteClouds) { var s = Add<BackgroundScroller>(c.gameObject); s.scrollSpeed = 0.5f; s.tileSize = 24f; }
			sky.materialSky = new Material();
			sky.timeTaken = 20f;
			// sprite order: hills 1-4, clouds, cloud shadows, sky bottom, sky top
			sky.morningColors = Palette(0.55f, 0.85f, 1f);
			sky.middayColors = Palette(0.45f, 0.75f, 1f);
			sky.afternoonColors = Palette(1f, 0.6f, 0.4f);
			sky.nightColors = Palette(0.1f, 0.12f, 0.3f);

			Add<RotateWithBoundary>(SpriteObj("Windmill", bg, -9f, -2f).gameObject).boundary = 30f;   // swings +-30 (its turn checks want under 60)
			Add<Rattle>(SpriteObj("Balloon", bg, 9f, 3f).gameObject).intervale = 0.8f;
			var gear = Add<GUIRotate>(SpriteObj("Gear", bg, -10f, -4f).gameObject);
			gear.rotationSpeed = 45f;
			gear.rotationType = RotationType.Type.Pitch_Z;
			var shine = Add<ShineAnimation>(SpriteObj("Shine", bg, -4f, -4f).gameObject);
			shine.disabledTime = 3;
			shine.displacement = V(8f, 0);
			shine.displacementSpeed = 3f;
			var coin = Add<CoinRotation>(SpriteObj("CoinSign", bg, 10f, -3f).gameObject);
			coin.frames = Sprites("coin", 6);
			coin.intervale = 0.08f;
		}

		/// <summary>
		/// Eight colours, one per sprite slot listed above. The base colour is scaled by k = 0.6 +
		/// 0.05 i, so k runs from 0.6 to 0.95. For the night base (0.1, 0.12, 0.3), slot 7 gets
		/// (0.095, 0.114, 0.285).
		/// </summary>
		static Color[] Palette(float r, float g, float b)
		{
			var c = new Color[8];
			for (int i = 0; i < 8; i++) { float k = 0.6f + 0.05f * i; c[i] = Rgb(r * k, g * k, b * k); }
			return c;
		}

		// ---------------------------------------------------------------- pieces

		// Each piece: kind ('c' candy, 'o' coin, 'l' extra life), its x (where the zeppelin drops
		// it) and its delay (the zeppelin moves there during the first half). From x, a piece
		// bounced on the jelly lands 4, 8, ... units further right; past x 5.5 it drops into the
		// truck. So a piece dropped at -2 wants the car at -2, then at 2; one dropped at 2 only at 2.
		void Patterns()
		{
			// Each call is (group, speed, amplitude, then kind, x, delay triples). Following the
			// arcs above, a medium coin-free piece at -4 wants the car at -4, then 0, then 4. The
			// next hop would land at 8, past 5.5, so it drops into the truck.
			var pm = patternManager.gameObject;
			var tutorial = Group(pm, "Tutorial");
			Pattern(tutorial, 2.5f, 5f, "c", -2f, 2f);
			Pattern(tutorial, 2.5f, 5f, "c", 2f, 2f);

			var coinsEasy = Group(pm, "CoinsEasy");
			Pattern(coinsEasy, 2.5f, 5f, "o", -2f, 2f, "o", 2f, 1.5f, "o", -2f, 1.5f);
			Pattern(coinsEasy, 2.5f, 5f, "o", 2f, 2f, "o", -2f, 1.5f, "o", 2f, 1.5f);

			var easy = Group(pm, "Easy");
			Pattern(easy, 2.5f, 5f, "c", -2f, 2f, "c", 2f, 2f);
			Pattern(easy, 2.5f, 5f, "c", 2f, 2f, "l", -2f, 2f);
			Pattern(easy, 2.5f, 5f, "c", 0f, 2f, "c", -2f, 2f);

			var medium = Group(pm, "Medium");
			Pattern(medium, 3f, 5f, "c", -2f, 1.6f, "c", 2f, 1.6f, "c", 0f, 1.6f);
			Pattern(medium, 3f, 5f, "c", -4f, 1.6f, "l", 0f, 1.6f, "c", 2f, 1.6f);

			var coinsHard = Group(pm, "CoinsHard");
			Pattern(coinsHard, 3f, 5f, "o", -4f, 1.2f, "o", -2f, 1.2f, "o", 0f, 1.2f, "o", 2f, 1.2f);

			var hard = Group(pm, "Hard");
			Pattern(hard, 3.5f, 4.5f, "c", -4f, 1.4f, "c", 0f, 1.4f, "c", -2f, 1.4f, "c", 2f, 1.4f);
			Pattern(hard, 3.5f, 4.5f, "c", 2f, 1.4f, "c", -2f, 1.4f, "l", 0f, 1.4f, "c", -4f, 1.4f);

			var veryHard = Group(pm, "VeryHard");
			// The hardest pattern holds five pieces, two of them dropped at x 2.
			Pattern(veryHard, 4f, 4f, "c", -4f, 1.2f, "c", 2f, 1.2f, "c", -2f, 1.2f, "c", 0f, 1.2f, "c", 2f, 1.2f);
		}

		/// <summary>
		/// Name and tag are the same string, so each group is found both by name and by tag.
		/// </summary>
		static GameObject Group(GameObject parent, string tag)
		{
			var g = Obj(tag, parent);
			g.tag = tag;
			return g;
		}

		/// <summary>A Pattern child holding its balls: (kind, x, delay) triples after speed and amplitude.</summary>
		void Pattern(GameObject group, float speed, float amplitude, params object[] balls)
		{
			// Children are numbered by how many the group already has: the Easy group holds Easy0,
			// Easy1 and Easy2.
			var p = Obj(group.name + group.transform.childCount, group);
			Add<Pattern>(p);
			// The array is read in steps of three, so its length must be a multiple of three after
			// speed and amplitude.
			for (int i = 0; i < balls.Length; i += 3)
			{
				string kind = (string)balls[i];
				var go = Obj(kind == "o" ? "Coin" : kind == "l" ? "ExtraLife" : "Candy", p);
				// Pieces start inactive inside their pattern.
				go.SetActive(false);
				Add<SpriteRenderer>(go).sprite = Spr(go.name);
				var ball = Add<Ball>(go);
				ball.amplitude = amplitude;
				ball.period = Period;
				ball.speed = speed;
				// Convert.ToSingle accepts any boxed number, so an int written without f works
				// like a float.
				ball.initialX = Convert.ToSingle(balls[i + 1]);
				ball.delay = Convert.ToSingle(balls[i + 2]);
				ball.coin = kind == "o";
				ball.extraLife = kind == "l";
				if (ball.coin)
				{
					// Coins flip through six frames at 0.08 s, the same animation as the coin sign
					// in the background.
					var rot = Add<CoinRotation>(go);
					rot.frames = Sprites("coin", 6);
					rot.intervale = 0.08f;
				}
				// The extra life pulses to 1.25 at mid-time and back to 1.
				if (ball.extraLife) Add<ExtraLife>(go).anim = Curve(0, 1, 0.5f, 1.25f, 1, 1);
			}
		}

		// ---------------------------------------------------------------- UI outside the views

		void Ui()
		{
			// The root sits at the camera centre (0, 7) and is scaled 1/50. One UI unit is one
			// pixel from the screen centre, so (-450, 425) lands at world (-9, 15.5).
			uiRoot = Obj("UI Root", null, 0, 7f, 0);
			uiRoot.transform.localScale = V(1 / 50f, 1 / 50f, 1 / 50f);
			Add<SkipMasking>(uiRoot);
			Add<GameStateLabels>(Label("StateLabel", uiRoot, -450, 425, "State: nogame").gameObject);
			Add<GUIBuildVersion>(Label("BuildVersion", uiRoot, 480, -430, "build 1").gameObject);
			Add<FPSDisplay>(Obj("FPS", uiRoot, 480, 430));
			Add<AdsGUI>(Obj("AdsGUI", uiRoot));
			viewRoot = Obj("Views", uiRoot);
			// The view manager finds its views under this object, the same one that View<T>
			// parents them to.
			viewManager.rootFolder = viewRoot;
		}

		// ---------------------------------------------------------------- views (enum order)

		void Views()
		{
			// One click clip is shared by both tap-anywhere views.
			var clickClip = Clip("click", 0.2f);

			// warm-up: shown the first time only; a tap anywhere goes on to the main menu
			var warm = View<WarmUpView>("WarmUpView", VN.warmup, VN.mainmenu);
			// With onlyFirstTime it is shown the first time only. After that the main menu is
			// reached directly.
			warm.onlyFirstTime = true;
			Label("WarmUpText", warm.gameObject, 0, 100, "Bounce the candies into the truck!");
			Label("TapToStart", warm.gameObject, 0, -150, "Tap to start");
			var warmInput = Add<ViewInputController>(warm.gameObject);
			warmInput.useDefaultView = true;
			warmInput.audioClip = clickClip;

			var menu = View<MainMenuView>("MainMenuView", VN.mainmenu, VN.gameplay);
			menu.mediaMessage = new[] { "I am bouncing candies into a truck with my jelly car!", "Catch the candies with your jelly car!" };
			Label("Title", menu.gameObject, 0, 250, "BOUNCE THE CANDIES");
			Go("Play", menu.gameObject, 0, 0, VN.gameplay);
			Pulse(Button("Share", menu.gameObject, -450, -350, menu, "ShareMedia"));

			GamePlay();
			Shop();
			Score();
			DropDowns();

			var promo = View<CrossPromoView>("CrossPromoView", VN.crosspromo, VN.mainmenu, VN.mainmenu);
			// ButtonObj is used rather than Button because the click target is the
			// NGUIFreeStuffButtons added to the same object. The delegate is added once that
			// component exists.
			var free = ButtonObj("FreeStuff", promo.gameObject, -520, 380);
			var stuff = Add<NGUIFreeStuffButtons>(free.gameObject);
			stuff.AndroidWebToOpen = "https://example.com/free-stuff";
			stuff.IosWebToOpen = "https://example.com/free-stuff";
			stuff.AndroidUriToOpen = "market://details?id=com.example.freestuff";
			stuff.IosUriToOpen = "freestuff://open";
			stuff.SchemeiOSToTest = "freestuff://";
			stuff.SchemeAndroidToTest = "com.example.freestuff";
			free.onClick.Add(new EventDelegate(stuff, "OpenURL"));

			SurpriseBox();
			ScoreBanner();

			// gift banner: a tap anywhere opens the surprise box
			var giftBanner = View<SurpriseBoxBannerView>("SurpriseBoxBannerView", VN.beforesurprisebox, VN.surprisebox);
			var giftPanel = Obj("GiftBanner", giftBanner.gameObject);
			// The panel starts at scale zero, so the banner's text is hidden until initAnim plays.
			giftBanner.initAnim = Scale(giftPanel, Vector3.zero, Vector3.one, 0.3f);
			Label("GiftBannerText", giftPanel, 0, 50, "A free gift is waiting for you!");
			Label("GiftBannerTap", giftPanel, 0, -100, "Tap to open it");
			var giftInput = Add<ViewInputController>(giftBanner.gameObject);
			giftInput.useDefaultView = true;
			giftInput.audioClip = clickClip;

			var shopBanner = View<ShopBannerView>("ShopBannerView", VN.beforeshop, VN.shop);
			var shopPanel = Obj("ShopBanner", shopBanner.gameObject);
			shopBanner.initAnim = Scale(shopPanel, Vector3.zero, Vector3.one, 0.3f);
			Label("ShopBannerText", shopPanel, 0, 100, "You have enough coins for a new car!");
			Go("GoShop", shopPanel, -150, -100, VN.shop);
			Go("NoThanks", shopPanel, 150, -100, VN.score);

			var noAds = View<NoAdsView>("NoAdsView", VN.noads, VN.mainmenu);
			Label("NoAdsText", noAds.gameObject, 0, 100, "Remove the ads for good");
			// shopView was set by Shop earlier in this method. Moving this block above Shop()
			// would wire the button to null.
			Pulse(Button("NoAdsBuy", noAds.gameObject, -150, -100, shopView, "TryToRemoveAds"));
			Pulse(Button("NoAdsClose", noAds.gameObject, 150, -100, buttons, "ActivateLastView"));

			var coins = View<CoinsView>("CoinsView", VN.coins, VN.mainmenu, VN.mainmenu);
			Sprite2D("CoinsIcon", coins.gameObject, -520, 300);
			coins.totalCoins = Label("CoinsTotal", coins.gameObject, -450, 300, "0");

			// The bottom buttons may stay with the main menu and the score view.
			var bottom = View<BottomButtonView>("BottomButtonView", VN.bottomButtons, VN.mainmenu, VN.mainmenu, VN.score);
			Go("Shop", bottom.gameObject, -150, -350, VN.shop);
			Go("NoAds", bottom.gameObject, 150, -350, VN.noads);
		}

		void GamePlay()
		{
			// After gameplay the score view is the default next view.
			var view = View<GamePlayView>("GamePlayView", VN.gameplay, VN.score);
			gamePlayView = view;
			var v = view.gameObject;

			// score UI: appears (scale 0 -> 1) when a round starts, or when the tutorial ends
			var panel = Obj("ScorePanel", v, 0, 380);
			// The score panel starts at scale zero, and every life, label and icon under it is
			// hidden with it until guiAppears plays.
			scoreManager.guiAppears = new UITweener[] { Scale(panel, Vector3.zero, Vector3.one, 0.5f) };
			scoreManager.guiScore = Label("ScoreLabel", panel, 0, 0, "0");
			scoreManager.coinSprite = Sprite2D("CoinIcon", panel, 200, 0);
			scoreManager.guiCoins = Label("CoinsLabel", panel, 260, 0, "0");
			var lives = new UI2DSprite[3];
			// Each life sits in its own slot at x -420, -350 and -280, offset (3, -4) inside it.
			// Life sprites can then move or scale while the slot stays put.
			for (int i = 0; i < 3; i++) lives[i] = Sprite2D("Life" + (i + 1), Obj("LifeSlot" + (i + 1), panel, -420 + 70 * i, 0), 3, -4);
			view.lifeSprites = lives;
			// View and score manager share one array. The runner's lives count is the number of
			// these that are visible.
			scoreManager.lifeSprites = lives;
			scoreManager.scaleCoin = Curve(0, 1, 0.5f, 1.5f, 1, 1);
			scoreManager.lifeLostX = Curve(0, 0, 1, 1);
			scoreManager.lifeLostY = Curve(0, 0, 0.3f, 0.5f, 1, -1);
			scoreManager.lifeLostScale = Curve(0, 1, 1, 0);
			scoreManager.lifeGainedScale = Curve(0, 0, 0.7f, 1.3f, 1, 1);

			// tutorial
			var tm = tutorialManager;
			tm.boxSprite = Sprite2D("TutorialBox", v, 0, 230).gameObject;
			tm.step1Hand = Sprite2D("Hand1", v, 0, -100).gameObject;
			tm.step2Hand = Sprite2D("Hand2", v, 0, -100).gameObject;
			string[] steps = { "Touch the screen to drive", "Drive to the far left and the far right", "Bounce the candies into the truck!", "Well done!" };
			tm.stepsText = new GameObject[4];
			// All four step texts stack at the same spot, y 250.
			for (int i = 0; i < 4; i++) tm.stepsText[i] = Label("TutorialStep" + (i + 1), v, 0, 250, steps[i]).gameObject;
			tm.leftArrow = Sprite2D("LeftArrow", v, -450, 0).gameObject;
			tm.rightArrow = Sprite2D("RightArrow", v, 450, 0).gameObject;
			tm.tweenerStep3 = Scale(tm.stepsText[2], V(0.5f, 0.5f, 1), Vector3.one, 0.4f);
			// Box and final text fade out over 0.5 s after a 2 s delay.
			tm.tweenerOut = new UITweener[] { Alpha(tm.boxSprite, 1, 0, 0.5f, 2f), Alpha(tm.stepsText[3], 1, 0, 0.5f, 2f) };
			// Every tutorial object starts inactive.
			foreach (var go in new[] { tm.boxSprite, tm.step1Hand, tm.step2Hand, tm.leftArrow, tm.rightArrow }) go.SetActive(false);
			foreach (var go in tm.stepsText) go.SetActive(false);

			gameManager.go = Banner("GoText", v, "GO!");
			gameManager.gameOver = Banner("GameOverText", v, "GAME OVER");
		}

		/// <summary>
		/// A Banner starts at 0.3 scale and alpha untouched, and inactive. It grows to full size
		/// over 0.5 s while fading in over 0.3 s.
		/// </summary>
		static GameObject Banner(string name, GameObject parent, string text)
		{
			var go = Label(name, parent, 0, 100, text).gameObject;
			Scale(go, V(0.3f, 0.3f, 1), Vector3.one, 0.5f);
			Alpha(go, 0, 1, 0.3f);
			go.SetActive(false);
			return go;
		}

		void Shop()
		{
			shopView = View<ShopView>("ShopView", VN.shop, VN.mainmenu);
			var v = shopView.gameObject;
			shopView.currentCoinsLabel = Label("ShopCoins", v, -450, 380, "0");
			shopView.charactersPrice = (int[])CarPrices.Clone();
			shopView.purchaseColorButton_Disabled = Rgb(0.4f, 0.4f, 0.4f);
			shopView.disabledButtons = Rgb(0.4f, 0.4f, 0.4f);
			shopView.unlockCharacterAudio = Clip("unlock");

			// carousel: 12 cars 300 px apart; dragging by -300 brings the next one to the centre
			var scroll = Obj("ScrollView", v, 0, 50);
			shopScroll = Add<UIScrollView>(scroll);
			shopScroll.movement = UIScrollView.Movement.Horizontal;
			Add<GUIScrollView>(scroll);
			var carousel = Obj("Carousel", scroll);
			var sc = Add<ShopCharacter>(carousel);
			sc.maxScale = 1.3f; sc.minScale = 0.8f; sc.speedScale = 8f;
			sc.thresholdToCenter = 140f; sc.thresholdToPlaySound = 60f;
			sc.audioWhenDrag = true; sc.centerCharAudio = Clip("carCentred", 0.3f); sc.centerCharAudioVolume = 0.5f;
			var black = new UI2DSprite[12]; var leftBlack = new UI2DSprite[12]; var rightBlack = new UI2DSprite[12];
			for (int i = 0; i < 12; i++)
			{
				var ch = Obj("Character " + i, carousel, 300 * i, 0);
				Label("CharacterName", ch, 0, -170, CarNames[i]);
				var body = Sprite2D("Car", ch);
				var move = Add<ShopCharacterMovement>(body.gameObject);
				// Only the last car spins.
				move.maxDisplacement = 10f; move.speedDisplacement = 40f; move.speedRotation = 90f; move.rotate = i == 11;
				black[i] = Sprite2D("CarBlack", body.gameObject);
				leftBlack[i] = Sprite2D("LeftWheelBlack", Sprite2D("LeftWheel", body.gameObject, -60, -50).gameObject);
				rightBlack[i] = Sprite2D("RightWheelBlack", Sprite2D("RightWheel", body.gameObject, 60, -50).gameObject);
				// Only car 11 gets a halo and a black halo overlay.
				if (i == 11) shopView.haloBlackSprite = Sprite2D("HaloBlack", Sprite2D("Halo", body.gameObject, 90, 60).gameObject);
			}
			shopView.charactersBlackSprite = black;
			shopView.leftWheelBlackSprite = leftBlack;
			shopView.rightWheelBlackSprite = rightBlack;

			// The four buy and select buttons get no pulse, unlike the back button.
			shopView.playButton = Button("Select", v, 0, -250, shopView, "SelectCharacter");
			shopView.coinPurchaseButton = Button("BuyCoins", v, -150, -250, shopView, "PurchaseCharacterWithGameCoins");
			shopView.coinPurchaseLabel = Label("BuyCoinsPrice", shopView.coinPurchaseButton.gameObject, 0, -60, "0");
			shopView.moneyPurchaseButton = Button("BuyMoney", v, 150, -250, shopView, "TryPurchaseCharacterWithMoney");
			shopView.charactersMoneyPrice = Label("MoneyPrice", shopView.moneyPurchaseButton.gameObject, 0, -60, "---");
			shopView.unlockAllButton = Button("UnlockAll", v, -300, -380, shopView, "TryToUnlockAllCharacters");
			shopView.removeAdsButton = Button("RemoveAds", v, 300, -380, shopView, "TryToRemoveAds");
			Pulse(Button("ShopBack", v, -520, 380, buttons, "ActivateLastView"));
		}

		void Score()
		{
			// After the score view the default next view is the main menu.
			scoreView = View<ScoreView>("ScoreView", VN.score, VN.mainmenu);
			var v = scoreView.gameObject;
			scoreView.lastScore = Label("LastScore", v, 0, 250, "0");
			scoreView.bestScore = Label("BestScore", v, 0, 180, "BEST: 0");
			scoreView.newBestScoreLabel = Label("NewBest", v, 0, 320, "NEW BEST!").gameObject;
			scoreView.totalCoins = Label("TotalCoins", v, -450, 380, "0");
			scoreView.characterManager = charactersManager;
			scoreView.charsSprites = new GameObject[12];
			for (int i = 0; i < 12; i++)
			{
				var car = Sprite2D("ScoreCar" + i, v, 0, 0).gameObject;
				// All twelve cars wait at (0, 0), since Move does not apply the start. When played
				// they slide in from x -700 over 0.6 s.
				Move(car, V(-700, 0), V(0, 0), 0.6f);
				scoreView.charsSprites[i] = car;
			}
			scoreView.grantCoinsInitAClip = Clip("coinsInit");
			scoreView.grantCoinsLoopAClip = Clip("coinsLoop", 1f);
			scoreView.mediaMessage00 = new[] { "I scored ", "My jelly car bounced " };
			scoreView.mediaMessage01 = new[] { " points! Can you beat me?", " candies into the truck!" };
			// Three games between ads.
			scoreView.gamesBetweenAds = 3;
			Go("Replay", v, 0, -200, VN.gameplay);
			Go("Home", v, -200, -200, VN.mainmenu);
			Pulse(Button("ScoreShare", v, 200, -200, scoreView, "ShareMedia"));
		}

		void DropDowns()
		{
			// The drop-down may stay with the main menu.
			var view = View<DropDownView>("DropDownView", VN.dropdown, VN.mainmenu, VN.mainmenu);
			var v = view.gameObject;
			var android = Obj("DropDownAndroid", v);
			var dd = Add<DropDown>(android);
			var options = Button("Options", android, 520, 380, dd, "OnOptionsClicked");
			dd.optionIcon = options.gameObject.AddComponent<TweenRotation>();
			// The options icon turns to -180 degrees in 0.3 s when played.
			dd.optionIcon.from = V(0, 0, 0); dd.optionIcon.to = V(0, 0, -180); dd.optionIcon.duration = 0.3f; dd.optionIcon.enabled = false;
			dd.toolIcon = options.gameObject;
			dd.hideToolIcon = false;
			var row = new List<TweenScale>();
			// Icons stack down from y 280 in 90 px steps: 280, 190, 100, 10 and -80. Each gets a
			// scale tween from zero, so the whole column is hidden until the drop-down plays it.
			// Its position in row follows the order of the calls below.
			UIButton Icon(string name, int i, MonoBehaviour target, string method)
			{
				var b = Button(name, android, 520, 280 - 90 * i, target, method);
				row.Add(Scale(b.gameObject, Vector3.zero, Vector3.one, 0.25f));
				return b;
			}
			var sound = Icon("Sound", 0, view, "SwitchAudio");
			view.soundOnSprite_Android = Sprite2D("SoundOn", sound.gameObject);
			view.soundOffSprite_Android = Sprite2D("SoundOff", sound.gameObject);
			Icon("Restore", 1, view, "RestorePurchases");
			Icon("RateUs", 2, view, "RateUs");
			Icon("ShareApp", 3, view, "Share");
			Icon("Leaderboards", 4, view, "ShowLeaderBoards");
			dd.optionsIcons = row.ToArray();
			view.dropDownAndroid = dd;

			// the iOS row: kept in the scene, switched off by DropDownView on Android
			var ios = Obj("DropDownIOS", v);
			var ddi = Add<DropDown>(ios);
			// The iOS row reuses the Android x/y for its options button.
			var optionsIos = Button("OptionsIOS", ios, 520, 380, ddi, "OnOptionsClicked");
			ddi.optionIcon = optionsIos.gameObject.AddComponent<TweenRotation>();
			// Only the end angle is set here. Start and duration keep the tween's own values.
			ddi.optionIcon.to = V(0, 0, -180); ddi.optionIcon.enabled = false;
			ddi.toolIcon = optionsIos.gameObject;
			var soundIos = Button("SoundIOS", ios, 520, 280, view, "SwitchAudio");
			// The iOS row has one icon: sound.
			ddi.optionsIcons = new[] { Scale(soundIos.gameObject, Vector3.zero, Vector3.one, 0.25f) };
			view.soundOnSprite_iOS = Sprite2D("SoundOnIOS", soundIos.gameObject);
			view.soundOffSprite_iOS = Sprite2D("SoundOffIOS", soundIos.gameObject);
			view.dropDownIOS = ddi;
		}

		void SurpriseBox()
		{
			var view = View<SurpriseBoxView>("SurpriseBoxView", VN.surprisebox, VN.score);
			var v = view.gameObject;
			var input = Add<SurpriseBoxInput>(v);
			view.totalCoins = Label("GiftCoinsTotal", v, -450, 380, "0");
			view.amountOfCoinsLabel = Label("GiftAmount", v, 0, 150, "");
			// Amounts pair by index with probFreeCoins below.
			view.amountOfFreeCoins = new[] { 10, 25, 50, 100 };
			view.probFreeCoins = new[] { 0, 50, 80, 95 };     // bands: 10 (50%), 25 (30%), 50 (15%), 100 (5%)
			view.grantCoinsInitAClip = Clip("giftCoinsInit");
			view.grantCoinsLoopAClip = Clip("giftCoinsLoop", 1f);
			// The gift car index also picks its name from CarNames.
			view.freeCharIndex = BoughtTypes.EXTRACHAR;
			view.characterSprite = Sprite2D("GiftCar", v, 0, 150);
			view.leftWheel = Sprite2D("GiftLeftWheel", view.characterSprite.gameObject, -60, -50);
			view.rightWheel = Sprite2D("GiftRightWheel", view.characterSprite.gameObject, 60, -50);
			view.coinSprite = Sprite2D("GiftCoin", v, -80, 150);
			view.charName = Label("GiftCarName", v, 0, 230, CarNames[BoughtTypes.EXTRACHAR]);
			var rays = Add<GUIRotate>(Sprite2D("GiftRays", v).gameObject);
			rays.rotationSpeed = 30f;
			rays.rotationType = RotationType.Type.Pitch_Z;

			var box = Sprite2D("GiftBox", v).gameObject;
			var animator = Add<Animator>(box);
			var events = Add<SurpriseBoxEvent>(box);
			events.input = input;
			events.view = view;
			events.confettiPSystem = Particles("Confetti", box);
			events.snowConfettiPSystem = Particles("SnowConfetti", box);
			events.openBoxAClip = Clip("openBox");
			events.labelsAClip = Clip("labels");
			// Events fire in time order across the 1.5 s clip. They start the animation, play the
			// open sound, open the box, add coins, launch snow confetti, play the labels sound and
			// finish at 1.5 s, the clip's end. Unity animation events call these methods by name
			// on the box, where SurpriseBoxEvent lives.
			var open = new AnimationClip("ActiveAnim", 1.5f);
			foreach (var (time, method) in new[] { (0f, "OnInitAnim"), (0.2f, "PlayOpenBoxClip"), (0.5f, "OnBoxOpen"), (0.6f, "AddCoins"),
				(0.8f, "LaunchSnowConfetti"), (0.9f, "PlayLabelsClip"), (1.5f, "FinishEvent") })
				open.AddEvent(new AnimationEvent { time = time, functionName = method });
			animator.SetClip("ActiveAnim", open);
			// The closing clip is 0.2 s with no events.
			animator.SetClip("DisableAnim", new AnimationClip("DisableAnim", 0.2f));

			input.giftBoxanimator = animator;
			input.tapLabel = Label("TapToOpen", v, 0, -250, "Tap to open");
			input.continueLabel = Label("TapToContinue", v, 0, -250, "Tap to continue");
			input.congratzLabel_00 = Label("Congratulations", v, 0, 330, "Congratulations!");
			input.congratzLabel_01 = Label("GiftText", v, 0, 290, "You got a gift");
			// Disabled labels are left out by the runner's show, which needs label.enabled.
			input.congratzLabel_00.enabled = false;
			input.congratzLabel_01.enabled = false;
		}

		void ScoreBanner()
		{
			// The banner view falls back to the score view and may stay with it.
			var view = View<ScoreBannerView>("ScoreBannerView", VN.scorebanner, VN.score, VN.score);
			// scoreView comes from Score(), which Views calls first.
			scoreView.scoreBannerView = view;
			var v = view.gameObject;

			var rate = Obj("RateUsBanner", v, 0, -330);
			var rateUs = Add<RateUs_Banner>(rate);
			// Placed at its end (-330). The slide-in tween starts at -600 when played.
			Move(rate, V(0, -600), V(0, -330), 0.4f);
			// Both counts are 2 games.
			rateUs.sessionGamesBeforeRating = 2;
			rateUs.totalGamesBeforeRating = 2;
			Label("RateText", rate, 0, 60, "Do you like the game? Rate it!");
			Button("RateNow", rate, -200, -20, rateUs, "RateUsButton");
			Button("RateLater", rate, 0, -20, rateUs, "RateLaterButton");
			Button("RateNever", rate, 200, -20, rateUs, "RateNeverButton");

			var video = Obj("VideoBanner", v, 0, -330);
			var incent = Add<IncentVideo_Banner>(video);
			incent.gamesToNewVideo = 2;
			Label("VideoText", video, 0, 60, "Watch a video to get this round's coins again");
			Pulse(Button("WatchVideo", video, 0, -20, incent, "BannerAction"));

			// Order of the banners: rate-us first, video second.
			view.banners = new Banner[] { rateUs, incent };
		}

		// ---------------------------------------------------------------- references filled last

		void WireManagers()
		{
			candyManager.candiesSprites = new List<Sprite>(Sprites("candy", 5));   // 0: extra life
			charactersManager.carSprites = Sprites("car", 12);
			charactersManager.wheelsSprites = Sprites("wheel", 12);
			charactersManager.leftWheelPosition = new Vector2[12];
			charactersManager.rightWheelPosition = new Vector2[12];
			charactersManager.width = new float[12];
			charactersManager.height = new float[12];
			// Cars 9 and 11 are wide: 3.6 units with the right wheel at 1.6, against 3 and 1 for
			// the rest. The left wheel and the 2-unit height are the same for all twelve.
			for (int i = 0; i < 12; i++)
			{
				bool wide = i == 9 || i == 11;
				charactersManager.leftWheelPosition[i] = new Vector2(-1f, -1.2f);
				charactersManager.rightWheelPosition[i] = new Vector2(wide ? 1.6f : 1f, -1.2f);
				charactersManager.width[i] = wide ? 3.6f : 3f;
				charactersManager.height[i] = 2f;
			}
			charactersManager.halo = halo;
			charactersManager.player = player;

			// Three crash systems and two confetti sets of two systems each, all children of the
			// particle manager. The one-shot settings below reach every one of them.
			particleManager.crashParticles = new[] { Particles("Crash0", particleManager.gameObject), Particles("Crash1", particleManager.gameObject), Particles("Crash2", particleManager.gameObject) };
			particleManager.confettiParticles = new ParticleManager.Confetti[2];
			for (int i = 0; i < 2; i++)
				particleManager.confettiParticles[i] = new ParticleManager.Confetti
				{
					particles = new[] { Particles("Confetti" + i + "a", particleManager.gameObject), Particles("Confetti" + i + "b", particleManager.gameObject) }
				};
			// one-shot bursts (ParticleManager skips a system still playing, so a looping one would play once only)
			foreach (var ps in particleManager.GetComponentsInChildren<ParticleSystem>(true)) { var main = ps.main; main.loop = false; main.duration = 0.5f; main.startLifetime = 0.5f; }

			// view forks, on objects that stay active (BuyCharBannerFork reads the shop's prices once)
			var forks = Obj("ViewForks", viewManager.gameObject);
			// Both forks live on an object under the view manager, which is not a view.
			var gift = Add<GiftBannerFork>(Obj("GiftBannerFork", forks));
			gift.NextView = VN.beforesurprisebox;
			var buyChar = Add<BuyCharBannerFork>(Obj("BuyCharBannerFork", forks));
			buyChar.NextView = VN.beforeshop;
			// The fork options live on the gameplay view in this order: gift banner first, then
			// the buy-car banner.
			Add<ViewForkManager>(gamePlayView.gameObject).differentForkOption = new ViewForkOption[] { gift, buyChar };
		}
	}
}
