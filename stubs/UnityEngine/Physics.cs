// Stand-in for the Unity engine (UnityEngine.dll): colliders and raycasts. A BoxCollider (center, size) and a
// MeshCollider (the object's unit cube) are boxes in world space, the axis-aligned bounds of the transformed
// box; a hit's textureCoord is the point's place across the box's x and y, 0..1.
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 size { get { return max - min; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Bounds b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z));
                    Vector3 p = transform.TransformPoint(corner);
                    b.min = Vector3.Min(b.min, p);
                    b.max = Vector3.Max(b.max, p);
                }
                return b;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// This is filled from the hit point's place across the world box's x and y for every
        /// collider; Unity gives the mesh UV only for a MeshCollider and Vector2.zero for other
        /// colliders.
        /// </summary>
        public Vector2 textureCoord;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Player.components.OfType<Collider>().ToArray())
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (Intersect(ray, c, out hit) && hit.distance <= maxDistance && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        // Slab test against the collider's world box; a ray starting inside the box does not hit it.
        static bool Intersect(Ray ray, Collider c, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = c.bounds;
            float tEnter = float.MinValue, tExit = float.MaxValue;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1E-08f)
                {
                    if (o < b.min[i] || o > b.max[i]) return false;
                    continue;
                }
                float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tEnter) { tEnter = t1; axis = i; }
                if (t2 < tExit) tExit = t2;
            }
            if (axis < 0 || tEnter > tExit || tEnter < 0) return false;
            Vector3 p = ray.GetPoint(tEnter);
            Vector3 normal = Vector3.zero;
            normal[axis] = ray.direction[axis] > 0 ? -1 : 1;
            Vector3 size = b.size;
            hit = new RaycastHit
            {
                point = p,
                normal = normal,
                distance = tEnter,
                collider = c,
                textureCoord = new Vector2(size.x > 0 ? (p.x - b.min.x) / size.x : 0.5f, size.y > 0 ? (p.y - b.min.y) / size.y : 0.5f)
            };
            return true;
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only Unity's built-in layer names are known here, so a layer named in a project's
        /// settings gives -1; Unity looks up those project-defined names as well.
        /// </summary>
        public static int NameToLayer(string layerName) { return System.Array.IndexOf(builtIn, layerName) is int i && layerName != "" ? i : -1; }
    }
}
