/*
 * Plays a slow-motion bullet-cam for a headshot. Start spawns a bullet prefab with its own camera
 * once. HeadshotSloMo then aims that bullet from this object at the hit point, swaps the player
 * cameras for the bullet camera and nearly freezes time. Update moves the bullet and camera each
 * frame and applies effects to each listed hit the bullet reaches. Once no unreached critical hit
 * remains, it sends damage to all hits and drops to 0.2 time scale. BackToNormal, invoked 0.3
 * scaled seconds later, restores cameras, field of view, time scale and bullet position, while
 * ForceNotRun ends a sequence that never finishes.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	private bool run;

	private GameObject bullet;
	private Camera cam;
	private Vector3 target;
	public GameObject bulletPrefab;
	private Transform bulletobj;

	private Vector3 camTarget;
	/// <summary>
	/// Every hit of the current sequence; only unprocessed critical ones keep the flight going.
	/// </summary>
	private HeadshotInfo[] hits;
	public GameObject headShotBlood;
	public Texture2D headshotbg;
	
	private float wCamFOV;
	private float mCamFOV;
	private SprintDisplay sprintDisplay;
	private EffectsManager effectsManager;
	private Rect rect;

	private float targetFOV = 5;
	Vector3 camLocalPos;
	public AudioClip[] headshotSounds;
	void Awake() {
		// Full-screen rectangle for the overlay, taken once from the screen size at Awake.
		rect = new Rect(0,0,Screen.width,Screen.height);
		effectsManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<EffectsManager>();
		sprintDisplay = gameObject.GetComponentInChildren<SprintDisplay>();
	}

	private void Start () {
		bullet = Instantiate(bulletPrefab) as GameObject;
		bulletobj = bullet.transform.FindChild("bulletobj");
		cam = bullet.GetComponentInChildren<Camera>();
		// Stays off until HeadshotSloMo; its far clip plane copies the main camera's so the
		// slow-mo view reaches as far.
		cam.enabled = false;
		cam.camera.far = PlayerWeapons.mainCam.camera.far;
		// Saved so BackToNormal can put the camera back after each sequence moves it toward
		// camTarget.
		camLocalPos = cam.transform.localPosition;
	}

	// hi = HeadshotInfo of the head being shot
	// all = HeadhotInfo[] of all levelinfo critical headshots
	// caller = LevelInfo that called us
	public void HeadshotSloMo(HeadshotInfo hi, HeadshotInfo[] all, LevelInfo caller) {
		target = hi.hit.point;
		hits = all;
		
		bullet.transform.position = gameObject.transform.position;
		bullet.transform.localRotation = gameObject.transform.localRotation;
	
		sprintDisplay.BroadcastMessage("NoScope");

		bullet.transform.LookAt(target);
		// After LookAt, turns the bullet a further 90 degrees about its own x axis.
		bullet.transform.Rotate(Vector3.left * -90);
		
		cam.enabled = true;

		// Cam target is a bit of a random whack near the player, just to make it a bit more replayable
		float x = Random.Range(0.005f,0.013f);
		float y = Random.Range(0.005f,0.020f);
		float z = Random.Range(-0.005f,-0.010f);

		if(Random.value > 0.5f) y = -y;
		
		Vector3 tmp = cam.transform.localPosition;
		// Local x shifts by 0.005 to 0.020 and local y by 0.005 to 0.013, each with a random sign;
		// z is kept.
		camTarget = new Vector3(tmp.x + ((Random.value > 0.5f)?y:-y),tmp.y + ((Random.value > 0.5f)?x:-x),tmp.z );

		// Invoke delays count scaled time, so at 0.0005 the 0.01 second ForceNotRun delay below
		// lasts about 20 real seconds.
		Time.timeScale = 0.0005f;
		
		PlayerWeapons.weaponCam.camera.enabled = false;
		PlayerWeapons.mainCam.camera.enabled = false;
		
		// Saved here and written back in BackToNormal.
		wCamFOV = PlayerWeapons.weaponCam.camera.fieldOfView;
		mCamFOV = PlayerWeapons.mainCam.camera.fieldOfView;
		bulletobj.renderer.enabled = true;
		run = true;
		// if the player doesn't hit anything, forcefully end
		Invoke("ForceNotRun",0.01f);
	}

	/// <summary>
	/// Same exit as the end of Update, but without damage or hit effects.
	/// </summary>
	private void ForceNotRun() {
		if(run) {
			Time.timeScale = 0.2f;
			Invoke("BackToNormal",0.3f);
			run = false;
		}
	}
	
	private void Update () {
		
		if(!run) {
			return;
		}
		bulletobj.Rotate(0,10,0);
		
		// Time.deltaTime is scaled, so at 60 frames a second and 0.0005 scale it is about
		// 0.0000083, and times 6000 gives 0.05: each frame covers 5 percent of the remaining
		// distance.
		bullet.transform.position = Vector3.Lerp(bullet.transform.position,target,Time.deltaTime * 6000);
		cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition,camTarget,Time.deltaTime * 6000);

		cam.transform.LookAt(bullet.transform);

		// Anything is still left to be shot?
		bool end = true;
		Vector3 pos = bullet.transform.position;
		
		foreach(HeadshotInfo hit in hits) {
			// if not processed, player hasn't hit this body
			if(!hit.processedHit && Vector3.Distance(pos,hit.hit.point) < 0.1) {
				hit.processedHit = true;
				DoHitEffects(hit);
				Instantiate(headShotBlood,hit.hit.point,hit.hit.rigidbody.rotation);
				if(headshotSounds != null && headshotSounds.Length > 0) {
					bullet.audio.PlayOneShot(headshotSounds[Random.Range(0,headshotSounds.Length)]);
				}
				// player has hit this body, sweet!
			}
			else if(!hit.processedHit && hit.critical) {
				end = false;
			}
			
		}
		if(end) {
			bulletobj.renderer.enabled = false;
			// Damage goes to every hit with a collider, reached or not; non-critical ones get hit
			// effects here.
			foreach(HeadshotInfo hit in hits) {
				if(hit.hit.collider != null) {
					hit.hit.collider.SendMessageUpwards("ApplyDamage",hit,SendMessageOptions.DontRequireReceiver);
					if(!hit.critical) {
						DoHitEffects(hit);
					}
				}
			}

			// 0.3 scaled seconds at 0.2 scale gives 1.5 real seconds of slow motion before
			// BackToNormal.
			Time.timeScale = 0.2f;
			
			Invoke("BackToNormal",0.3f);
			run = false;
			// A pending ForceNotRun from this sequence could otherwise end a later sequence early.
			CancelInvoke("ForceNotRun");
		}
	}
	
	private void BackToNormal() {
		sprintDisplay.BroadcastMessage("ScopeReset");
		PlayerWeapons.weaponCam.camera.enabled = true;
		PlayerWeapons.mainCam.camera.enabled = true;
		
		PlayerWeapons.weaponCam.camera.fieldOfView = wCamFOV;
		PlayerWeapons.mainCam.camera.fieldOfView = mCamFOV;
		cam.enabled = false;
		Time.timeScale = 1;
		bullet.transform.position = gameObject.transform.position;
		bullet.transform.localRotation = gameObject.transform.localRotation;
		cam.transform.localPosition = camLocalPos;
	}
	
	private void DoHitEffects(HeadshotInfo hi) {
		UseEffects useEffects = null;
		
		if(hi.hit.collider != null) {
			useEffects = hi.hit.collider.gameObject.GetComponent<UseEffects>();
		}
		
		if(useEffects != null) {
			// Turns the decal's up axis onto the surface normal.
			Quaternion rot = Quaternion.FromToRotation(Vector3.up,hi.hit.normal);
			int index = hi.hit.collider.gameObject.GetComponent<UseEffects>().setIndex;
			
			DecalInfo decalInfo = new DecalInfo();
			decalInfo.hitPoint = hi.hit.point;
			decalInfo.hitRotation = rot;
			decalInfo.trans = hi.hit.transform;
			decalInfo.normal = hi.hit.normal;
			decalInfo.effectIndex = index;
			decalInfo.quickRemove = true;

			effectsManager.SendMessage("ApplyDecal",decalInfo,SendMessageOptions.DontRequireReceiver);
		}
		
		// Pushes the body at the hit point along direction, scaled by force.
		if (hi.hit.rigidbody) {
			hi.hit.rigidbody.AddForceAtPosition(hi.force * hi.direction, hi.hit.point);
		}
	}
	
	private void OnGUI() {
		if(!run) {
			return;
		}
		// Drawn only while the flight runs, stretched over the whole screen.
		GUI.DrawTexture(rect,headshotbg,ScaleMode.StretchToFill);
	}
}
