// A plain stand-in for the Unity engine's frame loop, not the engine: example/ builds a scene and
// runs it here frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float Epsilon = 1e-4f;

        // The live objects, in the order they were made.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(GameObject obj, double due)> timed = new List<(GameObject, double)>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();
        static double now;

        public static int frame { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        // Empties the scene, for a new one.
        public static void Reset()
        {
            objects.Clear();
            timed.Clear();
            doomed.Clear();
            contacts.Clear();
            Input.held.Clear();
            Input.down.Clear();
            now = 0;
            frame = 0;
        }

        // An object kept out of the scene until Instantiate copies it.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        internal static void Destroy(GameObject obj, float t)
        {
            if (t > 0f)
            {
                timed.Add((obj, now + t));
            }
            else
            {
                doomed.Add(obj);
            }
        }

        // Runs the frames with these keys held through them.
        public static void Run(int frames, params KeyCode[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(keys);
            }
        }

        static void Frame(KeyCode[] keys)
        {
            frame++;
            now += Time.deltaTime;
            foreach (var d in timed.FindAll(d => d.due <= now + Epsilon))
            {
                timed.Remove(d);
                Remove(d.obj);
            }

            Input.down = new HashSet<KeyCode>(keys.Where(k => !Input.held.Contains(k)));
            Input.held = new HashSet<KeyCode>(keys);

            StartNew();
            // Physics steps once per rendered frame, using that frame's 1/60 s, and its contact
            // messages arrive before that frame's Update. Unity runs physics on its own fixed
            // timestep, apart from the frame rate.
            Physics();
            foreach (var obj in objects.ToList())
            {
                foreach (var behaviour in Behaviours(obj).Where(b => b.started))
                {
                    Send(behaviour, "Update");
                }
            }
            StartNew();

            doomed.ForEach(Remove);
            doomed.Clear();
        }

        static void StartNew()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (var behaviour in Behaviours(objects[i]).Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        // Gravity, drag, forces and movement; bodies land on the ground; then the contacts that began.
        static void Physics()
        {
            float dt = Time.deltaTime;
            var colliders = objects.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var ground = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var v = body.velocity;
                v.y -= 9.81f * body.gravityScale * dt;
                v = v * (1f / (1f + body.drag * dt)) + body.force * (dt / body.mass);
                body.force = new Vector3();
                var collider = body.GetComponent<Collider2D>();
                var before = collider == null ? default : Box(collider, collider.size);
                body.transform.position += v * dt;
                // Only bodies landing on bodiless colliders stop here, and two bodies pass through
                // each other. Unity resolves contacts between any solid colliders, bodies
                // included.
                if (collider != null && !collider.isTrigger && Land(collider, before.y - before.h, ground))
                {
                    v.y = 0;
                }
                body.velocity = v;
            }

            var touching = new HashSet<(Object, Object)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                        || !Touch(Box(a, a.size), Box(b, b.size)) || !Begins(touching, a, b))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            foreach (var emitter in objects.SelectMany(o => o.components.OfType<ParticleSystem>()).ToList())
            {
                foreach (var c in colliders.Where(c => c.gameObject != emitter.gameObject))
                {
                    if (Touch(Box(emitter, emitter.size), Box(c, c.size)) && Begins(touching, emitter, c))
                    {
                        // OnParticleCollision goes only to the emitter's scripts. Unity can also
                        // send it to the object whose collider was hit.
                        SendAll(emitter.gameObject, "OnParticleCollision", c.gameObject);
                    }
                }
            }
            contacts = touching;
        }

        // A body whose bottom was on or above a ground's top and is now below it stands on that top.
        static bool Land(Collider2D collider, float bottomBefore, List<Collider2D> ground)
        {
            foreach (var g in ground.Select(g => Box(g, g.size)))
            {
                var box = Box(collider, collider.size);
                float top = g.y + g.h;
                if (Mathf.Abs(box.x - g.x) < box.w + g.w && bottomBefore >= top - Epsilon && box.y - box.h < top)
                {
                    collider.transform.position += new Vector3(0, top - (box.y - box.h), 0);
                    return true;
                }
            }
            return false;
        }

        // Records the pair as touching; true when it did not touch in the frame before.
        static bool Begins(HashSet<(Object, Object)> touching, Object a, Object b)
        {
            touching.Add((a, b));
            return !contacts.Contains((a, b));
        }

        static (float x, float y, float w, float h) Box(Component c, Vector3 size)
        {
            var p = c.transform.position;
            var scale = c.transform.localScale;
            return (p.x, p.y, Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2);
        }

        static bool Touch((float x, float y, float w, float h) a, (float x, float y, float w, float h) b) =>
            Mathf.Abs(a.x - b.x) <= a.w + b.w + Epsilon && Mathf.Abs(a.y - b.y) <= a.h + b.h + Epsilon;

        static void Remove(GameObject obj) => objects.RemoveAll(o => Within(o.transform, obj.transform));

        static bool Within(Transform t, Transform top) => t != null && (t == top || Within(t.parent, top));

        static List<MonoBehaviour> Behaviours(GameObject obj) => obj.components.OfType<MonoBehaviour>().ToList();

        static void SendAll(GameObject obj, string message, object argument) =>
            Behaviours(obj).ForEach(b => Send(b, message, argument));

        // Start, Update and the messages are found by name, private ones included.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script stops the frame and the whole run here. Unity logs it
                // and goes on with the other scripts and frames.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
