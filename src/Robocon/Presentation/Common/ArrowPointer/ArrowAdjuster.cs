using UnityEngine;

namespace BridaFen.Robocon.Presentation.Common.ArrowPointer
{
    /// <summary>
    /// Describes where the tutorial arrow should point; ButtonPath is a hierarchy path looked up
    /// later, and ExecuteAction defaults to passing taps through to the real button.
    /// </summary>
    public class ArrowPointerDataModel
    {
        public string ButtonPath;
        public bool Temporary;
        public float Duration;
        public bool ExecuteAction = true;
    }

    /// <summary>
    /// Redraws the arrow every frame so it follows a moving target; it stays as it is until a
    /// target is set.
    /// </summary>
    public class ArrowAdjuster : MonoBehaviour
    {
        [SerializeField] private GameObject _arrow;
        [SerializeField] private float _offset = 75f;

        GameObject _target;

        public void SetTarget(GameObject target)
        {
            _target = target;
        }

        void Update()
        {
            AdjustToTarget();
        }

        /// <summary>
        /// Adjust arrow based on target rectTranform.
        /// </summary>
        public void AdjustToTarget()
        {
            if (_target == null)
            {
                return;
            }

            // Reset must come first: the move and the rotation are both measured from the arrow's
            // origin, so skipping it would add up the movement frame after frame.
            ResetTransform();
            MovePointer();
            RotatePointer();
            _arrow.SetActive(true);
        }

        void ResetTransform()
        {
            _arrow.transform.localPosition = Vector3.zero;
            _arrow.transform.localRotation = Quaternion.identity;
        }

        void RotatePointer()
        {
            // Angle is measured from straight up; Vector3.Angle is unsigned, so a target on the
            // right gets a negative (clockwise) z rotation.
            Vector3 targetDir = _target.transform.localPosition - _arrow.transform.localPosition;
            float angle = Vector3.Angle(Vector3.up, targetDir);
            float sign = (targetDir.x > 0) ? -1f : 1f;
            _arrow.transform.localRotation = Quaternion.Euler(0f, 0f, angle * sign);
        }

        void MovePointer()
        {
            // Mixes the target's local position with the arrow's world position.
            Vector3 targetDir = _target.transform.localPosition - _arrow.transform.position;

            //if magnitude is 0 then we are pointing to our self so go back to default position.
            if (targetDir.magnitude <= 0f)
            {

                // A zero offset has no direction, so the arrow is parked just above its origin.
                _arrow.transform.localPosition = new Vector3(0, _offset + 10, 0f);
                return;
            }
            //when magnitude is smaller compared to offset, distance need to be increased to atleast offset. This issue will be arised only for objects withina distance compared to offset
            float distance = targetDir.magnitude;
            // Keeps (distance - _offset) positive; e.g. with _offset 75 a target 40 away is
            // treated as 76, so the arrow moves 1 unit toward it instead of past or away from it.
            if (distance <= _offset)
            {
                distance = _offset + 1;
            }

            // Stops the arrow _offset short of the target; e.g. a target 200 away with _offset 75
            // moves the arrow 125 along the direction.
            targetDir = targetDir.normalized * (distance - _offset);
            //adjust poisition based on the arrow offset and target direction.
            float x, y;
            x = _arrow.transform.localPosition.x + targetDir.x;
            y = _arrow.transform.localPosition.y + targetDir.y;

            _arrow.transform.localPosition = new Vector3(x, y, 0f);
        }

   
    }
}
