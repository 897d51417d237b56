/*
 * Runs one pop-up target per slot as a state machine. Create spawns prefabTarget just below the
 * slot's top edge. In state 0 the target rises, in 1 it slides across at a random speed, and in 2
 * it sinks. In state 3 it is destroyed and TargetFinished is sent upward. Hit jumps straight to
 * state 3. The end of state 2 first broadcasts TargetMissed to LevelInfo. Create does nothing
 * unless the state is -1.
 */
using UnityEngine;

public class ShowTarget : MonoBehaviour {

    public bool targetShot = false;
    public bool targetRunning = false;
    public GameObject prefabTarget;
    GameObject target;
    Vector3 targetY, targetX, targetEnd;
    public float smoothXTimeLow = 3.0f, smoothXTimeHigh = 5.0f;
    public float smoothYTime = 1.0f;
    LevelInfo levelInfo;

    void Start() {

        if (smoothXTimeHigh <= smoothXTimeLow) {
            Debug.LogError("smoothXTimeHigh <= smoothXTimeLow");
        }
        levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
    }

    /// <summary>
    /// -1 means no target is live; 0 to 3 are the rising, sliding, sinking and finishing stages.
    /// </summary>
    int targetState = -1;

    /* Called from spawn manager */
    void Create()
    {
        if (targetState == -1)
        {
            target = null;

            targetState = 0;

            float width = transform.renderer.bounds.size.x;
			
			speed = Random.Range(smoothXTimeLow, smoothXTimeHigh);

            // Travel limits are the slot edges pulled in by half the prefab's bounds height; a
            // slot at x = 0 with width 10 and a prefab of height 1 gives startx = -4.5 and endx =
            // 4.5.
            float startx = transform.position.x - width / 2 + prefabTarget.renderer.bounds.size.y / 2;
            float endx = transform.position.x + width / 2 - prefabTarget.renderer.bounds.size.y / 2;
			
            leftToRight = (Random.value > 0.5);

            // With that slot, a target moving right starts in [-4.5, 2.5] and one moving left
            // starts in [1.5, 4.5].
            float fromX = (leftToRight ? Random.Range(startx, startx + width * 0.7f) : Random.Range(endx - width * 0.3f, endx));
            float toX = (leftToRight ? endx : startx);

            // The target spawns half a prefab height below the slot's top edge, rises one prefab
            // height to targetY, slides to toX, then sinks back to its spawn height.
            Vector3 fromY = new Vector3(fromX, (transform.position.y + transform.renderer.bounds.size.y / 2) - prefabTarget.renderer.bounds.size.y / 2, transform.position.z);
            targetY = new Vector3(fromX, fromY.y + prefabTarget.renderer.bounds.size.y, fromY.z);

            targetX = new Vector3(toX, targetY.y, fromY.z);

            targetEnd = new Vector3(toX, fromY.y, fromY.z);

            Quaternion q = transform.rotation;
            q.Set(0, 180, 0, 0);

            target = Instantiate(prefabTarget, fromY, q) as GameObject;
            target.transform.parent = transform;

            // The target is a child of this slot, and Created reaches the ancestors, where a
            // handler counts live targets.
            SendMessageUpwards("Created");
        }
    }

    void Hit() 
   {
        targetState = 3;
    }
	

    bool leftToRight;
	float speed;
    void Update() 
    {
        if (target != null) {

            // Move to the "top"
            if (targetState == 0) {
                // Lerp only approaches its goal, so a 0.01 tolerance is needed for the state to
                // advance.
                if (target.transform.position.y >= targetY.y - 0.01f) {
                    targetState = 1;
                }
            }

            // Move to the end along X
            else if (targetState == 1) {
                if (leftToRight) {
                    if (target.transform.position.x >= targetX.x - 0.01f) {
                        targetState = 2;
                    }
                }

                if (!leftToRight) {
                    if (target.transform.position.x <= targetX.x + 0.01f) {
                        targetState = 2;
                    }
                }
            } else if (targetState == 2) {
                if (target.transform.position.y <= targetEnd.y + 0.01f) {
                    levelInfo.BroadcastMessage("TargetMissed");
                    targetState = 3;
                }
            }

            switch (targetState) {
                case 0:
                    // Each frame covers deltaTime * smoothYTime of the remaining distance; with 1
                    // at 60 fps that is about 1.7%, which eases the target out.
                    target.transform.position = Vector3.Lerp(target.transform.position, targetY, Time.deltaTime * smoothYTime);
                    break;
                case 1:
                    // MoveTowards moves speed units per second at a constant rate, and speed was
                    // picked between smoothXTimeLow and smoothXTimeHigh.
                    target.transform.position = Vector3.MoveTowards(target.transform.position, targetX, Time.deltaTime * speed);
                    break;
                case 2:
                    target.transform.position = Vector3.Lerp(target.transform.position, targetEnd, Time.deltaTime * (smoothYTime * 2f));
                    break;
                case 3:
                    // Destroying the target and returning to -1 in the same frame frees the slot
                    // for the next Create.
                    Destroy(target);
                    SendMessageUpwards("TargetFinished");
                    targetState = -1;
                    break;
            }
        }
    }
}
