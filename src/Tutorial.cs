/*
 * Runs a step-by-step tutorial: idx selects the current step, and the public arrays are parallel
 * per-step tables read at that index. Start caches scene objects, lays out the buttons and calls
 * Next to show step 0. The Next and Back buttons in OnGUI move idx and call Reset, which reapplies
 * every flag for the new step. Separately, Update plays random idle and attack clips on the
 * zombie, with at most one state change per 5 seconds.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	public static int num = 15;
	/// <summary>
	/// Starts at -1 so that the Next call at the end of Start lands on step 0.
	/// </summary>
	public int idx = -1;

	public bool[] frozens = new bool[num];
	public bool[] skips   = new bool[num];
	public bool[] nexts   = new bool[num];
	public bool[] fires   = new bool[num];
	public bool[] aims   = new bool[num];
	public bool[] objectives   = new bool[num];
	public bool[] titles   = new bool[num];
	public bool[] selectWeapons   = new bool[num];

	public string[] texts = new string[num];
	/// <summary>
	/// Reset sends DelayedStart to the civvie whenever this step is entered, including again after
	/// Back.
	/// </summary>
	public int civvieRun = 2;

	public GUISkin skin;

	private Rect rect;
	private Rect rectBack;
	private Rect rectButton;
	private Rect rectButtonBack;
	private Rect rectButtonSkip;
	private Rect rectButtonNext;
	
	private GUIContent content;
	private GUIContent contentBack;
	private GUIContent contentButton;
	private GUIContent contentButtonBack;
	private GUIContent contentButtonSkip;
	
	private GUIStyle style;
	private GUIStyle styleBack;
	private GUIStyle styleButton;

	private GameObject player;
	private GameObject civvie;

	private GameObject zombie;
	private Animation zAnim;
	private float cooldown;
	private TouchButton aim;
	private TouchButton fire1;
	private TouchButton selectWeapon;
	private GameObject title;
	private AmmoDisplay[] ammos;

	private GameObject crosshair;
	private bool showContent = true;

	private enum ZState { idle, attack }
	private ZState state;
	private LevelInfo levelInfo;

	private bool tablet;

	void OnApplicationPause(bool paused) 
	{
		if (paused)
		{
			FlurryWrapper.Stop();
		}
	}
	
	void OnApplicationQuit() 
	{
		FlurryWrapper.Stop();
	}

	// Use this for initialization
	void Start () 
	{
		FlurryWrapper.PageView();
		FlurryWrapper.SendEvent("Started Tutorial");
		
		tablet = Screen.width > 800;

		levelInfo = GameObject.Find("Manager").GetComponent<LevelInfo>();
		levelInfo.level = "-1";


		GameObject gameObj = GameObject.Find("Guns");
		ammos = gameObj.GetComponentsInChildren<AmmoDisplay>();

		crosshair = GameObject.Find("crosshair");


		GameObject im = GameObject.Find("InputManager");
		TouchButton[] tbs = im.GetComponentsInChildren<TouchButton>();
		// Buttons are told apart by label: Z becomes aim, A becomes fire1, and any other label
		// becomes selectWeapon, with the last such button found winning.
		foreach( TouchButton tb in tbs )
		{
			if( "Z" == tb.label )
			{
				aim = tb;
			}
			else if( "A" == tb.label )
			{
				fire1 = tb;
			}
			else
			{
				selectWeapon = tb;
			}
		}

		player  = GameObject.Find("Player");
		zombie  = GameObject.Find("FatZombie");
		civvie  = GameObject.Find("Civvie");

		title = GameObject.Find("title");

		zAnim   = zombie.GetComponent<Animation>();


		style = tablet ? skin.GetStyle("instructionsbig") : skin.GetStyle("instructions");
		styleBack = tablet ? skin.GetStyle("instructionsbigback") : skin.GetStyle("instructionsback");

		styleButton = skin.GetStyle("button");
		contentButton = new GUIContent("Next");
		Vector2 size = styleButton.CalcSize(contentButton);
		// Next sits flush at the bottom right; Back and Skip follow leftwards, each leaving a gap
		// of half its own width. At 1024x768 with Next and Back 80 wide and Skip 60 wide: Next
		// x=944, Back x=944-80-40=824, Skip x=824-60-30=734.
		rectButton = new Rect(Screen.width - size.x, Screen.height - size.y, size.x, size.y);

		contentButtonBack = new GUIContent("Back");
		Vector2 sizeBack = styleButton.CalcSize(contentButtonBack);
		rectButtonBack = new Rect(rectButton.x - sizeBack.x - sizeBack.x/2, Screen.height - size.y, sizeBack.x, sizeBack.y);

		contentButtonSkip = new GUIContent("Skip");
		Vector2 sizeSkip = styleButton.CalcSize(contentButtonSkip);
		rectButtonSkip = new Rect(rectButtonBack.x - sizeSkip.x - sizeSkip.x/2, Screen.height - size.y, sizeSkip.x, sizeSkip.y);

		state = ZState.idle;

		Next();

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (cooldown + 5.0f < Time.time)
		{
			ZombieAnim();
		}
	}

	private void ZombieAnim()
	{
		float r;
		ZState newState = ZState.idle;
		// Idle turns to attack on about 2% of rolls; attack stays attack on 25% and otherwise
		// returns to idle. Rolls repeat every frame until one differs, and each change restarts
		// the 5-second wait.
		switch (state)
		{
		case ZState.idle:
			r = Random.value;
			if (r > 0.98)
			{
				newState = ZState.attack;
			}
			break;
		case ZState.attack:
			r = Random.value;
			if (r > 0.75)
			{
				newState = ZState.attack;
			}
			break;
		}
		
		if (newState != state)
		{
			cooldown = Time.time;
			state = newState;
			string anim = GetAnim(state);
			if (anim != null)
			{
				if(!zAnim.isPlaying) zAnim.Play();
				zAnim.CrossFade(anim, 0.5f);
			}
			else
			{
				zAnim.Stop();
			}
		}
	}
	
	
	void Idle()
	{
		zAnim.CrossFade("idle", 0.5f);
	}
	
	string GetAnim(ZState state)
	{
		switch (state)
		{
		case ZState.idle:
			{
				return "idle";
			}
		}
		// Any non-idle state returns attack1 and schedules a crossfade back to the idle clip 0.5
		// seconds later, while state stays attack.
		Invoke("Idle", 0.5f);
		return "attack1";
	}


	void Reset()
	{
		// The text is measured and anchored 5 pixels from the right edge, centred 10 pixels below
		// mid-height, with a copy shifted one pixel down and right as its backing.
		content = new GUIContent(texts[idx]);
		Vector2 size = style.CalcSize(content);

		rect = new Rect(Screen.width - size.x - 5, Screen.height / 2 - size.y/2 + 10, size.x, size.y);
		rectBack = new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height);


		if (frozens[idx])
		{
			player.BroadcastMessage("Freeze");
			crosshair.SetActive(false);
			PlayerWeapons.weaponCam.camera.gameObject.SetActive(false);
		}
		else
		{
			player.BroadcastMessage("UnFreeze");
			crosshair.SetActive(true);
			PlayerWeapons.weaponCam.camera.gameObject.SetActive(true);
		}

		if (idx == civvieRun)
		{
			civvie.BroadcastMessage("DelayedStart");
		}
		
		aim.show = aims[idx];
		aim.showOverride = !aims[idx];
		fire1.show = fires[idx];
		selectWeapon.show = selectWeapons[idx];
		title.active = titles[idx];

		foreach( AmmoDisplay ammo in ammos )
		{
			ammo.show = selectWeapons[idx];
		}

		levelInfo.show = objectives[idx];


		// On the last step, RemoveText hides the instruction text 10 seconds later.
		if (idx == nexts.Length - 1)
		{
			Invoke("RemoveText", 10f);
		}

	}
	
	void RemoveText()
	{
		showContent = false;
	}
	
	void Next()
	{
		idx++;
		Reset();
	}
	
	void Back()
	{
		idx--;
		// Leaving the last step cancels that pending hide and shows the text again, or it would
		// vanish on the earlier step.
		CancelInvoke("RemoveText");
		showContent = true;
		Reset();
	}

	void OnGUI()
	{
		if (showContent)
		{
			GUI.Label(rectBack, content, styleBack);
			GUI.Label(rect, content, style);
		}
		
		
		if (GUI.Button(rectButtonSkip, contentButtonSkip, styleButton))
		{
			gameObject.audio.Play();
			FlurryWrapper.SendEvent("Skipped Tutorial");
			Application.LoadLevel("mainmenu");
		}
		
		// The && short-circuits, so Back is not drawn at all on step 0, and Next is drawn only on
		// steps whose nexts flag is set.
		if (idx > 0 && GUI.Button(rectButtonBack, contentButtonBack, styleButton))
		{
			gameObject.audio.Play();
			Back();
		}
		
		
		if (nexts[idx] && GUI.Button(rectButton, contentButton, styleButton))
		{
			gameObject.audio.Play();
			Next();
		}
		

	}
}
