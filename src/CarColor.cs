using UnityEngine;

public class CarColor : MonoBehaviour {
	
	public Color carColor;
	private Renderer carRenderer;
	
	void Awake() {
		carRenderer = gameObject.GetComponent<Renderer>();
	}
	// Update is called once per frame
	void Update ()
	{
		// Only the first material is tinted. It is reapplied every frame so changes to carColor
		// show at once.
		carRenderer.transform.renderer.materials[0].color = carColor;
	}
}
