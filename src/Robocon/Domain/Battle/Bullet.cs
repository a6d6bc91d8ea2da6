/*
 * Moves a projectile in a straight line from start to end at constant speed, placed by its elapsed
 * lifetime.
 */
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle
{
    public class Bullet : ProjectileBase
    {
        [SerializeField]
        private float _speed = 40f;

        protected override void UpdateTransform(float deltaTime)
        {
            float distance = _lifeTime * Speed;

            // Vector3.Lerp clamps the fraction to 1, so the bullet rests at the end point once it
            // arrives; e.g. 0.1 s at speed 40 on an 8-unit path gives fraction 0.5.
            transform.position = Vector3.Lerp(_startPoint,  _endPoint, distance / _totalLinearDistance);
        }

        protected override float Speed
        {
            get { return _speed; }
        }
    }
}
