/*
 * Moves a projectile along a quadratic Bézier curve from the start point to the end point, with a
 * raised control point at the midpoint that can be rotated about the flight direction. Setup fixes
 * the flight time from the straight-line distance and speed, picks the bend angle and resets the
 * curve parameter. Each update advances the parameter, rebuilds the control point, places the
 * projectile on the curve and faces it toward a point a little further along. Updates do nothing
 * while the target body is missing or invalid.
 */
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    public class BezierMissile : ProjectileBase
    {
        // (1-t)^2P0 + 2t(1-t)P1+t^2P2. t∈[0,1]
        // https://ja.wikipedia.org/wiki/%E3%83%99%E3%82%B8%E3%82%A8%E6%9B%B2%E7%B7%9A
        // P0は始点, P1は制御点, P2は終点。

        [SerializeField]
        private float t;
        [SerializeField]
        private float _speed = 4;
        [SerializeField]
        private float ballisticArcMultiplier = 1f;
        [SerializeField]
        private bool shouldRadialBendAtCenter = true;
        [SerializeField]
        private bool shouldRandomBend = true;
        [SerializeField]
        private float radialBendArcAngle = 45f;
        private float _angleOfBend;
        private float _secondsToHit;
        private Vector3 _currentAcceleration;

        protected override void SetupPrimitive()
        {
            // Clamps speed to at least 0.001 so the flight time below never divides by zero; e.g.
            // distance 8 at speed 4 gives 2 seconds.
            _speed = Mathf.Max(_speed, 0.001f);
            _secondsToHit = (_totalLinearDistance / Speed);

            _angleOfBend = radialBendArcAngle;
            if(shouldRandomBend)
            {
                // Yields an angle between -radialBendArcAngle and radialBendArcAngle, e.g.
                // anywhere within ±45 degrees.
                _angleOfBend = UnityEngine.Random.Range(radialBendArcAngle, -radialBendArcAngle);
            }
            t = 0;
        }

        protected override void UpdateTransform(float deltaTime)
        {
            if (TargetBody == null || TargetBody.IsValid == false)
            {
                return;
            }

            // Measured from the current position, not the start, so the arc height shrinks as the
            // missile closes in.
            float distance = Vector3.Distance(transform.position, _endPoint);

            // t goes from 0 to 1 over _secondsToHit and is then held at 1.
            t += deltaTime * (1.0f / _secondsToHit);
            t = (t > 1f)? 1f : t;

            Vector3 P0, P1, P2;
            P0 = _startPoint;
            P1 = new Vector3(0, 0, 0);
            P2 = _endPoint;

            // The control point sits over the midpoint at an absolute height of half the remaining
            // distance times the multiplier; e.g. distance 10 with multiplier 1 gives y = 5.
            P1 = new Vector3((P0.x + P2.x) / 2, ((distance / 2) * ballisticArcMultiplier), (P0.z + P2.z) / 2);

            if (shouldRadialBendAtCenter)
            {
                var dir = _endPoint - _startPoint;
                dir.Normalize();

                var quat = Quaternion.AngleAxis(_angleOfBend, dir);
                var p1copy = P1;

                // The point is shifted so its x and z are zero, rotated about the normalized
                // start-to-end direction, then shifted back, so the bend swings it around the
                // vertical line through the midpoint.
                P1 -= new Vector3(p1copy.x, 0, p1copy.z);
                P1 = quat * P1;
                P1 += new Vector3(p1copy.x, 0, p1copy.z);
            }

            Debug.DrawLine(P0, P1, Color.yellow, 0.01f, true);
            Debug.DrawLine(P1, P2, Color.yellow, 0.01f, true);

            // Samples the curve 0.1 further along in t, capped at 1, to get a facing direction for
            // LookAt.
            float delta_t_for_rotate = t + 0.1f;
            delta_t_for_rotate = (delta_t_for_rotate > 1f)? 1f : delta_t_for_rotate;

            var currPos = (1 - t) * (1 - t) * P0 + 2 * (1 - t) * t * P1 + t * t * P2;
            var nextPos = (1 - delta_t_for_rotate) * (1 - delta_t_for_rotate) * P0 + 2 * (1 - delta_t_for_rotate) * delta_t_for_rotate * P1 + delta_t_for_rotate * delta_t_for_rotate * P2;

            Debug.DrawLine( currPos, nextPos , Color.white, 0.01f );

            transform.position = currPos;
            transform.LookAt(nextPos);
        }

        protected override float Speed
        {
            get { return _speed; }
        }
    }
}
