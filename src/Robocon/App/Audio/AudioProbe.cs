/*
 * Each LateUpdate, copies a target's position and rotation onto this object. The main camera, when
 * one exists, replaces the target unless the target is active and isSticky is set. With no target,
 * the serialized default pose is used.
 */
using UnityEngine;

namespace BridaFen.Robocon.App.Audio
{
	public class AudioProbe : MonoBehaviour
	{
		public Transform target;

		[SerializeField]
		private Vector3 _defaultPosition = Vector3.zero;

		[SerializeField]
		private Quaternion _defaultRotation = Quaternion.identity;

		public bool isSticky = true;

		void LateUpdate()
		{
			if (!(target && target.gameObject.activeInHierarchy && isSticky))
			{
				if (Camera.main)
					target = Camera.main.transform;
			}

			transform.position = (target) ? target.position : _defaultPosition;
			transform.rotation = (target) ? target.rotation : _defaultRotation;
		}
	}
}
