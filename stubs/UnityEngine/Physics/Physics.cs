// Stand-in for UnityEngine.Physics (plain AABB queries and trigger/collision messages; used by attacks, spawners, ground snap, photo booth, trigger zones).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;

        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(new PairEq());
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) ignored.Add((a, b)); else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        public static bool GetIgnoreCollision(Collider a, Collider b) { return ignored.Contains((a, b)) || ignored.Contains((b, a)); }
        static int LayerKey(int a, int b) { return Math.Min(a, b) * 32 + Math.Max(a, b); }
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            // Negative layers are skipped silently and layers above 31 are accepted; Unity reports
            // an error for layers outside 0 to 31.
            if (a < 0 || b < 0) return;
            if (ignore) ignoredLayers.Add(LayerKey(a, b)); else ignoredLayers.Remove(LayerKey(a, b));
        }
        public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains(LayerKey(a, b)); }

        // Live colliders: every enabled collider of an active object, in creation order.
        internal static List<Collider> LiveColliders()
        {
            return new List<Collider>(Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.Live));
        }

        static bool Passes(Collider c, int mask, QueryTriggerInteraction q)
        {
            if ((mask & (1 << c.gameObject.layer)) == 0) return false;
            if (c.isTrigger && q == QueryTriggerInteraction.Ignore) return false;
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var res = new List<Collider>();
            foreach (var c in LiveColliders())
            {
                if (!Passes(c, layerMask, q)) continue;
                Vector3 p = c.ClosestPoint(position);
                if ((p - position).magnitude <= radius) res.Add(c);
            }
            return res.ToArray();
        }

        // Slab test against the collider's AABB; a ray starting inside a collider does not hit it (as in Unity).
        internal static bool RayBox(Collider c, Vector3 o, Vector3 d, float maxDist, out float dist, out Vector3 normal)
        {
            Vector3 mn, mx; c.WorldBox(out mn, out mx);
            dist = 0; normal = Vector3.zero;
            float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z }, A = { mn.x, mn.y, mn.z }, B = { mx.x, mx.y, mx.z };
            bool inside = true;
            for (int i = 0; i < 3; i++) if (O[i] < A[i] || O[i] > B[i]) inside = false;
            if (inside) return false;
            float tmin = 0, tmax = float.PositiveInfinity; int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(D[i]) < 1e-9f) { if (O[i] < A[i] || O[i] > B[i]) return false; continue; }
                float t1 = (A[i] - O[i]) / D[i], t2 = (B[i] - O[i]) / D[i];
                float s = -Math.Sign(D[i]);
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin > maxDist) return false;
            dist = tmin;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }

        internal static RaycastHit MakeHit(Collider c, Vector3 o, Vector3 d, float dist, Vector3 n)
        {
            return new RaycastHit { collider = c, distance = dist, point = o + d * dist, normal = n };
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var res = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d.magnitude < 0.5f) return res.ToArray();
            foreach (var c in LiveColliders())
            {
                float dist; Vector3 n;
                if (Passes(c, layerMask, q) && RayBox(c, origin, d, maxDistance, out dist, out n)) res.Add(MakeHit(c, origin, d, dist, n));
            }
            // Hits are sorted nearest first, which Raycast relies on; Unity's RaycastAll gives no
            // order.
            res.Sort((a, b) => a.distance.CompareTo(b.distance));
            return res.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var all = RaycastAll(origin, direction, maxDistance, layerMask, q);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, q);
        }

        // ---- contact messages, run by EngineHost after each fixed step ----
        static List<(Collider, Collider, bool)> current = new List<(Collider, Collider, bool)>();

        static bool Overlap(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1)
        {
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        internal static void Simulate()
        {
            if (Time.timeScale == 0f) return;
            var cols = LiveColliders();
            int n = cols.Count;
            var mins = new Vector3[n]; var maxs = new Vector3[n]; var rbs = new Rigidbody[n]; var gos = new GameObject[n];
            for (int i = 0; i < n; i++) { cols[i].WorldBox(out mins[i], out maxs[i]); rbs[i] = cols[i].attachedRigidbody; gos[i] = cols[i].gameObject; }
            var now = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!Overlap(mins[i], maxs[i], mins[j], maxs[j]) || ReferenceEquals(gos[i], gos[j])) continue;
                    // A trigger pair reports even when neither side has a Rigidbody; Unity needs a
                    // Rigidbody on at least one of the two.
                    bool trig = a.isTrigger || b.isTrigger;
                    if (trig && (a is TerrainCollider || b is TerrainCollider)) continue;
                    bool dynA = rbs[i] != null && !rbs[i].isKinematic, dynB = rbs[j] != null && !rbs[j].isKinematic;
                    if (!trig && !dynA && !dynB) continue;
                    if (rbs[i] != null && ReferenceEquals(rbs[i], rbs[j])) continue;
                    if (GetIgnoreCollision(a, b) || GetIgnoreLayerCollision(gos[i].layer, gos[j].layer)) continue;
                    now.Add((a, b, trig));
                }
            var prev = current;
            current = now;
            var prevSet = new HashSet<(Collider, Collider)>(new PairEq());
            foreach (var p in prev) prevSet.Add((p.Item1, p.Item2));
            var nowSet = new HashSet<(Collider, Collider)>(new PairEq());
            foreach (var p in now) nowSet.Add((p.Item1, p.Item2));
            foreach (var p in prev)
                if (!nowSet.Contains((p.Item1, p.Item2))) Contact(p.Item1, p.Item2, p.Item3, "Exit");
            foreach (var p in now)
                Contact(p.Item1, p.Item2, p.Item3, prevSet.Contains((p.Item1, p.Item2)) ? "Stay" : "Enter");
        }

        static void Contact(Collider a, Collider b, bool trigger, string phase)
        {
            string msg = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Deliver(a, b, trigger, msg);
            Deliver(b, a, trigger, msg);
        }

        static void Deliver(Collider self, Collider other, bool trigger, string msg)
        {
            if (self == null) return;
            object arg = other;
            if (!trigger)
            {
                var cp = new ContactPoint { thisCollider = self, otherCollider = other, point = other != null ? self.ClosestPoint(other.transform.position) : self.transform.position };
                arg = new Collision { collider = other, contacts = new[] { cp } };
            }
            GameObject go = self.gameObject;
            if (go != null) Msg.Send(go, msg, arg, SendMessageOptions.DontRequireReceiver, 0);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Msg.Send(rb.gameObject, msg, arg, SendMessageOptions.DontRequireReceiver, 0);
        }

        sealed class PairEq : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y)
            {
                return (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)) || (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            }
            public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
        }
    }
}
