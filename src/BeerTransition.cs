/*
 * Sets the shared transition base to the Cheer type, then runs the base's awake and start steps.
 */
using UnityEngine;

public class BeerTransition : UITransitionBase {
	void Awake(){
		transitionType = UITransitionType.Cheer;
		OnAwake ();
	}


	void Start () {
		OnStart ();
	}
	
}
