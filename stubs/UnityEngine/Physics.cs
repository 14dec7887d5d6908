// Stand-in for Unity's physics, plain: a collider is a box (its world bounds come from the transform and
// a BoxCollider's center/size; any other collider is a unit box), a Rigidbody moves by its velocity in the
// fixed step, overlapping colliders (one side with a Rigidbody) raise OnTriggerEnter/Stay/Exit or
// OnCollisionEnter/Stay/Exit by name, and Raycast/OverlapSphere test the boxes. No gravity, no pushing
// apart, no rotation but one: a body whose centre of mass is shifted sideways tips over when pushed that
// way; a HingeJoint keeps its limits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has VelocityChange = 2, which is missing here; a value of 2 cast to ForceMode
    /// still adds the force to the velocity unscaled in AddForce, as a velocity change would.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

    public class Collider : Component
    {
        internal static readonly List<Collider> s_all = new List<Collider>();

        public bool m_Enabled = true;
        public bool m_IsTrigger;

        public Collider() => s_all.Add(this);

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>(true);

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        // The world box around the collider's local box (turned and scaled with its transform).
        public Bounds bounds
        {
            get
            {
                var t = transform;
                var b = new Bounds(t.TransformPoint(LocalCenter), Vector3.zero);
                var half = LocalSize * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(t.TransformPoint(LocalCenter + new Vector3(i % 2 == 0 ? -half.x : half.x, i / 2 % 2 == 0 ? -half.y : half.y, i / 4 == 0 ? -half.z : half.z)));
                return b;
            }
        }

        internal bool Live => !m_destroyed && m_Enabled && gameObject != null && gameObject.activeInHierarchy
            && (attachedRigidbody is var body && (body == null || body.m_DetectCollisions));
    }

    public class BoxCollider : Collider
    {
        public Vector3 m_Center;
        public Vector3 m_Size = Vector3.one;

        internal override Vector3 LocalCenter => m_Center;
        internal override Vector3 LocalSize => m_Size;
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> s_all = new List<Rigidbody>();

        public Vector3 m_Velocity;
        public Vector3 m_CenterOfMass;
        public float m_Mass = 1f;
        public bool m_IsKinematic;
        public bool m_DetectCollisions = true;
        private bool m_sleeping;

        public Rigidbody() => s_all.Add(this);

        public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
        public Vector3 centerOfMass { get => m_CenterOfMass; set => m_CenterOfMass = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public bool detectCollisions { get => m_DetectCollisions; set => m_DetectCollisions = value; }

        public void WakeUp() => m_sleeping = false;
        public void Sleep() { m_sleeping = true; m_Velocity = Vector3.zero; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (m_IsKinematic)
                return;
            m_sleeping = false;
            var perMass = mode == ForceMode.Force || mode == ForceMode.Impulse ? force / Mathf.Max(m_Mass, 0.0001f) : force;
            m_Velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? perMass * Time.fixedDeltaTime : perMass;
        }

        internal void Move(float dt)
        {
            if (!m_IsKinematic && !m_sleeping && m_Velocity != Vector3.zero && !Tip(dt))
                transform.position += m_Velocity * dt;
        }

        // A body whose centre of mass is shifted sideways, pushed toward that side, tips over its edge (the
        // turn gravity would give it) at 90 degrees a second instead of sliding, and rests once it lies flat.
        private float m_tipped;

        private bool Tip(float dt)
        {
            if (m_tipped >= 90f)
            {
                m_Velocity = Vector3.zero;
                return true;
            }
            var side = transform.rotation * new Vector3(m_CenterOfMass.x, 0f, m_CenterOfMass.z);
            side.y = 0f;
            if (side == Vector3.zero || Vector3.Dot(m_Velocity, side) <= 0f)
                return false;
            var step = Mathf.Min(90f * dt, 90f - m_tipped);
            m_tipped += step;
            transform.rotation = Quaternion.AngleAxis(step, Vector3.Cross(Vector3.up, side.normalized)) * transform.rotation;
            return true;
        }
    }

    /// <summary>
    /// Carries only the other collider, whereas Unity's Collision also gives contact points,
    /// impulse and relative velocity.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other) => collider = other;

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        private static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_handlers = new Dictionary<(Type, string), MethodInfo>();

        // The fixed step: bodies move by their velocity, then the overlapping pairs get their messages.
        internal static void Step(float dt)
        {
            Rigidbody.s_all.RemoveAll(b => b.m_destroyed);
            Collider.s_all.RemoveAll(c => c.m_destroyed);
            foreach (var body in Rigidbody.s_all.ToList())
                if (body.gameObject != null && body.gameObject.activeInHierarchy)
                    body.Move(dt);
            var live = Collider.s_all.Where(c => c.Live).ToList();
            var boxes = live.Select(c => c.bounds).ToList();
            var bodies = live.Select(c => c.attachedRigidbody).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Rigidbody a = bodies[i], b = bodies[j];
                    if ((a == null && b == null) || (a != null && a == b) || !boxes[i].Intersects(boxes[j]))
                        continue;
                    bool trigger = live[i].m_IsTrigger || live[j].m_IsTrigger;
                    if (trigger || (a != null && !a.m_IsKinematic) || (b != null && !b.m_IsKinematic))
                        now.Add((live[i], live[j]));
                }
            // A pair whose collider went away (disabled, inactive, destroyed) ends without a message, as in Unity.
            s_touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
            foreach (var pair in s_touching.Where(p => !now.Contains(p)).ToList())
                Send(pair, "Exit");
            foreach (var pair in now)
                Send(pair, s_touching.Contains(pair) ? "Stay" : "Enter");
            s_touching.Clear();
            s_touching.UnionWith(now);
        }

        private static void Send((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.m_IsTrigger || pair.b.m_IsTrigger;
            Notify(pair.a, pair.b, trigger, phase);
            Notify(pair.b, pair.a, trigger, phase);
        }

        // The message goes to the MonoBehaviours of the collider's object, and of its body's object if another.
        private static void Notify(Collider self, Collider other, bool trigger, string phase)
        {
            var name = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object argument = trigger ? (object)other : new Collision(other);
            var body = self.attachedRigidbody;
            var targets = self.GetComponents<MonoBehaviour>().ToList();
            if (body != null && body.gameObject != self.gameObject)
                targets.AddRange(body.GetComponents<MonoBehaviour>());
            foreach (var target in targets)
            {
                var method = Handler(target.GetType(), name);
                if (method != null && target.m_awoken && !target.m_destroyed)
                    PlayerLoop.Safe(() =>
                    {
                        if (method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null) is System.Collections.IEnumerator routine)
                            target.StartCoroutine(routine);
                    });
            }
        }

        private static MethodInfo Handler(Type type, string name)
        {
            if (s_handlers.TryGetValue((type, name), out var method))
                return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return s_handlers[(type, name)] = method;
        }

        internal static void Forget()
        {
            Collider.s_all.Clear();
            Rigidbody.s_all.Clear();
            s_touching.Clear();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        // The nearest box on the ray within the distance, among the colliders on the mask's layers.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var collider in Collider.s_all.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var box = collider.bounds;
                // A box that contains the origin is hit at distance 0 in this stub, whereas
                // Unity's Raycast does not detect colliders the ray starts inside.
                if (Entry(box, origin, dir, out float distance, out var normal) && distance <= best)
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = collider, distance = distance, point = origin + dir * distance, normal = normal };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
            Collider.s_all.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();

        // Slab test: where the ray enters the box (0 when it starts inside), and the face it enters by.
        private static bool Entry(Bounds box, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            float near = 0f, far = float.PositiveInfinity;
            normal = -dir;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = dir[axis], lo = box.min[axis], hi = box.max[axis];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2)
                    (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    normal[axis] = d > 0 ? -1f : 1f;
                }
                far = Mathf.Min(far, t2);
            }
            distance = near;
            return near <= far;
        }
    }

    [Serializable]
    public struct JointLimits
    {
        public float min;
        public float max;
    }

    public class HingeJoint : Component
    {
        /// <summary>
        /// The limits are only stored and the physics step never reads them, whereas Unity's hinge
        /// constrains the rotation of the joined bodies.
        /// </summary>
        public JointLimits m_Limits;

        public JointLimits limits { get => m_Limits; set => m_Limits = value; }
    }
}
