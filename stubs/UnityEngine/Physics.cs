// Stand-in for the Unity engine's 2D physics (not Unity's code): plain motion, no gravity and no
// collisions. Contacts are handed in by the host with GameObject.SendMessage.
namespace UnityEngine
{
    // Mass 1: a force changes the velocity over the physics step; each step moves and turns the
    // transform by the velocities (degrees per second for the spin).
    public sealed class Rigidbody2D : Component
    {
        Vector2 force;
        float torque;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public void AddForce(Vector2 force) => this.force += force;
        public void AddTorque(float torque) => this.torque += torque;

        internal void Step(float dt)
        {
            ConstantForce2D constant = GetComponent<ConstantForce2D>();
            if (constant && constant.enabled) force += constant.force;
            velocity += force * dt;
            angularVelocity += torque * dt;
            force = Vector2.zero;
            torque = 0;
            transform.position += (Vector3)(velocity * dt);
            transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z + angularVelocity * dt);
        }
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public sealed class ConstantForce2D : Behaviour
    {
        public Vector2 force { get; set; }
    }

    public class Collider2D : Behaviour { }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public sealed class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics2D
    {
        // The nearest active collider that the ray meets within distance, on a layer in the mask.
        // A ray that starts inside a collider meets it where it starts.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
        {
            Vector2 d = direction / direction.magnitude;
            RaycastHit2D best = new RaycastHit2D { distance = distance };
            foreach (CircleCollider2D c in Host.Running<CircleCollider2D>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 to = (Vector2)c.transform.position - origin;
                float along = to.x * d.x + to.y * d.y;
                float miss = to.x * to.x + to.y * to.y - along * along;
                float r2 = c.radius * c.radius;
                if (miss > r2) continue;
                float t = to.magnitude <= c.radius ? 0 : along - Mathf.Sqrt(r2 - miss);
                if (t < 0 || t > best.distance || best.collider && t == best.distance) continue;
                Vector2 point = origin + d * t;
                Vector2 normal = t == 0 ? -d : (point - (Vector2)c.transform.position) / c.radius;
                best = new RaycastHit2D { collider = c, point = point, normal = normal, distance = t };
            }
            return best;
        }
    }
}
