// Stand-in for the FPS kit: which set of hit effects a surface uses.
using UnityEngine;

public class UseEffects : MonoBehaviour {
	public int setIndex;
}
