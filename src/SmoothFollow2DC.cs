/*
 * Moves the camera smoothly toward a target and zooms in once ChangeTarget is called, and
 * otherwise eases back to the origin at the wide zoom.
 */
using UnityEngine;

public class SmoothFollow2DC : MonoBehaviour {

	public bool zoomToBall;

	public Transform target;
	public float smoothTime = 0.3F;
	private Transform thisTransform;
	/// <summary>
	/// SmoothDamp keeps its speed in these fields between frames, so they must live across Update
	/// calls.
	/// </summary>
	private Vector2 velocity;
	private float zoomVelocity;

	public void Start () {
		thisTransform = transform;
	}
	
	public void ChangeTarget(GameObject newTarget) {
		target = newTarget.transform;
		// Nothing in this class clears the flag, so the camera stays on the new target after this
		// call.
		zoomToBall = true;
	}

	public void Update () {

		if (zoomToBall) {
			thisTransform.position = new Vector2(Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime), Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime));
			// Eases the orthographic size toward 4 when following and toward 8.76 at the origin,
			// both over smoothTime.
			GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp(GetComponent<Camera>().orthographicSize, 4, ref zoomVelocity, smoothTime);
		} else {
			thisTransform.position = new Vector2(Mathf.SmoothDamp(thisTransform.position.x, 0, ref velocity.x, smoothTime), Mathf.SmoothDamp(thisTransform.position.y, 0, ref velocity.y, smoothTime));
            GetComponent<Camera>().orthographicSize = Mathf.SmoothDamp(GetComponent<Camera>().orthographicSize, 8.76f, ref zoomVelocity, smoothTime);
		}
	}
}
