// Stand-in for the Unity engine: 2D box colliders, Physics2D.Raycast and the orthographic camera.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        // Against the enabled BoxCollider2D of active objects on a layer of the mask: box centre = position + offset,
        // size scaled by lossyScale. The nearest hit wins (inside a box = 0; ties: the first created).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit2D best = default;
            float bestT = float.PositiveInfinity, len = direction.magnitude;
            Vector2 d = len > 0 ? direction / len : Vector2.zero;
            foreach (GameObject g in Engine.all)
            {
                // A layerMask of -1 lets every layer through in this stub; Unity's default mask
                // leaves out the Ignore Raycast layer.
                if ((layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (!(c is BoxCollider2D box) || !box.enabled) continue;
                    // Boxes here ignore rotation; Unity turns a BoxCollider2D with its object.
                    Vector3 p = g.transform.position, s = g.transform.lossyScale;
                    float t0 = 0, t1 = len > 0 ? distance : 0;
                    if (Slab(origin.x - p.x - box.offset.x, d.x, Math.Abs(box.size.x * s.x) / 2, ref t0, ref t1)
                        && Slab(origin.y - p.y - box.offset.y, d.y, Math.Abs(box.size.y * s.y) / 2, ref t0, ref t1)
                        && t0 < bestT)
                    {
                        bestT = t0;
                        best = new RaycastHit2D { collider = box, point = origin + d * t0, distance = t0 };
                    }
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float half, ref float t0, ref float t1)
        {
            if (d == 0) return Math.Abs(o) <= half;
            float a = (-half - o) / d, b = (half - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }

    // Orthographic: orthographicSize is half the view height in world units; screen (0,0) is bottom left.
    public class Camera : Behaviour
    {
        /// <summary>
        /// This field is never read: projection is always orthographic in this stub, while a Unity
        /// camera with this set to false is perspective.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.all)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (Component c in g.components)
                            if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(((p.x - c.x) / w + 1) / 2 * Screen.width, ((p.y - c.y) / h + 1) / 2 * Screen.height, p.z - c.z);
        }
    }
}
