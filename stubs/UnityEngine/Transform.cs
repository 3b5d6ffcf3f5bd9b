// Stand-in for the Unity engine (UnityEngine): Transform (the parent chain with world and local values).
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Stores only local values and derives world position, rotation and scale by walking the parent
/// chain on every read. SetParent relinks the children lists and, by default, restores the world
/// values captured before the move.
/// </summary>
public class Transform : Component
{
    Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get { return parentT; } set { SetParent(value, true); } }
    public Transform root { get { return parentT == null ? this : parentT.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }

    public void SetParent(Transform p) { SetParent(p, true); }

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, parentT)) return;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        if (parentT != null) parentT.children.Remove(this);
        parentT = p;
        if (p != null) p.children.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            localScale = p == null ? ws : Div(ws, p.lossyScale);
        }
        Engine.Refresh(gameObject);
    }

    // Used when an object is destroyed.
    internal void Detach()
    {
        if (parentT != null) parentT.children.Remove(this);
        parentT = null;
    }

    static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

    public Vector3 position
    {
        get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
        set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
        set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
    }

    public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
    /// <summary>
    /// eulerAngles and forward can only be read here, unlike Unity, where both also have setters.
    /// </summary>
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
        return parentT == null ? v : parentT.TransformPoint(v);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
        return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
    }

    // In local space, as Unity's default.
    public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

    public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
    public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
    }
}
