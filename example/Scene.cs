/*
 * Build resets the game's statics, seeds the random generator and creates every object the scripts
 * look up by name: GameController with its data and scripts, the canvas screens, MenuController,
 * the player, the level frame, the camera and the bottom trigger. The prefabs are put together by
 * small helpers that stack a body, colliders and behaviours on a named object, then are taken out
 * of the scene as templates. Engine.NewScene must run first, so that nothing made here gets Awake
 * before Engine.StartScene. The player and the start elements are then instantiated from those
 * templates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the engine would load it: the named objects the scripts look up, and
/// every prefab, sprite and clip that Data and Environment hold, as blank placeholders.
/// Layers: 8 the player, 10 platforms and hazards, 12 bombs, 13 the platforms' trigger zones.
/// </summary>
public static class Scene {

	/// <summary>
	/// A new scene, with the game's statics as a fresh start has them, ready for Engine.StartScene.
	/// </summary>
	public static void Build (int seed) {
		// NewScene clears the world and turns on loading, so every object made below waits for
		// StartScene to wake it.
		Engine.NewScene();
		// The same seed gives the same run; Program passes the first argument or the tick count.
		Random.InitState(seed);
		// NewScene leaves these statics alone, so Build puts each back to the value a fresh start
		// has.
		Globals.gameState = State.menu;
		Globals.gameSpeed = 0;
		Globals.score = 0;
		UpdateCamera.isActive = false;
		Bomber.bomberFlag = false;
		Moses.boost = false;
		AudioListener.volume = 1;

		// Program.Command finds this object by the name GameController to reach Globals.
		GameObject controller = new GameObject("GameController");
		Data data = controller.AddComponent<Data>();
		data.prefabs = Prefabs();
		data.sounds = new Sounds { explosionBig = Clip("explosionBig", 1.5f), explosionSmall = Clip("explosionSmall", 1), jetEngineEmpty = Clip("jetEngineEmpty", 1), fuelBonus = new[] { Clip("fuel1", 0.3f), Clip("fuel2", 0.3f) } };
		data.sprites = new Sprites { platformMetal = Blank("metal", 3), platformMetalSmall = Blank("metalSmall", 2), platformStone = Blank("stone", 3), platformStoneSmall = Blank("stoneSmall", 2) };
		Game game = controller.AddComponent<Game>();
		controller.AddComponent<Globals>();
		controller.AddComponent<LevelGenerator>();
		Environment environment = controller.AddComponent<Environment>();
		environment.foreground = Blank("bush", 3);
		environment.background = Blank("landscape", 2);
		environment.midground = Blank("midBush", 3);

		GameObject canvas = new GameObject("Canvas");
		// The fader starts transparent and inactive; Status lists it as "fader" only while it is
		// active.
		game.screenFader = Child(canvas, "ScreenFader").AddComponent<Image>();
		game.screenFader.color = new Color(0, 0, 0, 0);
		game.screenFader.gameObject.SetActive(false);
		// This panel is the HUD. Status reaches it as distanceText's parent, and Menu.Play shows
		// it through that same path.
		GameObject hud = Child(canvas, "DistancePanel");
		game.distanceText = Child(hud, "Distance").AddComponent<Text>();
		// Pause sits under the hidden HUD, so the pause command's lookup of
		// Canvas/DistancePanel/Pause finds nothing until Play.
		Child(hud, "Pause");
		hud.SetActive(false);

		Menu menu = new GameObject("MenuController").AddComponent<Menu>();
		menu.scrMain = Child(canvas, "Main");
		menu.bestScoreText = Child(menu.scrMain, "BestScore").AddComponent<Text>();
		// The buttons are bare named children. Click only checks that GameObject.Find reaches
		// them, which it does only while the screen is active.
		Buttons(menu.scrMain, "Play", "Sound", "Control");
		menu.scrPause = Buttons(Child(canvas, "PauseScreen"), "Resume", "Home");
		menu.buttonsControlPanel = Buttons(Child(canvas, "ControlButtons"), "Up", "Left", "Right");
		menu.btnGrenade = Child(canvas, "Grenade");
		// Only the main screen shows at start. Menu turns the pause screen and the control buttons
		// on; nothing here turns on the grenade button.
		menu.scrPause.SetActive(false);
		menu.buttonsControlPanel.SetActive(false);
		menu.btnGrenade.SetActive(false);

		// This is a copy of the template, so it stays in the scene and wakes at StartScene.
		GameObject player = (GameObject)Object.Instantiate(data.prefabs.player, new Vector3(0.45f, -4.09f, 0), Quaternion.identity);
		player.name = "Player";

		GameObject level = new GameObject("Level");
		// Left and Right are three units either side of the centre.
		Child(level, "Left").transform.position = new Vector3(-3, 0, 0);
		Child(level, "Right").transform.position = new Vector3(3, 0, 0);
		GameObject top = Child(level, "Top");
		Child(top, "LinearGradient").AddComponent<SpriteRenderer>();
		GameObject startElements = (GameObject)Object.Instantiate(data.prefabs.startElements, new Vector3(0, 10.41f, 0), Quaternion.identity);
		startElements.transform.parent = top.transform;
		GameObject prerieBg = (GameObject)Object.Instantiate(data.prefabs.prerieBg, Vector3.zero, Quaternion.identity);
		prerieBg.name = "PrerieBG";
		prerieBg.transform.parent = top.transform;
		// Child 0 of the copy is the Shadow made in Prefabs at local (0.45, -4.75). With the
		// player at y -4.09 and the torso 0.35 above him, Menu.Update gets (-3.74 + 4.75 - 1) / 4,
		// about 0.0025, so the shadow starts at almost full alpha.
		menu.playerShadow = prerieBg.transform.GetChild(0).GetComponent<SpriteRenderer>();
		new GameObject("SkyBackground").AddComponent<SpriteRenderer>();

		// The play view: the scripts move the camera to the menu close-up at start.
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		// UpdateCamera.Awake records this position and the size of 5 as the play view it eases
		// back to.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 5;
		camera.AddComponent<UpdateCamera>();

		GameObject bottom = new GameObject("BottomTrigger");
		// A trigger 10000 wide and 6 high, centred at y -10, covers y -13 to -7 across the whole
		// level.
		bottom.transform.position = new Vector3(0, -10, 0);
		bottom.AddComponent<BottomTrigger>();
		Box(bottom, 10000, 6, true);
	}

	static Prefabs Prefabs () {
		Prefabs p = new Prefabs();
		// Layer 0 keeps the explosion out of the masks that the pipe and the gun use.
		p.explosion = Prefab("Explosion", 0);
		p.explosion.AddComponent<SpriteRenderer>();
		p.explosion.AddComponent<AudioSource>();
		p.explosion.AddComponent<AnimateAndDestroy>().sprites = Blank("explosion", 8);
		p.player = Player();
		p.startElements = Prefab("StartElements", 10);
		// The start elements get a kinematic body and a Motor, so they scroll down with the game
		// speed.
		Scrolling(p.startElements, true);
		p.prerieBg = Prefab("PrerieBG", 0);
		p.prerieBg.AddComponent<SpriteRenderer>();
		p.prerieBg.AddComponent<EnvMotor>();
		Child(p.prerieBg, "Shadow", 0.45f, -4.75f).AddComponent<SpriteRenderer>();

		// Widths 3, 1.2 and 4.5 set both the solid box and the trigger zone of each platform kind.
		p.platform = Platform("Platform", 3, false);
		p.platformSmall = Platform("PlatformSmall", 1.2f, true);
		p.platformDouble = Platform("PlatformDouble", 4.5f, false);
		p.magnetPlatform = Platform("MagnetPlatform", 3, false);
		// The magnet platform can be blown up, and carries its magnet 0.4 above its centre.
		p.magnetPlatform.AddComponent<Explosive>();
		Magnet(Child(p.magnetPlatform, "Magnet", 0, 0.4f));
		p.magnet = Magnet(Prefab("Magnet", 10));

		p.saw = Hazard("Saw", 1, 1, true);
		p.saw.AddComponent<Saw>();
		p.pipe = Hazard("Pipe", 6, 0.8f, true);
		p.pipe.AddComponent<AudioSource>().clip = Clip("pipeShot", 0.5f);
		Pipe pipe = p.pipe.AddComponent<Pipe>();
		pipe.scrapeSound = Sound(p.pipe, "Scrape", "pipeScrape");
		pipe.pipeWall = Child(p.pipe, "PipeWall").transform;
		// 1 << 8 is 256, so the pipe's mask selects only the player's layer.
		pipe.layerMask = 1 << 8;
		p.machineGun = Hazard("MachineGun", 1, 0.6f, false);
		MachineGun gun = p.machineGun.AddComponent<MachineGun>();
		gun.bulletEmitter = Child(p.machineGun, "Emitter").transform;
		gun.smoke = Child(p.machineGun, "Smoke");
		gun.muzzleFlash = Child(p.machineGun, "MuzzleFlash").AddComponent<SpriteRenderer>();
		gun.muzzleFlashSprites = Blank("muzzleFlash", 4);
		// 256 | 4096 gives 4352: the gun's mask takes in the player on layer 8 and bombs on layer
		// 12.
		gun.layerMask = (1 << 8) | (1 << 12);
		gun.audioShoot = p.machineGun.AddComponent<AudioSource>();
		gun.audioShoot.clip = Clip("gunShoot", 0.3f);
		gun.audioBullets = Sound(p.machineGun, "Bullets", "bullets");
		// The bomber and the bomb move themselves: no Motor.
		p.bomber = Hazard("Bomber", 1.5f, 0.8f, false, false);
		p.bomber.AddComponent<AudioSource>().clip = Clip("bomber", 2);
		p.bomber.AddComponent<Bomber>();
		p.bomb = Hazard("Bomb", 0.3f, 0.3f, false, false);
		// The layer is set after Hazard, which matters only because the bomb has no children that
		// copied the old layer. The non-kinematic body lets the physics step move it.
		p.bomb.layer = 12;
		p.bomb.GetComponent<Rigidbody2D>().isKinematic = false;
		p.bomb.AddComponent<Bomb>();

		p.bullet = Prefab("Bullet", 0);
		p.bullet.AddComponent<SpriteRenderer>();
		p.bullet.AddComponent<Bullet>();
		p.bulletSpark = Prefab("BulletSpark", 0);
		p.bulletSpark.AddComponent<SpriteRenderer>();
		p.bulletSpark.AddComponent<BulletSpark>().sprites = Blank("spark", 3);
		p.grenade = Prefab("Grenade", 0);
		p.grenade.AddComponent<SpriteRenderer>();
		SpriteRenderer flash = Child(p.grenade, "Flash").AddComponent<SpriteRenderer>();
		flash.enabled = false;
		p.grenade.AddComponent<Grenade>().flash = flash;

		p.fuelBonus = Pickup("FuelBonus");
		p.fuelBonus.AddComponent<Fuel>();
		p.grenadeBonus = Pickup("GrenadeBonus");
		p.grenadeBonus.AddComponent<GrenadeBonus>();
		p.bubbleBonus = Pickup("BubbleBonus");
		p.bubbleBonus.AddComponent<BubbleBonus>();
		p.warpBonus = Pickup("WarpBonus");
		p.warpBonus.AddComponent<WarpBonus>();
		// Each public field of Prefabs is read by reflection and taken out of the scene with its
		// hierarchy. Every field must therefore hold a GameObject set above, or the cast or
		// MakePrefab fails.
		foreach (System.Reflection.FieldInfo field in typeof(Prefabs).GetFields()) Engine.MakePrefab((GameObject)field.GetValue(p));
		return p;
	}

	/// <summary>
	/// The man with the jetpack, as the menu shows him: the parts animated, so colliders off,
	/// bodies kinematic and hinges off. Each limb hangs from the one before it in BodyInfo.
	/// </summary>
	static GameObject Player () {
		// Child copies the parent's layer, so every limb and part below is also on layer 8. Saw
		// relies on this when it checks transform.root.
		GameObject root = Prefab("Player", 8);
		Player player = root.AddComponent<Player>();
		Ragdoll ragdoll = root.AddComponent<Ragdoll>();
		root.AddComponent<Animator>();
		BodyInfo info = new BodyInfo();
		ragdoll.bodyInfo = info;
		player.body = Limb(root, "Body", 0, 0.35f, 0.35f, 0.5f, null);
		// A mass of 15 with drag of 1.5, and fixedAngle keeps the torso upright.
		player.body.mass = 15;
		player.body.drag = 1.5f;
		player.body.fixedAngle = true;
		// The torso is made with no hangsFrom, so it is the one limb without a hinge.
		info.body = new BodyInfo.Limb { limb = player.body };
		info.head = new BodyInfo.Limb { limb = Limb(root, "Head", 0, 0.75f, 0.3f, 0.3f, player.body) };
		info.head.limb.gameObject.AddComponent<Head>();
		info.shoulderL = new BodyInfo.Limb { limb = Limb(root, "ShoulderL", -0.2f, 0.45f, 0.1f, 0.3f, player.body) };
		info.shoulderR = new BodyInfo.Limb { limb = Limb(root, "ShoulderR", 0.2f, 0.45f, 0.1f, 0.3f, player.body) };
		info.forearmL = new BodyInfo.Limb { limb = Limb(root, "ForearmL", -0.25f, 0.2f, 0.1f, 0.3f, info.shoulderL.limb) };
		info.forearmR = new BodyInfo.Limb { limb = Limb(root, "ForearmR", 0.25f, 0.2f, 0.1f, 0.3f, info.shoulderR.limb) };
		info.thighL = new BodyInfo.Limb { limb = Limb(root, "ThighL", -0.1f, 0, 0.12f, 0.3f, player.body) };
		info.thighR = new BodyInfo.Limb { limb = Limb(root, "ThighR", 0.1f, 0, 0.12f, 0.3f, player.body) };
		info.legL = new BodyInfo.Limb { limb = Limb(root, "LegL", -0.1f, -0.3f, 0.1f, 0.3f, info.thighL.limb) };
		info.legR = new BodyInfo.Limb { limb = Limb(root, "LegR", 0.1f, -0.3f, 0.1f, 0.3f, info.thighR.limb) };
		info.footL = new BodyInfo.Limb { limb = Limb(root, "FootL", -0.12f, -0.55f, 0.15f, 0.08f, info.legL.limb) };
		info.footR = new BodyInfo.Limb { limb = Limb(root, "FootR", 0.12f, -0.55f, 0.15f, 0.08f, info.legR.limb) };

		// The jetpack is the one limb whose hinge starts enabled, holding it to the torso even
		// while the others are animated.
		Rigidbody2D pack = Limb(root, "Jetpack", -0.25f, 0.4f, 0.3f, 0.45f, player.body);
		pack.GetComponent<HingeJoint2D>().enabled = true;
		info.jetpack = new BodyInfo.Limb { limb = pack };
		player.jetpack = pack.gameObject.AddComponent<Jetpack>();
		player.jetpack.nozzleFireLf = Flame(pack, "FireLf", false);
		player.jetpack.nozzleFireRt = Flame(pack, "FireRt", false);
		player.jetpack.nozzleFireIdleLf = Flame(pack, "FireIdleLf", true);
		player.jetpack.nozzleFireIdleRt = Flame(pack, "FireIdleRt", true);
		player.jetpack.flameSound = Sound(pack.gameObject, "Flame", "jetEngine");
		// The fuel gauge hangs on the jetpack; Status reads its lamp, which starts off.
		player.fuelIndicator = Child(pack.gameObject, "FuelGauge").AddComponent<FuelIndicator>();
		player.fuelIndicator.gameObject.AddComponent<SpriteRenderer>();
		player.fuelIndicator.lamp = Child(player.fuelIndicator.gameObject, "Lamp");
		player.fuelIndicator.lamp.SetActive(false);
		player.ragdoll = ragdoll;
		// The bubble is a child of the torso, so it moves with him; it stays hidden until a bubble
		// pickup.
		player.bubble = Child(player.body.gameObject, "Bubble");
		player.bubble.AddComponent<SpriteRenderer>();
		player.bubble.AddComponent<Bubble>();
		player.bubble.SetActive(false);
		return root;
	}

	/// <summary>
	/// Each limb is a direct child of root at (x, y). hangsFrom only sets the hinge's connected
	/// body, not the transform parent.
	/// </summary>
	static Rigidbody2D Limb (GameObject root, string name, float x, float y, float width, float height, Rigidbody2D hangsFrom) {
		GameObject part = Child(root, name, x, y);
		part.AddComponent<SpriteRenderer>();
		Rigidbody2D body = part.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		// The box is disabled and the body kinematic, so the limb collides with nothing and the
		// physics step does not move it.
		Box(part, width, height, false).enabled = false;
		// A null hangsFrom, as for the torso, skips the hinge.
		if (hangsFrom != null) {
			HingeJoint2D hinge = part.AddComponent<HingeJoint2D>();
			hinge.connectedBody = hangsFrom;
			hinge.enabled = false;
		}
		return body;
	}

	/// <summary>
	/// Every flame sits 0.3 below the jetpack's centre. The idle pair starts shown and the thrust
	/// pair hidden.
	/// </summary>
	static GameObject Flame (Rigidbody2D pack, string name, bool active) {
		GameObject flame = Child(pack.gameObject, name, 0, -0.3f);
		flame.AddComponent<SpriteRenderer>();
		flame.SetActive(active);
		return flame;
	}

	/// <summary>
	/// A magnet pulls what is in its trigger, 2.5 units around it.
	/// </summary>
	static GameObject Magnet (GameObject magnet) {
		// Both the magnet platform's child and the stand-alone magnet prefab get this tag, its
		// sound and a 5 by 5 trigger.
		magnet.tag = "ObstacleMagnet";
		magnet.AddComponent<AudioSource>().clip = Clip("magnet", 1);
		magnet.AddComponent<Magnet>().field = Child(magnet, "Field").AddComponent<SpriteRenderer>();
		Box(magnet, 5, 5, true);
		return magnet;
	}

	/// <summary>
	/// A platform: a solid box on layer 10 and a trigger zone on layer 13, with a metal and a stone
	/// part that pick their sprites.
	/// </summary>
	static GameObject Platform (string name, float width, bool isSmall) {
		GameObject platform = Prefab(name, 10);
		Scrolling(platform, true);
		// The solid box is 0.4 high.
		Box(platform, width, 0.4f, false);
		Platform parts = platform.AddComponent<Platform>();
		parts.isSmall = isSmall;
		parts.metalPart = new[] { Child(platform, "Metal").AddComponent<SpriteRenderer>() };
		parts.stonePart = new[] { Child(platform, "Stone").AddComponent<SpriteRenderer>() };
		// The zone is centred 0.3 up and is 1.2 high, so it spans -0.3 to 0.9 about the platform's
		// centre. It overlaps the solid box and the space above it.
		GameObject zone = Child(platform, "Zone", 0, 0.3f);
		zone.layer = 13;
		Box(zone, width, 1.2f, true);
		return platform;
	}

	/// <summary>
	/// A hazard on layer 10 that scrolls with the level and that a grenade blows up.
	/// </summary>
	static GameObject Hazard (string name, float width, float height, bool trigger, bool motor = true) {
		GameObject hazard = Prefab(name, 10);
		hazard.AddComponent<SpriteRenderer>();
		// With motor false, as for the bomber and the bomb, only the kinematic body is added.
		Scrolling(hazard, motor);
		Box(hazard, width, height, trigger);
		hazard.AddComponent<Explosive>();
		return hazard;
	}

	static GameObject Pickup (string name) {
		GameObject pickup = Prefab(name, 0);
		pickup.AddComponent<SpriteRenderer>();
		// Each pickup's clip is named after the pickup and lasts 0.5 s.
		pickup.AddComponent<AudioSource>().clip = Clip(name, 0.5f);
		Scrolling(pickup, true);
		Box(pickup, 0.6f, 0.6f, true);
		return pickup;
	}

	static void Scrolling (GameObject o, bool motor) {
		// Motor writes this body's vertical velocity each Update, and destroys the object below y
		// -12.
		o.AddComponent<Rigidbody2D>().isKinematic = true;
		if (motor) o.AddComponent<Motor>();
	}

	static GameObject Prefab (string name, int layer) {
		return new GameObject(name) { layer = layer };
	}

	static GameObject Child (GameObject parent, string name, float x = 0, float y = 0) {
		// A child takes the parent's layer only when it is made. The zone's later layer 13
		// therefore reaches no child that was made earlier.
		GameObject child = new GameObject(name) { layer = parent.layer };
		child.transform.parent = parent.transform;
		// The position is set after parenting, so x and y are offsets from the parent.
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	static GameObject Buttons (GameObject screen, params string[] names) {
		// It returns the screen, so the caller can make, fill and store it in one line.
		foreach (string name in names) Child(screen, name);
		return screen;
	}

	static AudioSource Sound (GameObject parent, string name, string clip) {
		AudioSource source = Child(parent, name).AddComponent<AudioSource>();
		source.clip = Clip(clip, 1);
		// Scrape, bullets and flame sounds loop until a script stops them.
		source.loop = true;
		return source;
	}

	static BoxCollider2D Box (GameObject o, float width, float height, bool trigger) {
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip (string name, float length) {
		return new AudioClip(name, length);
	}

	static Sprite[] Blank (string name, int count) {
		Sprite[] sprites = new Sprite[count];
		// The names run from name0 to name(count-1), for example explosion0 to explosion7.
		for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + i);
		return sprites;
	}
}
