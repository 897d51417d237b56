/*
 * Switches this object's renderer and collider on and off together, starting from a random state
 * with the first flip after 1 s. After each flip it calls Rasterize on the ObstacleGridComponent
 * found by tag.
 */
using UnityEngine;

public class ToggleFootprint : MonoBehaviour {

    public float toggleTime = 10.0f;
    bool toggle = true;
    ObstacleGridComponent obstacleGridComponent;
    void Start()
    {
        GameObject go = GameObject.FindGameObjectWithTag("PathGridWithObstacles");
        obstacleGridComponent = go.GetComponent<ObstacleGridComponent>();
        toggle = Random.value > .5f;
        Invoke("Toggle", 1f);
    }

    void Toggle()
    {
        toggle = !toggle;
        renderer.enabled = toggle;
        collider.enabled = toggle;

        obstacleGridComponent.Rasterize();
        // The next flip comes after 70% to 120% of toggleTime; the default of 10 gives 7 to 12 s.
        Invoke("Toggle", Random.Range(toggleTime * .7f, toggleTime * 1.2f));
    }
}
