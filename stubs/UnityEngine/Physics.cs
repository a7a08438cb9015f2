// A plain stand-in for the game engine's physics and navigation: box colliders round their
// object's position, triggers, rays, bodies moved by velocity and agents walking straight.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) * 0.5f;
            return MathF.Abs(d.x) < reach.x && MathF.Abs(d.y) < reach.y && MathF.Abs(d.z) < reach.z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Finds the nearest solid box that the ray enters ahead of its origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            // Trigger colliders are skipped here, unlike Unity, whose raycasts hit triggers by
            // default.
            foreach (Collider box in Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger))
            {
                Vector3 center = box.transform.position;
                float near = float.MinValue;
                float far = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = (center[axis] - box.size[axis] / 2 - origin[axis]) / d[axis];
                    float high = (center[axis] + box.size[axis] / 2 - origin[axis]) / d[axis];
                    near = MathF.Max(near, MathF.Min(low, high));
                    far = MathF.Min(far, MathF.Max(low, high));
                }
                if (near > 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo.transform = box.transform;
                    hitInfo.point = origin + d * near;
                }
            }
            return hitInfo.transform != null;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * deltaTime;
            }
            foreach (AI.NavMeshAgent agent in Object.FindObjectsOfType<AI.NavMeshAgent>())
            {
                agent.Move(deltaTime);
            }
            Collider[] boxes = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    // One trigger in a pair is enough here, unlike Unity, which also needs a
                    // Rigidbody on one of the two colliders before it sends trigger messages.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                string method = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, method, b);
                Send(b, method, a);
            }
            foreach (var (a, b) in touching)
            {
                if (!now.Contains((a, b)))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        static void Send(Collider to, string method, Collider other)
        {
            if (Host.Live(to) && Host.Live(other))
            {
                Host.Message(to.gameObject, method, other, false);
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 goal;
        bool hasGoal;

        public Vector3 destination
        {
            get { return hasGoal ? goal : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            goal = target;
            hasGoal = true;
            // Always returns true, unlike Unity, which can return false when no path can be
            // requested.
            return true;
        }

        internal void Move(float deltaTime)
        {
            Vector3 way = destination - transform.position;
            float left = Vector3.Distance(destination, transform.position);
            if (left > 0 && Host.Live(this))
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z), Vector3.up);
                // Walks in a straight line toward the goal, unlike Unity, which follows a path
                // planned on the NavMesh.
                transform.position += way.normalized * MathF.Min(speed * deltaTime, left);
            }
        }
    }
}
