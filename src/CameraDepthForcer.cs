/*
 * Every frame, copies forceDepth onto the attached Camera's depth, overriding any other change.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
public class CameraDepthForcer : MonoBehaviour {
	[Range (-100, 100)]
	public float forceDepth;

	private void Update () {
		GetComponent<Camera> ().depth = forceDepth;
	}
}
