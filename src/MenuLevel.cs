/*
 * Holds the scene index that MenuHelper loads when this menu button is tapped.
 */
using UnityEngine;

public class MenuLevel : MonoBehaviour {

	public int level;
	public int efficiency;

	void Start () {
		
	}
	
	void Update () {
		
	}
}
