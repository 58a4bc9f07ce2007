/*
 * Defines a component whose Start and Update do nothing.
 */
using UnityEngine;

public class ReturnToMainMenuBark : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
		
	}
}
