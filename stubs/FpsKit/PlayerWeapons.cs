// Stand-in for the FPS kit: the player's weapons, one active at a time; the select button steps through them.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public static GameObject mainCam;
	public static GameObject weaponCam;
	public static bool playerActive = true;
	public static bool canAim = true;
	public GameObject[] weapons = new GameObject[0];
	private int current;

	void Awake () {
		weaponCam = gameObject;
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	void Start () {
		Select(0);
	}

	void NextWeapon () {
		if (weapons.Length > 0) Select((current + 1) % weapons.Length);
	}

	void Select (int index) {
		current = index;
		for (int i = 0; i < weapons.Length; i++) weapons[i].SetActive(i == index);
	}
}
