// Stand-in for the Unity engine (UnityEngine): plain physics (rigidbodies, box colliders, triggers, raycasts), layers and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Mass 1, force mode Force: one step's worth of acceleration along the body's own axes.
        public void AddRelativeForce(Vector3 force)
        {
            // The velocity changes at once here, unlike Unity, which applies added forces during
            // the next physics step.
            velocity += transform.rotation * force * Time.fixedDeltaTime;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal abstract void Box(float[] lo, float[] hi); // world axis-aligned box
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Overlaps and raycasts use the axis-aligned box around the turned corners, so a rotated
        /// collider reaches farther than in Unity, which tests the oriented box.
        /// </summary>
        internal override void Box(float[] lo, float[] hi)
        {
            for (int a = 0; a < 3; a++) { lo[a] = float.MaxValue; hi[a] = float.MinValue; }
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(new Vector3(center.x + size.x * ((i & 1) - 0.5f),
                    center.y + size.y * ((i >> 1 & 1) - 0.5f), center.z + size.z * ((i >> 2 & 1) - 0.5f)));
                for (int a = 0; a < 3; a++) { float v = a == 0 ? p.x : a == 1 ? p.y : p.z; lo[a] = Math.Min(lo[a], v); hi[a] = Math.Max(hi[a], v); }
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public static void SetLayerName(int layer, string name) => layers[name] = layer;
        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) if (layers.TryGetValue(n, out int l)) mask |= 1 << l;
            return mask;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            // Bodies keep their velocity with no gravity, unlike Unity, where a Rigidbody uses
            // gravity by default.
            foreach (Rigidbody rb in Engine.Live<Rigidbody>()) rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            var cs = new List<Collider>(Engine.Live<Collider>());
            var rbs = new Rigidbody[cs.Count];
            var lo = new float[cs.Count][];
            var hi = new float[cs.Count][];
            for (int i = 0; i < cs.Count; i++)
            {
                lo[i] = new float[3]; hi[i] = new float[3];
                cs[i].Box(lo[i], hi[i]);
                rbs[i] = cs[i].GetComponentInParent<Rigidbody>();
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    // Solid colliders never meet here, with no collision response or
                    // OnCollisionEnter as in Unity, and a trigger pair needs no Rigidbody, which
                    // Unity requires.
                    if (!a.isTrigger && !b.isTrigger || rbs[i] != null && rbs[i] == rbs[j]) continue; // parts of one body don't meet
                    bool overlap = true;
                    for (int k = 0; k < 3; k++) overlap &= lo[i][k] <= hi[j][k] && lo[j][k] <= hi[i][k];
                    if (!overlap) continue;
                    now.Add((a, b));
                    string msg = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay" : "OnTriggerEnter";
                    var told = new List<GameObject>();
                    Tell(a.gameObject, msg, b, told);
                    if (rbs[i] != null) Tell(rbs[i].gameObject, msg, b, told);
                    Tell(b.gameObject, msg, a, told);
                    if (rbs[j] != null) Tell(rbs[j].gameObject, msg, a, told);
                }
            // Pairs that stop overlapping just drop out, with no OnTriggerExit, which Unity would
            // send.
            touching = now;
        }

        static void Tell(GameObject go, string msg, Collider other, List<GameObject> told)
        {
            if (told.Contains(go)) return;
            told.Add(go);
            Engine.Send(go, msg, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            float[] lo = new float[3], hi = new float[3];
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (Collider c in Engine.Live<Collider>())
            {
                if ((layerMask >> c.gameObject.layer & 1) == 0) continue;
                c.Box(lo, hi);
                float near = float.MinValue, far = float.MaxValue;
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(d[k]) < 1e-9f) { if (o[k] < lo[k] || o[k] > hi[k]) far = -1; continue; }
                    float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || near < 0 || near > best) continue; // a ray starting inside a box doesn't hit it
                best = near;
                found = true;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
            }
            return found;
        }
    }

    // Perspective view, 60 degrees vertical, over Screen.width x Screen.height; screen origin bottom-left.
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { foreach (Camera c in Engine.Live<Camera>()) if (c.tag == "MainCamera") return c; return null; }
        }

        static readonly float tanHalf = MathF.Tan(MathF.PI / 6);

        public Ray ScreenPointToRay(Vector3 p)
        {
            float w = Screen.width, h = Screen.height;
            Transform t = transform;
            return new Ray(t.position, t.forward + t.right * ((2 * p.x / w - 1) * tanHalf * w / h) + t.up * ((2 * p.y / h - 1) * tanHalf));
        }

        internal Vector3 WorldToScreenPoint(Vector3 p)
        {
            float w = Screen.width, h = Screen.height;
            Transform t = transform;
            Vector3 d = p - t.position;
            float z = Vector3.Dot(d, t.forward);
            return new Vector3((Vector3.Dot(d, t.right) / (z * tanHalf * w / h) + 1) * w / 2, (Vector3.Dot(d, t.up) / (z * tanHalf) + 1) * h / 2, z);
        }
    }

    public static class RectTransformUtility
    {
        // With no camera (an overlay canvas) the world point is already a screen point.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam ? cam.WorldToScreenPoint(worldPoint) : worldPoint;
        }
    }
}
