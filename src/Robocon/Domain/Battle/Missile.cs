/*
 * Steers a projectile toward the end point with smoothed velocity: it starts along its facing at
 * full speed, and each update blends its velocity toward the end point's direction, adding upward
 * lift from a curve during the first part of the flight.
 */
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    public class Missile : ProjectileBase
    {
        [SerializeField]
        private AnimationCurve _altitudeBoostCurve;
        [SerializeField]
        private float _speed = 4;
        [SerializeField]
        private float _altitudeBoostDuration = 0.5f;
        [SerializeField]
        private float _velocitySmoothTime = 0.15f;
        [SerializeField]
        private float _maxAcceleration = Mathf.Infinity;

        private Vector3 _currentAcceleration;
        private Vector3 _velocity;

        protected override void SetupPrimitive()
        {
            _currentAcceleration = Vector3.zero;
            // Launch orientation sets the first direction of travel.
            _velocity = transform.forward * Speed;
        }

        protected override void UpdateTransform(float deltaTime)
        {
            Vector3 targetVelocity = Vector3.Normalize(_endPoint - transform.position) * Speed;

            if (_lifeTime < _altitudeBoostDuration)
            {
                // The curve is read with the fraction of the boost window used; e.g. 0.25 s into a
                // 0.5 s window reads it at 0.5 and adds that value times speed to vertical
                // velocity.
                float eval = _altitudeBoostCurve.Evaluate(_lifeTime / _altitudeBoostDuration);
                targetVelocity.y += eval * Speed;
            }

            // SmoothDamp keeps its rate of change in _currentAcceleration between frames, which is
            // why that field persists and is reset at setup.
            _velocity = Vector3.SmoothDamp(
                _velocity, targetVelocity, ref _currentAcceleration, _velocitySmoothTime, _maxAcceleration, deltaTime
            );

            transform.position += _velocity * deltaTime;
        }

        protected override float Speed
        {
            get { return _speed; }
        }
    }
}
