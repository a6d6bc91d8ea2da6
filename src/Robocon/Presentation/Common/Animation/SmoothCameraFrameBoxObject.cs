/*
 * Frames a target by easing the camera position and rotation toward the framing pose each frame.
 * The target bounds are a cube enclosing all renderers plus offsets.
 */
using System.Collections.Generic;

using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
	public class SmoothCameraFrameBoxObject : BaseCameraFrameObject
	{
		[SerializeField] float _smoothness = 1.5f;

		protected override void FrameTargetObject(Bounds targetBounds, Vector3 targetPosition)
		{
			// The factor is _smoothness * deltaTime; e.g. 1.5 * 0.016 ≈ 0.024, so the camera
			// covers about 2.4% of the remaining distance per frame at 60 fps.
			Vector3 finalPos = Vector3.Lerp(_camera.transform.position, targetPosition, _smoothness * Time.deltaTime);
			AssigPossition(finalPos);
			SmoothLookAt(targetBounds.center);
		}

		private void SmoothLookAt(Vector3 target)
		{
			Transform cameraTrans = _camera.transform;
			Vector3 dir = target - cameraTrans.position;
			Quaternion rot = Quaternion.LookRotation(dir, Vector3.up);

			cameraTrans.rotation = Quaternion.Lerp(cameraTrans.rotation, rot, _smoothness * Time.deltaTime);
		}

		protected override Bounds GenerateBounds(IList<Renderer> list)
		{
			Bounds bounds = new Bounds();
			// list[0] is read directly, so the list must hold at least one renderer.
			bounds.max = list[0].bounds.max;
			bounds.min = list[0].bounds.min;

			for (int i = 1; i < list.Count; i++)
			{
				Bounds targetBounds = list[i].bounds;
				bounds.max = GenerateMax(targetBounds.max, bounds.max);
				bounds.min = GenerateMin(targetBounds.min, bounds.min);
			}

			bounds.max += _maxOffset;
			bounds.min += _minOffset;

			// Every side takes the largest extent, e.g. size (2,4,1) becomes (4,4,4), so the
			// framed box is a cube.
			float maxSize = Mathf.Max(bounds.size.x, bounds.size.y, bounds.size.z);

			bounds.size = new Vector3(maxSize, maxSize, maxSize);

			bounds.center = GenerateCenter(bounds.max, bounds.min);

			return bounds;
		}
	}
}
