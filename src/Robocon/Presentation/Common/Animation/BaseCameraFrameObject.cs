using System.Collections.Generic;
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
    /// <summary>
    /// Frames a target object with a camera: each update it takes the bounds of the target's
    /// renderers, works out where the camera must stand (along its current view) for the bounds to
    /// fill its field of view, and lets the subclass move the camera there.
    /// </summary>
    public abstract class BaseCameraFrameObject : MonoBehaviour
    {
        [SerializeField]
        protected Camera _camera;

        /// <summary>
        /// The object to frame; its own object when unset.
        /// </summary>
        [SerializeField]
        protected GameObject _target;

        /// <summary>
        /// Added to the corners of the bounds, to leave room around the target.
        /// </summary>
        [SerializeField]
        protected Vector3 _minOffset;

        [SerializeField]
        protected Vector3 _maxOffset;

        private bool _updating = true;

        protected virtual void Update()
        {
            if (!_updating || _camera == null)
            {
                return;
            }

            GameObject target = _target != null ? _target : gameObject;
            Renderer[] renderers = target.GetComponentsInChildren<Renderer>();
            if (renderers.Length == 0)
            {
                return;
            }

            Bounds bounds = GenerateBounds(renderers);
            FrameTargetObject(bounds, GeneratePosition(bounds));
        }

        /// <summary>
        /// Moves the camera toward targetPosition and turns it toward the bounds.
        /// </summary>
        protected abstract void FrameTargetObject(Bounds targetBounds, Vector3 targetPosition);

        /// <summary>
        /// The bounds holding every renderer, grown by the offsets. The list must hold at least one
        /// renderer.
        /// </summary>
        protected virtual Bounds GenerateBounds(IList<Renderer> list)
        {
            Vector3 max = list[0].bounds.max;
            Vector3 min = list[0].bounds.min;
            for (int i = 1; i < list.Count; i++)
            {
                Bounds targetBounds = list[i].bounds;
                max = GenerateMax(targetBounds.max, max);
                min = GenerateMin(targetBounds.min, min);
            }

            Bounds bounds = new Bounds();
            bounds.SetMinMax(min + _minOffset, max + _maxOffset);
            return bounds;
        }

        /// <summary>
        /// Where the camera stands, along its current view, for a sphere around the bounds to fit
        /// its vertical field of view.
        /// </summary>
        protected virtual Vector3 GeneratePosition(Bounds bounds)
        {
            float radius = (bounds.size * 0.5f).magnitude;
            float halfFov = Mathf.Max(_camera.fieldOfView, 1f) * 0.5f * Mathf.Deg2Rad;
            float distance = radius / (float)System.Math.Sin(halfFov);
            return bounds.center - _camera.transform.forward * distance;
        }

        protected void AssigPossition(Vector3 position)
        {
            _camera.transform.position = position;
        }

        /// <summary>
        /// The camera is framed no more.
        /// </summary>
        protected void StopUpdate()
        {
            _updating = false;
        }

        protected static Vector3 GenerateMax(Vector3 a, Vector3 b)
        {
            return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
        }

        protected static Vector3 GenerateMin(Vector3 a, Vector3 b)
        {
            return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
        }

        protected static Vector3 GenerateCenter(Vector3 max, Vector3 min)
        {
            return (max + min) * 0.5f;
        }
    }
}
