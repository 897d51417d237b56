/*
 * Hides this object once the stored "numplays" is above 2, so it shows only for values 0 to 2.
 */
using UnityEngine;

public class ShowInstructions : MonoBehaviour {

    public bool incrementer;


    // Use this for initialization
    void Start () {
        int numPlays = PlayerPrefs.GetInt("numplays", 0);
        if (numPlays > 2) {
            gameObject.active = false;
        }
	}
	
}
