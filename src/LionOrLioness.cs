/*
 * Hides one of the first two lion objects at random, leaving the other active.
 */
using UnityEngine;

public class LionOrLioness : MonoBehaviour {

    public GameObject[] lion;

    void Start () {
        lion[Random.Range(0, 2)].SetActive(false);
	}
	
}
