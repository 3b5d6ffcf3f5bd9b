/*
 * Static helpers for empty objects, random vectors, testing whether a point is inside a collider,
 * sampling random points inside a collider, Catmull-Rom interpolation and sorting transforms by
 * distance. GetRandomPositionInsideCollider depends on IsInside, and the comparer lets callers
 * find the nearest transform by sorting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utils {
    /// <summary>
    /// With a null parent it returns a new object at the origin with the default name.
    /// </summary>
    public static GameObject CreateEmpty(Transform parent){
		GameObject o = new GameObject();
		if (parent)
		{
			o.transform.parent = parent;
			o.transform.position = parent.position;
			o.name = parent.name + "_t";
		}		
		return o;
	}

	public static Vector3 RandomVector3(float range){
		return new Vector3(Random.Range(-range, range), Random.Range(-range, range), Random.Range(-range, range));
	}

	/// <summary>
	/// Casts a ray from the point toward the bounds center, limited to that distance; hitting the
	/// collider means a surface lies in between, so the point counts as outside, which assumes the
	/// center itself is inside.
	/// </summary>
	public static bool IsInside(Collider test, Vector3 point) {
		Vector3 center;
		Vector3 direction;
		Ray ray;
		RaycastHit hitInfo;
		bool hit;

		center = test.bounds.center;

		direction = center - point;
		ray = new Ray(point, direction);
		hit = test.Raycast(ray, out hitInfo, direction.magnitude);

		return !hit;
	}

	/// <summary>
	/// Draws a point within the axis-aligned bounds and calls itself again until IsInside accepts
	/// it, so shapes that fill little of their bounds need more attempts, each adding a stack
	/// frame.
	/// </summary>
	public static Vector3 GetRandomPositionInsideCollider(Collider col){
		Vector3 goal = col.bounds.center;
		goal += new Vector3(Random.Range(-col.bounds.size.x / 2, col.bounds.size.x / 2),
		 					Random.Range(-col.bounds.size.y / 2, col.bounds.size.y / 2),
							Random.Range(-col.bounds.size.z / 2, col.bounds.size.z / 2));
		if (Utils.IsInside(col, goal)){
				return goal;
		}else{
			return GetRandomPositionInsideCollider(col);
		}
		
	}

	// CatmullRom algorithm implementation
	public static Vector3 CatmullRom(Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3, float _i) {
        // Returns _P1 when _i is 0 and _P2 when _i is 1, curving between them under the influence
        // of _P0 and _P3.
        return 0.5f * ((2.0f * _P1) + (-_P0 + _P2) * _i + (2.0f * _P0 - 5.0f * _P1 + 4 * _P2 - _P3) * _i * _i + (-_P0 + 3.0f * _P1 - 3.0f * _P2 + _P3) * _i * _i * _i);
    }

    public class TransformDistanceCompararer : Comparer<Transform> {
        public Vector3 position;
        public TransformDistanceCompararer(Vector3 pos) {
            position = pos;
        }

        /// <summary>
        /// Squared distances keep the same order as real distances, so an ascending sort puts the
        /// nearest transform first.
        /// </summary>
        public override int Compare(Transform x, Transform y) {
            var dist1 = (position - x.position).sqrMagnitude;
            var dist2 = (position - y.position).sqrMagnitude;
            return dist1.CompareTo(dist2);
        }
    }
}
