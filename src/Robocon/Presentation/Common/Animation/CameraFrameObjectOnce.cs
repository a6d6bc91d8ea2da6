/*
 * Moves the camera to the target position, points it at the centre of the target bounds, then
 * calls StopUpdate.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class CameraFrameObjectOnce : BaseCameraFrameObject
	{
		protected override void FrameTargetObject(Bounds targetBounds, Vector3 targetPosition)
		{
			AssigPossition(targetPosition);
			_camera.transform.LookAt(targetBounds.center);

			StopUpdate();
		}
	}
}
