// Engine stand-in: physics bodies and colliders as state only. Nothing is simulated: no forces move
// a body and no contact ever happens, so OnTrigger and OnCollision messages are never sent.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public float mass { get; set; } = 1f;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// Moves the body at once, as a kinematic body does by the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        /// <summary>
        /// A velocity change is taken as it is; other modes are divided by the mass, as Unity does
        /// over one step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? force : force / mass;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            angularVelocity += mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration ? torque : torque / mass;
        }

        /// <summary>
        /// Pushes the body away from the explosion, weaker with distance and nothing beyond the
        /// radius.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            var away = transform.position - explosionPosition;
            var distance = away.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius) return;
            var falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
            var direction = distance > 0 ? away / distance : Vector3.up;
            direction.y += upwardsModifier;
            AddForce(direction.normalized * explosionForce * falloff, mode);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>
        /// The body on this object or its nearest parent, or null.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>No bodies are simulated: rays and lines hit nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
    }
}
