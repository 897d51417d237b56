// The host's part: builds each scene that the game asks for from the game's real classes, with the
// inspector values and blank placeholder art that the scenes would hold.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Any name here that the switch in Build does not list must be "level" plus one digit from 0
	/// to 6, which the default case parses.
	/// </summary>
	public static readonly string[] Names = {
		"init", "mainmenu", "level0", "level1", "level2", "level3", "level4", "level5", "level6",
		"tutorial", "cutscene", "info", "menu1", "menu2", "menu3", "loading"
	};
	/// <summary>
	/// Twelve textures, handed to MenuSettingManager in this order.
	/// </summary>
	static readonly string[] SettingTextures = { "play", "pause", "soundoff", "soundon", "info", "star", "exit", "back", "restart", "settings", "logo", "badge" };
	/// <summary>
	/// The array index sets each gun's damage as 40 + 20 × index, so Pistol does 40 and AK47 120;
	/// Cutscene names its five gun buttons from the same order.
	/// </summary>
	public static readonly string[] GunNames = { "Pistol", "Shotgun", "Rifle", "Sniper", "AK47" };
	/// <summary>
	/// Shared by every component of the scene being built, and replaced at the start of each Build.
	/// </summary>
	static GUISkin skin = new GUISkin();

	public static void Build(string name)
	{
		skin = new GUISkin();
		switch (name)
		{
			case "init": Obj("Init").AddComponent<Init>().image = Tex("splash", 600, 400); break;
			case "mainmenu": MainMenu(); break;
			case "cutscene": Cutscene(); break;
			case "info": Info(); break;
			case "tutorial": Tutorial(); break;
			case "menu1": Obj("Menu").AddComponent<MainMenuScript>().skin = skin; break;
			case "menu2": Obj("Menu").AddComponent<GUITest>(); break;
			case "menu3": Menu3(); break;
			case "loading": Add<Cutscene>(Obj("Loading"), c => { c.skin = skin; c.title = "Level 0"; c.instructions = "Shoot the targets"; c.scene = "level0"; }); break;
			// For "level3", Substring(5) is "3" and Level(3) runs; a suffix that is not a number
			// throws FormatException, and a number past 6 throws when Level indexes Types.
			default: Level(int.Parse(name.Substring(5))); break;
		}
	}

	/// <summary>
	/// With no parent the local position equals the world position; the tag is set only when one is
	/// given.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default(Vector3), string tag = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = pos;
		if (tag != null) g.tag = tag;
		return g;
	}
	static Texture2D Tex(string name, int w = 64, int h = 64) { return new Texture2D(w, h) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static AnimationClip Anim(string name) { return new AnimationClip { name = name }; }
	/// <summary>
	/// The setter runs right after AddComponent, before the caller gets the component.
	/// </summary>
	static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}
	static T Collider<T>(GameObject g, bool trigger = false) where T : Collider
	{
		T c = g.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	// The "Manager" of a 3D scene: level state, scores, ads, the settings bar and the touch input.
	static LevelInfo Manager(LevelInfo.LevelType type, GameObject player, bool menu)
	{
		// GunScript and EnemyDamageReceiver find this object by the name "Manager", so both its
		// name and its tag matter.
		GameObject m = Obj("Manager", tag: "Manager");
		var info = Add<LevelInfo>(m, l => { l.levelType = type; l.skin = skin; l.textureUnlock = Tex("unlock"); l.exitClip = Clip("exit"); l.civvieExitClip = Clip("evacuated"); });
		m.AddComponent<AudioSource>();
		m.AddComponent<DataMate>();
		m.AddComponent<AdMob>();
		m.AddComponent<EffectsManager>();
		// Escape returns to the menu from the levels and the tutorial, but not from the main menu.
		Add<EscapePressed>(m, e => e.backToMenu = !menu);
		Add<MenuSettingManager>(m, s =>
		{
			s.skin = skin; s.bar = Tex("bar"); s.open = Clip("open"); s.done = Clip("done"); s.hasAds = true;
			s.textures = SettingTextures.Select(t => (Texture)Tex(t)).ToList();
			// Exit shows only in the main menu; back and restart show everywhere else.
			s.hasExit = menu; s.hasBack = !menu; s.hasRestart = !menu;
			s.ScreenpointToAlign = MenuSettingManager.AlignmentScreenpoint.BottomRight;
		});
		GameObject input = Obj("InputManager", m);
		// TouchButton sends Fire for A, ToggleAim for Z and NextWeapon for W, broadcast to the
		// object tagged Player.
		foreach (string label in new[] { "A", "Z", "W" }) Add<TouchButton>(Obj("button" + label, input), b => b.label = label);
		// This TouchLook turns the player on drags; the one that Player adds to the player itself
		// has no target, so its Update returns at once.
		Add<TouchLook>(input, l => l.target = player.transform);
		Obj("paused").AddComponent<GUITexture>();
		Obj("gray").AddComponent<GUITexture>();
		Obj("fps").AddComponent<HUDFPS>();
		return info;
	}

	static GameObject Prefab(GameObject g) { return Host.Prefab(g); }

	static GameObject[] Guns()
	{
		return GunNames.Select((n, i) =>
		{
			GameObject g = Obj(n);
			Add<GunScript>(g, s => { s.gunname = n; s.damage = 40 + 20 * i; s.fireSound = Clip("shot"); });
			g.AddComponent<AmmoDisplay>();
			g.AddComponent<AudioSource>();
			return Prefab(g);
		}).ToArray();
	}

	// The player with its guns, cameras, bullet camera and look.
	public static GameObject Player(Vector3 pos, bool mortal)
	{
		// The Player tag is what TouchButton broadcasts to and what the look command turns.
		GameObject p = Obj("Player", pos: pos, tag: "Player");
		p.AddComponent<AudioSource>();
		p.AddComponent<AimMode>();
		p.AddComponent<TouchLook>();
		Add<SprintDisplay>(p, s => s.scope = Tex("scope"));
		GameObject bullet = Obj("bullet");
		bullet.AddComponent<AudioSource>();
		Obj("bulletobj", bullet).AddComponent<MeshRenderer>();
		Obj("bulletcam", bullet).AddComponent<Camera>();
		// The bullet is made a prefab together with its children bulletobj and bulletcam.
		Add<BulletScript>(p, b => { b.bulletPrefab = Prefab(bullet); b.headShotBlood = Prefab(Obj("blood")); b.headshotbg = Tex("headshotbg"); b.headshotSounds = new[] { Clip("headshot") }; });
		Add<AttachWeapons>(p, a => a.weapons = Guns());
		Obj("Guns", p);
		// Main Camera exists before WeaponCamera gets PlayerWeapons, whose Awake looks it up by
		// the MainCamera tag.
		Obj("Main Camera", p, tag: "MainCamera").AddComponent<Camera>();
		GameObject wc = Obj("WeaponCamera", p, tag: "WeaponCamera");
		wc.AddComponent<Camera>();
		wc.AddComponent<PlayerWeapons>();
		// Level passes n != 5, so the player has a trigger sphere and can die on every level
		// except level5; the main menu and the tutorial pass false.
		if (mortal)
		{
			Collider<SphereCollider>(p, true).radius = 0.6f;
			Add<PlayerBehaviour>(p, b => { b.deathSpray = Prefab(Obj("deathspray")); b.deathSounds = new[] { Clip("death") }; });
		}
		Obj("crosshair", p);
		return p;
	}

	static void MainMenu()
	{
		GameObject player = Player(new Vector3(0, 1.5f, 0), false);
		LevelInfo info = Manager(LevelInfo.LevelType.Menu, player, true);
		info.headshotUnlock = false;
		GameObject m = info.gameObject;
		Add<LookAtLevel>(m, l => l.skin = skin);
		Add<LayoutTitle>(m, l => l.skin = skin);
		for (int i = 0; i < 7; i++)
		{
			// Seven boards on a 10 m arc in front of the player, from −45° to +45° in 15° steps: i
			// = 0 sits at (−7.07, 1.5, 7.07), and i = 3 straight ahead at (0, 1.5, 10).
			float a = (-45 + 15 * i) * Mathf.Deg2Rad;
			var at = new Vector3(10 * Mathf.Sin(a), 1.5f, 10 * Mathf.Cos(a));
			GameObject board = Obj("level" + i, pos: at);
			Collider<BoxCollider>(board).size = new Vector3(2, 1.2f, 0.2f);
			int level = i;
			// scene gets the level number as text, "0" to "6".
			Add<MenuLevelScript>(board, s => s.scene = "" + level);
			Obj("locked", board, new Vector3(0, 0.3f, 0)).AddComponent<TextMesh>();
			Obj("score", board, new Vector3(0, -0.3f, 0)).AddComponent<TextMesh>();
			// Each board's leaderboard box sits 1.5 m below it, at y 0.
			GameObject scores = Obj("scores" + i, pos: at + new Vector3(0, -1.5f, 0));
			Collider<BoxCollider>(scores).size = new Vector3(1, 0.5f, 0.2f);
			Add<ShowLeaderboard>(scores, s => s.level = level);
		}
		GameObject rate = Obj("rate", pos: new Vector3(0, 5, 10));
		Collider<BoxCollider>(rate);
		Add<RotateObj>(rate, r => r.obj = rate);
		Obj("instructions", pos: new Vector3(0, 3.5f, 10)).AddComponent<ShowInstructions>();
	}

	static void Cutscene()
	{
		GameObject cam = Obj("Main Camera", tag: "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<AdMob>();
		Add<Cutscene2>(cam, c =>
		{
			c.skin = skin; c.chose = Clip("chose"); c.good = Tex("good"); c.bad = Tex("bad");
			// Nine titles and nine instructions, "Level 0" to "Level 8".
			c.titles = Enumerable.Range(0, 9).Select(i => "Level " + i).ToArray();
			c.instructions = Enumerable.Range(0, 9).Select(i => "Instructions of level " + i).ToArray();
			c.tips = new[] { "Aim for the head", "Fill the headshot bar to unlock a gun", "Save the civvies" };
		});
		GameObject guns = Obj("guns");
		for (int i = 0; i < 5; i++)
		{
			int index = i;
			// Five buttons at x −4, −2, 0, 2 and 4, each index matching GunNames.
			GameObject g = Obj("gun" + i, guns, new Vector3(i * 2 - 4, 0, 5));
			Add<GunButton>(g, b => { b.index = index; b.name = GunNames[index]; b.skin = skin; b.unlock = Tex("unlockicon"); b.buy = Tex("buy" + index); b.wait = Tex("wait"); });
			g.AddComponent<MeshRenderer>();
			Obj("active", g).AddComponent<MeshRenderer>();
			Obj("green", g).AddComponent<MeshRenderer>();
		}
		// The billing plugin answers by sending messages to an object found by this exact name.
		Obj("UnityGameObjectReceiver").AddComponent<UnityGameObjectReceiver>();
	}

	static void Info()
	{
		GameObject g = Obj("Info");
		g.AddComponent<AudioSource>();
		g.AddComponent<EscapePressed>();
		Add<InfoBackButton>(g, b => { b.skin = skin; b.button = Clip("button"); b.txtMain = "A zombie sniper game"; });
		Add<SettingManager>(Obj("SettingManager"), m => { m.skin = skin; m.bar = Tex("bar"); m.textures = new[] { "closed", "open", "store", "home", "soundon", "soundoff", "restart" }.Select(t => (Texture)Tex(t)).ToList(); });
		Add<WebManager>(Obj("WebManager"), m => { m.skin = skin; m.bar = Tex("bar"); m.textures = new[] { "links", "facebook", "twitter" }.Select(t => (Texture)Tex(t)).ToList(); m.ScreenpointToAlign = WebManager.AlignmentScreenpoint.TopRight; });
	}

	static void Menu3()
	{
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		// Four level textures, level0 to level3.
		Add<MenuNewScript>(Obj("Menu"), m => m.levelTextures = Enumerable.Range(0, 4).Select(i => Tex("level" + i)).ToArray());
		Obj("Gesture").AddComponent<Gesture>();
		GameObject ring = Obj("ring");
		ring.AddComponent<MenuHelper>();
		for (int i = 0; i < 3; i++)
		{
			// Three buttons tagged MenuButton at x −3, 0 and 3 open levels 2, 3 and 4 (i + 2).
			GameObject b = Obj("button" + i, ring, new Vector3(i * 3 - 3, 0, 10), "MenuButton");
			Collider<BoxCollider>(b).size = new Vector3(2, 2, 0.2f);
			int level = i + 2;
			Add<MenuLevel>(b, l => l.level = level);
		}
	}

	// A walking enemy: body box, head sphere, path agents and hit points.
	static GameObject Walker(string name, float hitPoints, string tag)
	{
		// The body box spans from the ground to 1.6 m and the head sphere (radius 0.2) sits at 1.8
		// m, so the head is the only sphere collider; EnemyDamageReceiver treats a sphere hit as a
		// headshot, and GunScript walks up from the head to find the receiver on the body.
		GameObject z = Obj(name, tag: tag);
		z.AddComponent<Animation>();
		z.AddComponent<NavigationAgentComponent>();
		Add<EnemyDamageReceiver>(z, e => e.hitPoints = hitPoints);
		// Kinematic, so physics does not push the walker.
		Add<Rigidbody>(z, r => r.isKinematic = true);
		Add<BoxCollider>(z, b => { b.size = new Vector3(0.8f, 1.6f, 0.8f); b.center = new Vector3(0, 0.8f, 0); });
		z.AddComponent<UseEffects>();
		GameObject head = Obj("head", z, new Vector3(0, 1.8f, 0));
		Collider<SphereCollider>(head).radius = 0.2f;
		// setIndex 1 gives the head a hit-effect set apart from the body's default of 0.
		Add<UseEffects>(head, u => u.setIndex = 1);
		return z;
	}

	static GameObject Zombie(string name, float hitPoints)
	{
		GameObject z = Walker(name, hitPoints, "zombie");
		z.AddComponent<ZombieBehaviour>();
		z.AddComponent<FootprintComponent>();
		Add<Interaction_Chase>(z, c => c.arrival = 0.8f);
		z.AddComponent<ZombieChasingScript>();
		return Prefab(z);
	}

	static void Creators(LevelInfo info, bool monsters, Vector3 at)
	{
		// Level1 finds this grid by the name "PathGrid" to parent its obstacle.
		GameObject grid = Obj("PathGrid", tag: "PathGridWithObstacles");
		grid.AddComponent<PathManagerComponent>();
		grid.AddComponent<ObstacleGridComponent>();
		Add<ZombieCreator>(Obj("ZombieCreator", pos: at), c =>
		{
			// A zombie has 100 hit points, a monster 250 and twice the size. At 40 damage a pistol
			// needs three body hits on a zombie (100, 60, 20, then −20); a head hit counts as
			// critical only when it is the killing hit, with hit points at or below the gun's
			// damage.
			c.createThis = new[] { Zombie("zombie", 100), Zombie("monster", 250) };
			c.createThis[1].transform.localScale = new Vector3(2, 2, 2);
			// Level passes monsters = true only for level6.
			c.monsters = monsters; c.startDelay = 1; c.spawnCooloff = 3;
		});
	}

	static void Civvies(LevelInfo info, bool patrol)
	{
		// Fleeing civvies run away from level 2's zombies to an exit 17 or 18 m off (GetExit never picks the
		// nearest); patrolling ones cross the field between exits.
		info.exits = (patrol ? new[] { new Vector3(12, 0, 25), new Vector3(-12, 0, 35), new Vector3(12, 0, 45) }
			: new[] { new Vector3(-30, 0, 24), new Vector3(-16, 0, 26), new Vector3(-24, 0, 8) })
			.Select((at, i) => Obj("exit" + i, pos: at)).ToArray();
		info.civviesPatrol = patrol;
		// Two civvie kinds, each a 40-point walker tagged civvie, so a single pistol hit (40)
		// drops hit points to 0 and kills.
		Add<CivvieCreator>(Obj("CivvieCreator", pos: new Vector3(-12, 0, 20)), c => c.civvies = new[] { "civvieman", "civviewoman" }.Select(n =>
		{
			GameObject v = Walker(n, 40, "civvie");
			Add<CivvieRunAwayBehaviour>(v, b => { b.fleeAnimations = new[] { Anim("run"), Anim("Walk"), Anim("injuredWalk") }; b.dieAnimations = new[] { Anim("die") }; });
			v.AddComponent<Interaction_Exit>();
			return Prefab(v);
		}).ToArray());
	}

	static void Range(LevelInfo info)
	{
		GameObject target = Obj("target");
		// The range target is a small sphere with no EnemyDamageReceiver, so GunScript never marks
		// a hit on it as critical.
		target.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		target.AddComponent<MeshRenderer>();
		target.AddComponent<SphereCollider>();
		target.AddComponent<HitTarget>();
		Prefab(target);
		GameObject range = Obj("Range");
		Add<TargetManager>(range, t =>
		{
			t.rangeNumTargets = 10; t.rangeMaxTargets = 2;
			t.slots = Enumerable.Range(0, 3).Select(i =>
			{
				// Three 6 × 2 slots at x −8, 0 and 8, 15 m ahead, all showing the same target
				// prefab.
				GameObject slot = Obj("slot" + i, range, new Vector3(i * 8 - 8, 1, 15));
				slot.transform.localScale = new Vector3(6, 2, 0.1f);
				slot.AddComponent<MeshRenderer>();
				Add<ShowTarget>(slot, st => st.prefabTarget = target);
				return slot;
			}).ToArray();
		});
	}

	static void Tutorial()
	{
		GameObject player = Player(new Vector3(0, 1.5f, 0), false);
		LevelInfo info = Manager(LevelInfo.LevelType.Survival, player, false);
		info.headshotUnlock = false;
		Obj("title").AddComponent<GUIText>().text = "TUTORIAL";
		Add<Animation>(Obj("FatZombie", pos: new Vector3(0, 0, 12)), a => a.clip = Anim("idle"));
		GameObject civvie = Obj("Civvie", pos: new Vector3(-5, 0, 10));
		civvie.AddComponent<Animation>();
		civvie.AddComponent<NavigationAgentComponent>();
		Add<Interaction_Exit>(civvie, e => e.exit = Obj("exit", pos: new Vector3(5, 0, 30)));
		GameObject g = Obj("Tutorial");
		Add<AudioSource>(g, a => a.clip = Clip("click"));
		string[] texts = { "Welcome to the training ground.", "Drag to look around. Tap Z to aim.", "Tap A to fire. The civvie runs!", "Tap W to change guns.", "Each level has its objectives.", "Good luck!" };
		// global:: is needed because inside Scenes the name Tutorial means the method of that
		// name.
		Add<global::Tutorial>(g, t =>
		{
			int n = texts.Length;
			t.skin = skin; t.texts = texts; t.civvieRun = 2;
			// One flag per text in each array: frozens and titles are set only at step 0, nexts on
			// every step but the last, and aims, fires, selectWeapons and objectives from steps 1,
			// 2, 3 and 4 on; step 2 thus has next, aim and fire set.
			t.frozens = texts.Select((x, i) => i == 0).ToArray(); t.skips = new bool[n];
			t.nexts = texts.Select((x, i) => i < n - 1).ToArray();
			t.aims = texts.Select((x, i) => i >= 1).ToArray();
			t.fires = texts.Select((x, i) => i >= 2).ToArray();
			t.selectWeapons = texts.Select((x, i) => i >= 3).ToArray();
			t.objectives = texts.Select((x, i) => i >= 4).ToArray();
			t.titles = texts.Select((x, i) => i == 0).ToArray();
		});
	}

	// level0 shooting range, level1 kill zombies, level2 evacuate civvies, level3 countdown range,
	// level4 zombie snipers, level5 survival with portals, level6 kill zombies among patrolling civvies.
	static readonly LevelInfo.LevelType[] Types = {
		LevelInfo.LevelType.ShootingRange, LevelInfo.LevelType.KillNumZombies, LevelInfo.LevelType.CivvieExit,
		LevelInfo.LevelType.Countdown, LevelInfo.LevelType.KillNumZombies, LevelInfo.LevelType.Survival, LevelInfo.LevelType.KillNumZombies
	};

	static void Level(int n)
	{
		GameObject player = Player(new Vector3(0, 1.5f, 0), n != 5);
		LevelInfo info = Manager(Types[n], player, false);
		// These three values are set on every level, whatever its type.
		info.endTime = 60;
		info.civviesToEvac = 3;
		info.maxCivviesOnScreen = 2;
		Obj("mainlight", tag: "mainlight").AddComponent<Light>();
		Add<ChopperMoves>(Obj("Chopper", pos: new Vector3(0, 10, 50)), c => c.target = Obj("chopperTarget", pos: new Vector3(0, 30, 80)).transform);
		// level0 and level3 get the range, and level3 also slow motion; zombies come in levels 1,
		// 2 and 6, and civvies in 2 and 6, with level6's civvies patrolling and never injured.
		if (n == 0 || n == 3) Range(info);
		if (n == 3) info.gameObject.AddComponent<SloMo>();
		// The zombie creator stands at (4, 0, 26) in level2 and at (0, 0, 30) in levels 1 and 6.
		if (n == 1 || n == 2 || n == 6) Creators(info, n == 6, n == 2 ? new Vector3(4, 0, 26) : new Vector3(0, 0, 30));
		if (n == 2 || n == 6) Civvies(info, n == 6);
		if (n == 6) info.injuredCivvies = false;
		if (n == 1) Level1();
		// Add returns the CarColor, whose gameObject then gets a renderer.
		if (n == 2) Add<CarColor>(Obj("car", pos: new Vector3(-4, 0, 8)), c => c.carColor = Color.red).gameObject.AddComponent<MeshRenderer>();
		if (n == 4) Snipers(player);
		if (n == 5) Level5(player);
	}

	static void Level1()
	{
		// Four crates 3 m apart, at x −4.5, −1.5, 1.5 and 4.5, 8 m ahead.
		for (int i = 0; i < 4; i++)
		{
			GameObject crate = Obj("crate" + i, pos: new Vector3(i * 3 - 4.5f, 0.5f, 8));
			crate.AddComponent<BoxCollider>();
			crate.AddComponent<CrateSurprise>();
		}
		GameObject alarm = Obj("alarm", pos: new Vector3(0, 0.5f, 20));
		// The alarm and the sound box are 20 m wide trigger strips across the field, at z 20 and z
		// 15.
		Collider<BoxCollider>(alarm, true).size = new Vector3(20, 1, 1);
		alarm.AddComponent<AudioSource>();
		Add<ProximityAlarm>(alarm, a => { a.alarm = Clip("alarm"); a.cooloffSeconds = 5; });
		GameObject box = Obj("soundbox", pos: new Vector3(0, 0.5f, 15));
		Collider<BoxCollider>(box, true).size = new Vector3(20, 1, 1);
		box.AddComponent<AudioSource>();
		Add<SoundBox>(box, b => b.clips = new[] { Clip("groan1"), Clip("groan2") });
		// Needs the PathGrid that Creators made; Level calls Creators before Level1, and this
		// order must stay, since Find gives null when no object has the name.
		GameObject obstacle = Obj("obstacle", GameObject.Find("PathGrid"), new Vector3(5, 0.5f, 12));
		obstacle.AddComponent<MeshRenderer>();
		obstacle.AddComponent<BoxCollider>();
		Add<ToggleFootprint>(obstacle, t => t.toggleTime = 3);
	}

	static void Snipers(GameObject player)
	{
		GameObject flare = Obj("flare");
		// The sniper's projectile carries the player as its target and 100 damage.
		Add<SniperFlareCollision>(flare, f => { f.target = player.transform; f.damage = 100; });
		flare.AddComponent<Rigidbody>();
		Collider<SphereCollider>(flare).radius = 0.2f;
		GameObject position = Obj("sniperposition", pos: new Vector3(6, 0, 20));
		Collider<SphereCollider>(position, true).radius = 0.3f;
		position.AddComponent<SniperInPosition>();
		// Snipers are 80-point walkers tagged zombie, so a pistol needs two body hits (80, 40, 0).
		GameObject sniper = Walker("sniper", 80, "zombie");
		Add<ZombieSniperBehaviour>(sniper, b => { b.projectiles = new[] { Prefab(flare) }; b.aimSpread = 0.1f; b.walkSpeed = 0.2f; b.bulletSpeed = 30; });
		Add<ZombieSniperCreator>(Obj("SniperCreator", pos: new Vector3(-6, 0, 30)), c => { c.createThis = new[] { Prefab(sniper) }; c.sniperPosition = position.transform; c.spawnCooloff = 3; c.scanFrequency = 2; });
	}

	static void Level5(GameObject player)
	{
		// player.audio is the AudioSource that Player adds first, so it is present here.
		player.audio.clip = Clip("fly");
		// Three fly spots at x −10, 0 and 10, at the player's 1.5 m height.
		Add<PlayerFlyScript>(player, f => f.locations = Enumerable.Range(0, 3).Select(i => Obj("location" + i, pos: new Vector3(i * 10 - 10, 1.5f, 0)).transform).ToArray());
		for (int i = 0; i < 2; i++)
		{
			// Two portals at x −10 and 10, 15 m ahead, each with a particle flare child.
			GameObject portal = Obj("portal" + i, pos: new Vector3(i * 20 - 10, 1.5f, 15));
			portal.AddComponent<BoxCollider>();
			portal.AddComponent<PlayerPortal>();
			Obj("Flare", portal).AddComponent<ParticleSystem>();
		}
		GameObject civvie = Walker("CivvieFemale", 40, "civvie");
		civvie.transform.position = new Vector3(0, 0, 12);
		civvie.AddComponent<CivvieFemaleBehaviour>();
		// The wandering civvie gets three nodes at x −6, 0 and 6, 18 m ahead.
		Add<Interaction_Random>(civvie, r => r.nodes = Enumerable.Range(0, 3).Select(i => Obj("node" + i, pos: new Vector3(i * 6 - 6, 0, 18))).ToArray());
		Add<GUITexture>(Obj("flash"), g => g.texture = Tex("flash")).gameObject.AddComponent<RandomizeColor>();
		GameObject hidden = Obj("hidden");
		Obj("hiddenpart", hidden).AddComponent<MeshRenderer>();
		Add<RemoveRenderers>(Obj("hider"), r => r.rendererParents = new[] { hidden });
		GameObject building = Obj("building", pos: new Vector3(0, 0, 40));
		for (int i = 0; i < 2; i++)
		{
			GameObject part = Obj("part" + i, building, new Vector3(i * 2, 0, 0));
			// A one-triangle mesh with matching normals and three UVs.
			Add<MeshFilter>(part, f => f.mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward }, uv = new Vector2[3], triangles = new[] { 0, 1, 2 } });
			part.AddComponent<MeshRenderer>();
		}
		Add<MeshMerger>(building, m => m.meshFilters = new MeshFilter[0]);
		Add<PauseButton>(Obj("pausebutton"), p => { p.guiSkin = skin; p.fontLarge = new Font { name = "large" }; p.fontSmall = new Font { name = "small" }; });
		Obj("multitouch").AddComponent<TestMulti>();
		Obj("test").AddComponent<Test>();
		Obj("network").AddComponent<NewBehaviourScript>();
	}
}
