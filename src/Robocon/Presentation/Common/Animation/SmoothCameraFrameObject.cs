/*
 * Frames a target smoothly each frame: the camera position is lerped toward the framing position
 * and its rotation toward facing the bounds centre, both by _smoothness * deltaTime.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class SmoothCameraFrameObject : BaseCameraFrameObject
	{
		[SerializeField] float _smoothness = 1.5f;

		protected override void FrameTargetObject(Bounds targetBounds, Vector3 targetPosition)
		{
			Vector3 finalPos = Vector3.Lerp(_camera.transform.position, targetPosition, _smoothness * Time.deltaTime);
			AssigPossition(finalPos);
			SmoothLookAt(targetBounds.center);
		}

		private void SmoothLookAt(Vector3 target)
		{
			Transform cameraTrans = _camera.transform;
			Vector3 dir = target - cameraTrans.position;
			// LookRotation uses world up, so the camera gets no roll.
			Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);

			cameraTrans.rotation = Quaternion.Lerp(cameraTrans.rotation, rot, _smoothness * Time.deltaTime);
		}
	}
}
