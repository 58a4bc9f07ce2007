using UnityEngine;

public class TreesVisibility : MonoBehaviour {
	public NavMeshObstacle navObstacle;
	public GameObject child;
	public bool isPlayerNear;
	Renderer childRenderer;

	void Start () {
		// The obstacle and renderer are looked up on the first child, or on this object if it has
		// none.
		if(this.transform.childCount>0){
			child = transform.GetChild(0).gameObject;
		}else{
			child = gameObject;
		}

		if(child.GetComponent<NavMeshObstacle>()){
			navObstacle = child.GetComponent<NavMeshObstacle>();
		}else{
			// This removes only this script, not the GameObject.
			Destroy (this);
			return;
		}
		childRenderer = child.GetComponent<Renderer>();
		// Start with the obstacle off if the renderer is already off screen.
		if(childRenderer.isVisible == false){
				OnBecameInvisible();
		}
	}

	// Unity sends OnBecameVisible and OnBecameInvisible only to scripts on the renderer's own object,
	// so a renderer on the child is followed here.
	void Update () {
		navObstacle.enabled = childRenderer.isVisible;
	}

	void OnBecameVisible() {
		navObstacle.enabled = true;
	}

	void OnBecameInvisible() {
		navObstacle.enabled = false;
	}
}
