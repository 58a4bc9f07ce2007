/*
 * Deact switches off the GameObject this component sits on.
 */
using UnityEngine;

public class SimpleDeactivate : MonoBehaviour {
	public void Deact(){
		gameObject.SetActive(false);
	}
}
