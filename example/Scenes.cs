// The host's part: builds each scene that the game asks for from the game's real classes, with the
// inspector values and blank placeholder art that the scenes would hold.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Names = {
		"init", "mainmenu", "level0", "level1", "level2", "level3", "level4", "level5", "level6",
		"tutorial", "cutscene", "info", "menu1", "menu2", "menu3"
	};
	static readonly string[] SettingTextures = { "play", "pause", "soundoff", "soundon", "info", "star", "exit", "back", "restart", "settings", "logo", "badge" };
	public static readonly string[] GunNames = { "Pistol", "Shotgun", "Rifle", "Sniper", "AK47" };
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
			default: Level(int.Parse(name.Substring(5))); break;
		}
	}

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
		GameObject m = Obj("Manager", tag: "Manager");
		var info = Add<LevelInfo>(m, l => { l.levelType = type; l.skin = skin; l.textureUnlock = Tex("unlock"); l.exitClip = Clip("exit"); l.civvieExitClip = Clip("evacuated"); });
		m.AddComponent<AudioSource>();
		m.AddComponent<DataMate>();
		m.AddComponent<AdMob>();
		m.AddComponent<EffectsManager>();
		Add<EscapePressed>(m, e => e.backToMenu = !menu);
		Add<MenuSettingManager>(m, s =>
		{
			s.skin = skin; s.bar = Tex("bar"); s.open = Clip("open"); s.done = Clip("done"); s.hasAds = true;
			s.textures = SettingTextures.Select(t => (Texture)Tex(t)).ToList();
			s.hasExit = menu; s.hasBack = !menu; s.hasRestart = !menu;
			s.ScreenpointToAlign = MenuSettingManager.AlignmentScreenpoint.BottomRight;
		});
		GameObject input = Obj("InputManager", m);
		foreach (string label in new[] { "A", "Z", "W" }) Add<TouchButton>(Obj("button" + label, input), b => b.label = label);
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
		GameObject p = Obj("Player", pos: pos, tag: "Player");
		p.AddComponent<AudioSource>();
		p.AddComponent<AimMode>();
		p.AddComponent<TouchLook>();
		Add<SprintDisplay>(p, s => s.scope = Tex("scope"));
		GameObject bullet = Obj("bullet");
		bullet.AddComponent<AudioSource>();
		Obj("bulletobj", bullet).AddComponent<MeshRenderer>();
		Obj("bulletcam", bullet).AddComponent<Camera>();
		Add<BulletScript>(p, b => { b.bulletPrefab = Prefab(bullet); b.headShotBlood = Prefab(Obj("blood")); b.headshotbg = Tex("headshotbg"); b.headshotSounds = new[] { Clip("headshot") }; });
		Add<AttachWeapons>(p, a => a.weapons = Guns());
		Obj("Guns", p);
		Obj("Main Camera", p, tag: "MainCamera").AddComponent<Camera>();
		GameObject wc = Obj("WeaponCamera", p, tag: "WeaponCamera");
		wc.AddComponent<Camera>();
		wc.AddComponent<PlayerWeapons>();
		if (mortal)
		{
			Collider<SphereCollider>(p, true).radius = 0.6f;
			Add<PlayerBehaviour>(p, b => { b.deathSpray = Prefab(Obj("deathspray")); b.deathSounds = new[] { Clip("death") }; });
			Obj("crosshair", p);
		}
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
			float a = (-45 + 15 * i) * Mathf.Deg2Rad;
			var at = new Vector3(10 * Mathf.Sin(a), 1.5f, 10 * Mathf.Cos(a));
			GameObject board = Obj("level" + i, pos: at);
			Collider<BoxCollider>(board).size = new Vector3(2, 1.2f, 0.2f);
			int level = i;
			Add<MenuLevelScript>(board, s => s.scene = "" + level);
			Obj("locked", board, new Vector3(0, 0.3f, 0)).AddComponent<TextMesh>();
			Obj("score", board, new Vector3(0, -0.3f, 0)).AddComponent<TextMesh>();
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
			c.titles = Enumerable.Range(0, 9).Select(i => "Level " + i).ToArray();
			c.instructions = Enumerable.Range(0, 9).Select(i => "Instructions of level " + i).ToArray();
			c.tips = new[] { "Aim for the head", "Fill the headshot bar to unlock a gun", "Save the civvies" };
		});
		GameObject guns = Obj("guns");
		for (int i = 0; i < 5; i++)
		{
			int index = i;
			GameObject g = Obj("gun" + i, guns, new Vector3(i * 2 - 4, 0, 5));
			Add<GunButton>(g, b => { b.index = index; b.name = GunNames[index]; b.skin = skin; b.unlock = Tex("unlockicon"); b.buy = Tex("buy" + index); b.wait = Tex("wait"); });
			g.AddComponent<MeshRenderer>();
			Obj("active", g).AddComponent<MeshRenderer>();
			Obj("green", g).AddComponent<MeshRenderer>();
		}
		Obj("UnityGameObjectReceiver").AddComponent<UnityGameObjectReceiver>();
	}

	static void Info()
	{
		GameObject g = Obj("Info");
		g.AddComponent<AudioSource>();
		g.AddComponent<EscapePressed>();
		Add<InfoBackButton>(g, b => { b.skin = skin; b.button = Clip("button"); b.txtMain = "A zombie sniper game"; });
	}

	static void Menu3()
	{
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		Add<MenuNewScript>(Obj("Menu"), m => m.levelTextures = Enumerable.Range(0, 4).Select(i => Tex("level" + i)).ToArray());
		Obj("Gesture").AddComponent<Gesture>();
		GameObject ring = Obj("ring");
		ring.AddComponent<MenuHelper>();
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Obj("button" + i, ring, new Vector3(i * 3 - 3, 0, 10), "MenuButton");
			Collider<BoxCollider>(b).size = new Vector3(2, 2, 0.2f);
			int level = i + 2;
			Add<MenuLevel>(b, l => l.level = level);
		}
	}

	static void Tutorial() { }
	static void Level(int n) { }
}
