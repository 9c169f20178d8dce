// Stand-in for the Unity engine's player loop, physics and camera, kept plain: physics steps of
// 0.02 s, frames of the same length unless set shorter, axis-aligned boxes, and a camera that looks
// straight down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        // A frame's length. Shorter than step, as at high frame rates, some frames run no physics.
        public static float frame;
        static float unstepped;
        // The running scene. Prefabs stay out of it, so that they don't run.
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the scene, as the Unity scene file would.
        public static Action buildScene;

        // A new device: empty storage, the clock at 0, the scene built and its first frame run.
        public static void Boot(Action scene)
        {
            PlayerPrefs.saved.Clear();
            Random.generator = new System.Random(0);
            Time.time = 0;
            Time.timeScale = 1;
            frame = step;
            unstepped = 0;
            objects.Clear();
            buildScene = scene;
            SceneManager.LoadScene(0);
            Frame();
        }

        public static void Frame()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            for (unstepped += frame * Time.timeScale; unstepped >= step; unstepped -= step)
            {
                foreach (var behaviour in Behaviours())
                    Send(behaviour, "FixedUpdate");
                Physics.Simulate();
            }
            foreach (var behaviour in Behaviours())
                Send(behaviour, "Update");
            Time.time += frame * Time.timeScale;
            objects.RemoveAll(o => o.destroyed);
        }

        // The components of type T on the scene's active objects.
        internal static List<T> Active<T>() => objects.Where(o => o.activeSelf && !o.destroyed).Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

        internal static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour.enabled && behaviour.gameObject.activeSelf)
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }

        internal static void Send(GameObject target, string message, object arg)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message, arg);
        }
    }

    public enum ForceMode { Force, Impulse }

    // Mass 1.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += (mode == ForceMode.Impulse ? 1 : Engine.step) * force;
        }
    }

    // A box of this size around its object.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal float[] Low => new[] { transform.position.x - size.x / 2, transform.position.y - size.y / 2, transform.position.z - size.z / 2 };
        internal float[] High => new[] { transform.position.x + size.x / 2, transform.position.y + size.y / 2, transform.position.z + size.z / 2 };
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault();

        // Screen X is the distance ahead of the camera and screen Y the lane z; the ray goes down.
        public Ray ScreenPointToRay(Vector3 pos) =>
            new Ray(new Vector3(transform.position.x + pos.x, transform.position.y, pos.y), new Vector3(0, -1, 0));
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The nearest box that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (var box in Engine.Active<Collider>())
            {
                float near = 0, far = float.MaxValue;
                float[] low = box.Low, high = box.High;
                for (int a = 0; a < 3; a++)
                {
                    if (direction[a] == 0)
                    {
                        if (origin[a] < low[a] || origin[a] > high[a])
                            far = -1;
                        continue;
                    }
                    float t1 = (low[a] - origin[a]) / direction[a], t2 = (high[a] - origin[a]) / direction[a];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit = new RaycastHit { point = ray.origin + near * ray.direction, collider = box };
                }
            }
            return hit.collider != null;
        }

        static bool Overlap(Collider a, Collider b, int axes = 3)
        {
            float[] aLow = a.Low, aHigh = a.High, bLow = b.Low, bHigh = b.High;
            for (int i = 0; i < 3; i++)
                if ((axes == 3 || i != 1) && (aHigh[i] <= bLow[i] || aLow[i] >= bHigh[i]))
                    return false;
            return true;
        }

        // One fixed step: each body falls and moves by its velocity; a box it starts to overlap gets
        // OnTriggerEnter or OnCollisionEnter, and so does the body; it stops on the top of a solid
        // box under it.
        internal static void Simulate()
        {
            foreach (var body in Engine.Active<Rigidbody>())
            {
                var own = body.GetComponent<Collider>();
                body.velocity += Engine.step * gravity;
                body.transform.position += Engine.step * body.velocity;
                foreach (var other in Engine.Active<Collider>().Where(c => c != own))
                {
                    if (!Overlap(own, other))
                        touching.Remove((own, other));
                    else if (touching.Add((own, other)))
                    {
                        string message = other.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
                        Engine.Send(other.gameObject, message, other.isTrigger ? own : new Collision { collider = own });
                        Engine.Send(body.gameObject, message, other.isTrigger ? other : new Collision { collider = other });
                    }
                    float top = other.High[1];
                    if (!other.isTrigger && body.transform.position.y > top && own.Low[1] < top && Overlap(own, other, 2))
                    {
                        body.transform.position.y += top - own.Low[1];
                        body.velocity.y = 0;
                    }
                }
            }
        }

        internal static void Clear() => touching.Clear();
    }
}
