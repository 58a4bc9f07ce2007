/*
 * Sphere trigger that wakes objects tagged "Creeps" when they enter it and puts them to sleep when
 * they leave. Entering turns on their AnimatorCreeps, NavMeshAgent and child SkinnedMeshRenderer,
 * and leaving turns the same ones off. Their Animator is toggled as well, but only while
 * AnimatorCreeps.isAnimationUsed is false. Every component it toggles must exist on the collider's
 * object.
 */
using UnityEngine;

[RequireComponent (typeof (SphereCollider))]


public class TriggerScript : MonoBehaviour {
private SphereCollider collider;
private States states;

	enum States{
		attack,
		stalker,
		active
	};

	void Start () {
		collider = GetComponent<SphereCollider>();
		int radius = Mathf.FloorToInt(collider.radius);
		switch(radius){
		case 4:
			break;
		case 15:
			break;
		case 50:
			break;
		}
	}

	void OnTriggerEnter(Collider _collider){
		if(_collider.tag == "Creeps"){
			if(!_collider.GetComponent<AnimatorCreeps>().isAnimationUsed)
				_collider.GetComponent<Animator>().enabled = true;
			_collider.GetComponent<AnimatorCreeps>().enabled = true;
			_collider.GetComponent<NavMeshAgent>().enabled = true;
			_collider.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		}
	}

	void OnTriggerExit(Collider _collider){
				
		if(_collider.tag == "Creeps"){
			if(!_collider.GetComponent<AnimatorCreeps>().isAnimationUsed)
				_collider.GetComponent<Animator>().enabled = false;
			_collider.GetComponent<AnimatorCreeps>().enabled = false;
			_collider.GetComponent<NavMeshAgent>().enabled = false;
			_collider.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
		}
	}
}
