/*
 * Resets an assigned transform to local origin, unit scale and no rotation, and does nothing when
 * no target is set.
 */
using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.Animation
{
    public class TransformController : MonoBehaviour
    {
        [SerializeField] Transform _target;

        public void ResetTransform()
        {
            if (_target == null)
                return;

            _target.localPosition = Vector3.zero;
            _target.localScale = Vector3.one;
            _target.localRotation = Quaternion.identity;
        }
    }
}
