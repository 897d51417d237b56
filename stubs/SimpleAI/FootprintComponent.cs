// Stand-in for SimpleAI: the cells an object stands on. Nothing here reads them: agents steer straight.
using UnityEngine;

public class FootprintComponent : MonoBehaviour {
}
