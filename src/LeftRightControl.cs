/*
 * Slides the object along one world axis chosen by direction, covering maxOffset units every time
 * seconds. Once it passes maxOffset, it snaps back to the start coordinate on that axis, so the
 * motion loops without end.
 */
using UnityEngine;

public class LeftRightControl : MonoBehaviour {

	public float maxOffset = 10f;
	/// <summary>
	/// Captured once in Start, so moving the object afterwards does not change where the loop
	/// restarts.
	/// </summary>
	Vector3 startPosition;
	public float time = 1f;

	public enum Direction {
		DirectionUp,
		DirectionDown,
		DirectionLeft,
		DirectionRight,
	}
	public Direction direction;

	void Start () {
		startPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
	}

	void Update () {
		// Distance for this frame. With maxOffset 10, time 1 and a 0.02 s frame, this is 0.2
		// units, or 10 units per second.
		float speed = Time.deltaTime / time * maxOffset;
		switch(direction)
		{
		case Direction.DirectionUp:
			transform.position = new Vector3 (transform.position.x, transform.position.y + speed, transform.position.z);
			if (transform.position.y - startPosition.y > maxOffset) {
				// Only the moving axis is reset; the other two keep their current values.
				transform.position = new Vector3 (transform.position.x, startPosition.y, transform.position.z);
			}
			break;
		case Direction.DirectionDown:
			transform.position = new Vector3 (transform.position.x, transform.position.y - speed, transform.position.z);
			if (transform.position.y - startPosition.y < -maxOffset) {
				transform.position = new Vector3 (transform.position.x, startPosition.y, transform.position.z);
			}
			break;
		case Direction.DirectionLeft:
			transform.position = new Vector3 (transform.position.x - speed, transform.position.y, transform.position.z);
			if (transform.position.x - startPosition.x < -maxOffset) {
				transform.position = new Vector3 (startPosition.x, transform.position.y, transform.position.z);
			}
			break;
		case Direction.DirectionRight:
			transform.position = new Vector3 (transform.position.x + speed, transform.position.y, transform.position.z);
			if (transform.position.x - startPosition.x > maxOffset) {
				transform.position = new Vector3 (startPosition.x, transform.position.y, transform.position.z);
			}
			break;
		}
	}
}
