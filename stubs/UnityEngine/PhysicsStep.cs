// Stand-in of the Unity 4 engine (UnityEngine): not a Unity API. The fixed physics step that Unity's 2D physics
// (Box2D) takes after FixedUpdate, reduced to what the scripts see: bodies move, the trigger and collision
// messages are sent, and solid colliders keep bodies out. Written for src/, not Unity's code.
// - A body moves when it is not kinematic and awake: velocity += (gravity * gravityScale + force / mass) * dt, then
//   the drags, as Box2D applies them; position += velocity * dt; z angle += angularVelocity * dt unless fixedAngle.
//   MovePosition puts a body at its target in the next step.
// - Two enabled colliders on active objects touch when their shapes overlap, they are not on the same body, their
//   layers do not ignore each other, and, as in Box2D, at least one of them is on a dynamic (not kinematic) body.
//   Contacts of sleeping bodies are kept as they were until a body of the pair is awake again.
// - A contact is a trigger when either collider is a trigger. Messages go to the scripts (enabled or not) on the
//   collider's object and on its rigidbody's object: OnTriggerEnter2D/Stay2D/Exit2D with the other Collider2D,
//   OnCollisionEnter2D/Exit2D with a Collision2D about the other side. A contact ends (Exit) when the shapes part,
//   or a collider is disabled, destroyed or deactivated, or its layers come to be ignored.
// - After the messages, each collision contact found in the step (no trigger on either side) pushes its awake
//   dynamic bodies apart: a body moves out along the contact normal by the overlap (two such bodies share it by
//   mass; kinematic bodies and colliders without a body stay) and loses the part of its velocity that goes into the
//   other collider. No bounce, friction or turning from contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static partial class Engine
    {
        static partial void StepPhysics()
        {
            PhysicsStep.Run(Time.fixedDeltaTime);
        }
    }

    internal static class PhysicsStep
    {
        private sealed class Contact
        {
            public Collider2D a;
            public Collider2D b;
            public Rigidbody2D bodyA;
            public Rigidbody2D bodyB;
            public bool trigger;
            public bool evaluated;
            public Vector2 point;
            public Vector2 normal;
            public float depth;
        }

        private sealed class Entry
        {
            public Collider2D collider;
            public Shape2D shape;
            public Rigidbody2D body;
            public bool dynamic;
            public bool awake;
            public int layer;
        }

        private static Dictionary<long, Contact> touching = new Dictionary<long, Contact>();

        internal static void Run(float dt)
        {
            MoveBodies(dt);
            UpdateContacts();
            Separate();
        }

        private static int Depth(Transform t)
        {
            int depth = 0;
            for (Transform p = t.parent; (object)p != null; p = p.parent)
            {
                depth++;
            }
            return depth;
        }

        // The targets are worked out from where every body was, then set parents first, so that a body below a
        // moving body does not move twice.
        private static void MoveBodies(float dt)
        {
            List<Rigidbody2D> bodies = Registry<Rigidbody2D>.Scene();
            bodies.RemoveAll(b => !b.gameObject.activeInHierarchy);
            Vector3[] positions = new Vector3[bodies.Count];
            Quaternion[] rotations = new Quaternion[bodies.Count];
            bool[] moves = new bool[bodies.Count];
            bool[] turns = new bool[bodies.Count];
            Vector2 g = Physics2D.gravity;
            for (int i = 0; i < bodies.Count; i++)
            {
                Rigidbody2D body = bodies[i];
                Transform t = body.transform;
                positions[i] = t.position;
                if (body.hasTargetPosition)
                {
                    positions[i] = new Vector3(body.targetPosition.x, body.targetPosition.y, positions[i].z);
                    body.hasTargetPosition = false;
                    moves[i] = true;
                }
                if (!body.isKinematic && !body.sleeping)
                {
                    float invMass = body.mass > 0f ? 1f / body.mass : 0f;
                    Vector2 v = body.velocityValue;
                    v.x += (g.x * body.gravityScale + body.force.x * invMass) * dt;
                    v.y += (g.y * body.gravityScale + body.force.y * invMass) * dt;
                    v = v * (1f / (1f + dt * body.drag));
                    body.velocityValue = v;
                    body.angularVelocityValue *= 1f / (1f + dt * body.angularDrag);
                    if (!moves[i] && (v.x != 0f || v.y != 0f))
                    {
                        positions[i] = new Vector3(positions[i].x + v.x * dt, positions[i].y + v.y * dt, positions[i].z);
                        moves[i] = true;
                    }
                    if (!body.fixedAngle && body.angularVelocityValue != 0f)
                    {
                        rotations[i] = Quaternion.AngleAxis(body.angularVelocityValue * dt, new Vector3(0f, 0f, 1f)) * t.rotation;
                        turns[i] = true;
                    }
                }
                body.force = new Vector2(0f, 0f);
            }
            int[] order = new int[bodies.Count];
            int[] depths = new int[bodies.Count];
            for (int i = 0; i < order.Length; i++)
            {
                order[i] = i;
                depths[i] = Depth(bodies[i].transform);
            }
            Array.Sort(order, (x, y) => depths[x] != depths[y] ? depths[x].CompareTo(depths[y]) : x.CompareTo(y));
            foreach (int i in order)
            {
                if (turns[i])
                {
                    bodies[i].transform.rotation = rotations[i];
                }
                if (moves[i])
                {
                    bodies[i].transform.position = positions[i];
                }
            }
        }

        private static long Key(Collider2D a, Collider2D b)
        {
            int x = Math.Min(a.instanceId, b.instanceId);
            int y = Math.Max(a.instanceId, b.instanceId);
            return ((long)x << 32) | (uint)y;
        }

        private static void UpdateContacts()
        {
            List<Entry> entries = new List<Entry>();
            foreach (Collider2D c in Registry<Collider2D>.Scene())
            {
                if (!c.IsLive)
                {
                    continue;
                }
                Entry e = new Entry { collider = c, shape = c.WorldShape(), body = c.attachedRigidbody, layer = c.gameObject.layer };
                e.dynamic = (object)e.body != null && !e.body.isKinematic;
                e.awake = e.dynamic && !e.body.sleeping;
                entries.Add(e);
            }
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry p = entries[i];
                if (!p.dynamic)
                {
                    continue;
                }
                for (int j = 0; j < entries.Count; j++)
                {
                    Entry q = entries[j];
                    if (j == i || (q.dynamic && j < i) || (object)p.body == (object)q.body
                        || Physics2D.GetIgnoreLayerCollision(p.layer, q.layer))
                    {
                        continue;
                    }
                    long key = Key(p.collider, q.collider);
                    if (!p.awake && !q.awake)
                    {
                        Contact kept;
                        if (touching.TryGetValue(key, out kept))
                        {
                            kept.evaluated = false;
                            now[key] = kept;
                        }
                        continue;
                    }
                    if (!p.shape.Overlaps(q.shape))
                    {
                        continue;
                    }
                    Entry a = p.collider.instanceId < q.collider.instanceId ? p : q;
                    Entry b = (object)a == (object)p ? q : p;
                    Contact contact = new Contact { a = a.collider, b = b.collider, bodyA = a.body, bodyB = b.body, evaluated = true };
                    contact.trigger = a.collider.isTrigger || b.collider.isTrigger;
                    a.shape.Contact(b.shape, out contact.point, out contact.normal, out contact.depth);
                    now[key] = contact;
                }
            }

            List<KeyValuePair<string, Contact>> messages = new List<KeyValuePair<string, Contact>>();
            foreach (KeyValuePair<long, Contact> old in touching)
            {
                Contact current;
                if (!now.TryGetValue(old.Key, out current) || current.trigger != old.Value.trigger)
                {
                    messages.Add(new KeyValuePair<string, Contact>(old.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", old.Value));
                }
            }
            List<Contact> stays = new List<Contact>();
            foreach (KeyValuePair<long, Contact> pair in now)
            {
                Contact old;
                if (!touching.TryGetValue(pair.Key, out old) || old.trigger != pair.Value.trigger)
                {
                    messages.Add(new KeyValuePair<string, Contact>(pair.Value.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", pair.Value));
                    if (!pair.Value.trigger)
                    {
                        WakeUp(pair.Value.bodyA);
                        WakeUp(pair.Value.bodyB);
                    }
                }
                else if (pair.Value.trigger && pair.Value.evaluated)
                {
                    // Only trigger contacts tested in this step get a Stay message.
                    // OnCollisionStay2D, which Unity sends while two colliders keep touching, is
                    // never sent by this stub.
                    stays.Add(pair.Value);
                }
            }
            foreach (Contact c in stays)
            {
                messages.Add(new KeyValuePair<string, Contact>("OnTriggerStay2D", c));
            }
            touching = now;

            foreach (KeyValuePair<string, Contact> m in messages)
            {
                Send(m.Key, m.Value);
            }
        }

        // The solid contacts found in this step, after their messages: each awake dynamic body of a pair moves out
        // along the normal, by the whole overlap or, when both move, by its share of it by mass, and loses the part of
        // its velocity that goes into the other collider.
        private static void Separate()
        {
            foreach (Contact c in touching.Values)
            {
                float wa = Weight(c.bodyA);
                float wb = Weight(c.bodyB);
                if (c.trigger || !c.evaluated || wa + wb == 0f)
                {
                    continue;
                }
                if (wa > 0f)
                {
                    Push(c.bodyA, c.normal, c.depth * wa / (wa + wb));
                }
                if (wb > 0f)
                {
                    Push(c.bodyB, -c.normal, c.depth * wb / (wa + wb));
                }
            }
        }

        // The inverse mass of an awake dynamic body, 0 for what stays.
        private static float Weight(Rigidbody2D body)
        {
            return (object)body != null && !body.isKinematic && !body.sleeping ? 1f / body.mass : 0f;
        }

        private static void Push(Rigidbody2D body, Vector2 normal, float distance)
        {
            body.transform.position += new Vector3(normal.x * distance, normal.y * distance, 0f);
            float into = body.velocityValue.x * normal.x + body.velocityValue.y * normal.y;
            if (into < 0f)
            {
                body.velocityValue -= normal * into;
            }
        }

        private static void WakeUp(Rigidbody2D body)
        {
            if ((object)body != null && !body.isKinematic)
            {
                body.sleeping = false;
            }
        }

        private static void Send(string message, Contact c)
        {
            bool entering = message == "OnCollisionEnter2D";
            if (c.trigger)
            {
                SendTo(c.a, c.bodyA, message, c.b);
                SendTo(c.b, c.bodyB, message, c.a);
                return;
            }
            Vector2 velocityA = (object)c.bodyA != null ? c.bodyA.velocityValue : new Vector2(0f, 0f);
            Vector2 velocityB = (object)c.bodyB != null ? c.bodyB.velocityValue : new Vector2(0f, 0f);
            SendTo(c.a, c.bodyA, message, MakeCollision(c.b, c.bodyB, c.a, velocityB - velocityA, entering, c.point, c.normal));
            SendTo(c.b, c.bodyB, message, MakeCollision(c.a, c.bodyA, c.b, velocityA - velocityB, entering, c.point, -c.normal));
        }

        private static Collision2D MakeCollision(Collider2D other, Rigidbody2D otherBody, Collider2D self, Vector2 relativeVelocity,
            bool withContact, Vector2 point, Vector2 normal)
        {
            Collision2D collision = new Collision2D { m_Collider = other, m_Rigidbody = otherBody, m_RelativeVelocity = relativeVelocity };
            if (withContact)
            {
                collision.m_Contacts = new[] { new ContactPoint2D { m_Point = point, m_Normal = normal } };
            }
            return collision;
        }

        // To the scripts of the collider's object and, when it is another one, of its rigidbody's object.
        private static void SendTo(Collider2D collider, Rigidbody2D body, string message, object arg)
        {
            GameObject own = collider.gameObject;
            Deliver(own, message, arg);
            if ((object)body != null && (object)body.gameObject != (object)own)
            {
                Deliver(body.gameObject, message, arg);
            }
        }

        private static void Deliver(GameObject go, string message, object arg)
        {
            if ((object)go == null || go.isDestroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.isDestroyed)
                {
                    Engine.SendMessage(c, message, arg);
                }
            }
        }
    }
}
