// Stand-in for the Unity engine (UnityEngine): Collider, BoxCollider, Rigidbody and the per-frame trigger pass.
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

    // Against the world bounds; a ray that starts inside does not hit.
    public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit();
        Bounds b = bounds;
        if (!enabled || b.Contains(ray.origin)) return false;
        float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
        float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
        float tNear = 0f, tFar = maxDistance;
        for (int i = 0; i < 3; i++)
        {
            if (Mathf.Abs(d[i]) < 1e-8f)
            {
                if (o[i] < lo[i] || o[i] > hi[i]) return false;
                continue;
            }
            float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > tNear) tNear = t1;
            if (t2 < tFar) tFar = t2;
            if (tNear > tFar) return false;
        }
        return true;
    }
}

// World bounds: axis-aligned around the box as its transform turns and scales it.
public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    public override Bounds bounds
    {
        get
        {
            // The box's half axes in world space; the bounds reach |x| + |y| + |z| of them on each axis.
            Vector3 c = transform.TransformPoint(center), e = size * 0.5f;
            Vector3 x = transform.TransformPoint(center + new Vector3(e.x, 0, 0)) - c;
            Vector3 y = transform.TransformPoint(center + new Vector3(0, e.y, 0)) - c;
            Vector3 z = transform.TransformPoint(center + new Vector3(0, 0, e.z)) - c;
            var ext = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
            return new Bounds(c, ext * 2f);
        }
    }
}

// Nothing is simulated: a value holder.
public class Rigidbody : Component
{
    public bool isKinematic { get; set; }
}

// Each frame: enabled colliders on active scene objects, pairs with a trigger whose bounds overlap.
// Pairs on one object or under one Rigidbody are skipped, as Unity does. A pair that stops
// qualifying (disabled, destroyed) is dropped without OnTriggerExit.
static class Triggers
{
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    internal static void Clear() { touching = new HashSet<(Collider, Collider)>(); }

    internal static void Step()
    {
        var cols = new List<Collider>();
        foreach (GameObject go in Engine.objects)
        {
            if (!go.activeInHierarchy || go.IsAsset) continue;
            foreach (Component c in go.components)
            {
                if (c is Collider && ((Collider)c).enabled) cols.Add((Collider)c);
            }
        }
        var bounds = cols.ConvertAll(c => c.bounds);
        var bodies = cols.ConvertAll(c => c.attachedRigidbody);
        var lo = bounds.ConvertAll(b => b.min.x);
        // Sweep along x: only boxes whose x ranges meet are compared.
        var order = new List<int>();
        for (int i = 0; i < cols.Count; i++) order.Add(i);
        order.Sort((p, q) => lo[p].CompareTo(lo[q]));
        var now = new HashSet<(Collider, Collider)>();
        var events = new List<(string, Collider, Collider)>();
        for (int ii = 0; ii < order.Count; ii++)
        {
            int i = order[ii];
            float hi = bounds[i].max.x;
            for (int jj = ii + 1; jj < order.Count && lo[order[jj]] <= hi; jj++)
            {
                int j = order[jj];
                Collider a = cols[i], b = cols[j];
                if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                if (!bounds[i].Intersects(bounds[j])) continue;
                var key = a.id < b.id ? (a, b) : (b, a);
                now.Add(key);
                events.Add((touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter", a, b));
            }
        }
        var live = new HashSet<Collider>(cols);
        foreach (var key in touching)
        {
            if (!now.Contains(key) && live.Contains(key.Item1) && live.Contains(key.Item2)) events.Add(("OnTriggerExit", key.Item1, key.Item2));
        }
        touching = now;
        foreach (var e in events)
        {
            Tell(e.Item2, e.Item1, e.Item3);
            Tell(e.Item3, e.Item1, e.Item2);
        }
    }

    // To every behaviour on the collider's object (enabled or not, as Unity), and on its Rigidbody's object.
    static void Tell(Collider self, string message, Collider other)
    {
        if (self.destroyed) return;
        Engine.SendAll(self.gameObject, message, other);
        Rigidbody rb = self.attachedRigidbody;
        if (rb != null && rb.gameObject != self.gameObject) Engine.SendAll(rb.gameObject, message, other);
    }
}
