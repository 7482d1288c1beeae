// A stand-in for the Unity engine: a plain 2D physics. Shapes are axis-aligned at their object's
// world position; bodies fall, rest on the ground, are driven by their joint motors and meet
// triggers. No rotation dynamics, joint constraints or collision response beyond resting on the
// ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 center { get { return (Vector2)transform.position + offset; } }
        internal abstract Vector2 halfSize { get; }
        internal float bottom { get { return center.y - halfSize.y; } }
        internal float top { get { return center.y + halfSize.y; } }

        /// <summary>Whether the shape meets a circle (a box is taken as its rectangle).</summary>
        internal virtual bool Meets(Vector2 point, float radius)
        {
            float dx = Math.Max(Math.Abs(point.x - center.x) - halfSize.x, 0);
            float dy = Math.Max(Math.Abs(point.y - center.y) - halfSize.y, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
        internal bool Meets(Vector2 point, Vector2 half)
        {
            return Math.Abs(point.x - center.x) <= half.x + halfSize.x && Math.Abs(point.y - center.y) <= half.y + halfSize.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 halfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// This scales the radius by the x scale only, whereas Unity uses the larger of the x and y
        /// scales.
        /// </summary>
        float scaled { get { return radius * Math.Abs(transform.lossyScale.x); } }
        internal override Vector2 halfSize { get { return new Vector2(scaled, scaled); } }
        internal override bool Meets(Vector2 point, float r)
        {
            return (point - center).magnitude <= r + scaled;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularDrag = 0.05f;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force) { this.force = this.force + force; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public class AnchoredJoint2D : Behaviour
    {
        public JointMotor2D motor;
        /// <summary>Degrees a second; a negative speed rolls the body forward (to +x).</summary>
        public float jointSpeed { get; internal set; }
    }

    public class WheelJoint2D : AnchoredJoint2D { }
    public class HingeJoint2D : AnchoredJoint2D { }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>How far a body moves for a degree of wheel turn.</summary>
        public const float metresPerDegree = 0.004f;
        /// <summary>How fast a motor turns its wheel toward motorSpeed, per unit of torque (degrees a second squared).</summary>
        public const float motorRate = 1000;

        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders().FirstOrDefault(c => InMask(c, layerMask) && c.Meets(point, radius));
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            // The angle is ignored, so the box stays axis-aligned, whereas Unity rotates it by
            // that angle.
            return Colliders().FirstOrDefault(c => InMask(c, layerMask) && c.Meets(point, size / 2));
        }

        static bool InMask(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

        static List<Collider2D> Colliders()
        {
            return StandIn.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        static Rigidbody2D BodyOf(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body) return body;
            }
            return null;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D body in all.Select(BodyOf).Where(b => b != null).Distinct().ToList())
                Move(body, all.Where(c => BodyOf(c) == body).ToList(), all.Where(c => !c.isTrigger && BodyOf(c) != body).ToList(), dt);
            Triggers(all);
        }

        static Collider2D Ground(List<Collider2D> own, List<Collider2D> ground, float tolerance)
        {
            foreach (Collider2D c in own.Where(c => !c.isTrigger))
                foreach (Collider2D g in ground)
                    if (Math.Abs(c.center.x - g.center.x) < c.halfSize.x + g.halfSize.x && c.bottom <= g.top + tolerance && c.bottom >= g.top - c.halfSize.y * 2)
                        return g;
            return null;
        }

        static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> ground, float dt)
        {
            bool grounded = Ground(own, ground, 0.01f) != null;
            Vector2 v = body.velocity;
            if (!grounded) v = v + gravity * (body.gravityScale * dt);
            bool driven = false;
            foreach (AnchoredJoint2D joint in body.GetComponents<AnchoredJoint2D>())
            {
                float torque = joint.motor.maxMotorTorque;
                if (torque > 0)
                {
                    float step = torque * motorRate * dt;
                    joint.jointSpeed += Math.Max(-step, Math.Min(step, joint.motor.motorSpeed - joint.jointSpeed));
                    if (grounded) { v.x = -joint.jointSpeed * metresPerDegree; driven = true; }
                }
            }
            // Here angularDrag slows the body's sideways speed while it is grounded and undriven;
            // in Unity it damps only rotation.
            if (grounded && !driven) v.x *= Math.Max(0, 1 - body.angularDrag * dt);
            if (grounded)
                foreach (AnchoredJoint2D joint in body.GetComponents<AnchoredJoint2D>())
                    if (joint.motor.maxMotorTorque <= 0) joint.jointSpeed = -v.x / metresPerDegree;
            v = v + body.force * (dt / body.mass);
            body.force = Vector2.zero;
            if (grounded && v.y < 0) v.y = 0;
            body.transform.position = body.transform.position + (Vector3)(v * dt);
            Collider2D under = v.y <= 0 ? Ground(own, ground, 0) : null;
            if (under != null)
            {
                float lift = own.Where(c => !c.isTrigger && Math.Abs(c.center.x - under.center.x) < c.halfSize.x + under.halfSize.x)
                    .Max(c => under.top - c.bottom);
                if (lift > 0) body.transform.position = body.transform.position + new Vector3(0, lift, 0);
                v.y = 0;
            }
            body.velocity = v;
        }

        static void Triggers(List<Collider2D> all)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in all)
            {
                Rigidbody2D body = BodyOf(a);
                if (body == null) continue;
                foreach (Collider2D b in all)
                    if ((a.isTrigger || b.isTrigger) && BodyOf(b) != body && a.Meets(b.center, b.halfSize) && !now.Contains((b, a)))
                        now.Add((a, b));
            }
            foreach (var (a, b) in now.ToList())
            {
                if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                // Only OnTriggerEnter2D is sent, once when a pair first meets; Unity also sends
                // OnTriggerStay2D and OnTriggerExit2D.
                StandIn.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                StandIn.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
