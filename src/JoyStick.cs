/*
 * Turns mouse button 0 into a stick. Each held frame broadcasts the offset from the press point,
 * which is zero on the press frame, and a release broadcasts JoyStickOnUp.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {

	Vector2 pressPosition;

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			pressPosition = Input.mousePosition;
		}
		if (Input.GetMouseButton (0)) {
			UFEventCenter.BroadCast<Vector2> (GalveRelEvent.JoyStickOnMove, (Vector2)Input.mousePosition - pressPosition);
		}
		if (Input.GetMouseButtonUp (0)) {
			UFEventCenter.BroadCast (GalveRelEvent.JoyStickOnUp);
		}
	}
}
