using UnityEngine;

/// <summary>
/// Aiming by touch: follows one finger from the moment it touches until it lifts.
/// </summary>
[System.Serializable]
public class TouchScreenVal {

	private int fingerId = -1;

	public void Initial () {
		fingerId = -1;
	}

	/// <summary>
	/// How far the aiming finger moved since the last frame, in screen pixels; zero when no finger moves.
	/// </summary>
	public Vector2 OnDragDirection (bool invertY) {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			if (fingerId == -1 && touch.phase == TouchPhase.Began)
				fingerId = touch.fingerId;
			if (touch.fingerId != fingerId)
				continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				fingerId = -1;
			else if (touch.phase == TouchPhase.Moved)
				// invertY flips y so the aim follows the finger: GunControl adds y to the X angle,
				// which tips the arms down, so a finger moving up must give a negative y.
				return new Vector2 (touch.deltaPosition.x, invertY ? -touch.deltaPosition.y : touch.deltaPosition.y);
		}
		return Vector2.zero;
	}
}
