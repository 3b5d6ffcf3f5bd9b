/*
 * Treats the child transforms of an object as an ordered path of waypoints. The path can be put in
 * order by distance from its first point, made denser with midpoints, and bent with Catmull-Rom,
 * and it is drawn as gizmo lines. GetPoints must fill points before the other members use it.
 * RoutesList links a direction to another Route. GetNearestRoute picks the Route object closest to
 * a position from a cached scene-wide list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Route : MonoBehaviour
{
		[SerializeField]
		public RoutesList routes;

		public Color gizmosColor;

		public List<Transform> points;

		private static List<Route> TotalRoutes;


		public void GetPoints(){
			points = new List<Transform>();
			// Only direct children are taken, in hierarchy order.
			for(int i=0; i<transform.childCount; i++){
				points.Add(transform.GetChild(i));
			}
		}

		public void SortPoints(){
			// Points are ordered by their distance to whichever point is first, then renamed to
			// their new index; an empty list throws on points[0].
			Utils.TransformDistanceCompararer compararer = 
				new Utils.TransformDistanceCompararer(points[0].position);
			points.Sort(compararer);

			for (int i = 0; i < this.points.Count; i++)
			{
				this.points[i].name = i.ToString();
			}
		}

		public void SmoothRoute(){
			List<Transform> newPoints = new List<Transform>();
			// Each consecutive pair gets a midpoint, so n points become 2n−1 before the re-sort.
			for(int i=0; i<points.Count - 1; i++){
				Transform newPoint = Utils.CreateEmpty(transform).transform;
				newPoint.position = Vector3.Lerp(
					points[i].position, 
					points[i+1].position,
					0.5f
				);
				newPoints.Add(newPoint);
			}
			points.AddRange(newPoints);
			this.SortPoints();

			// Points are moved in place, so each step reads the already-moved point before it.
			// With 7 points, i runs 0 to 2 and moves points 1 to 3, leaving the last three points
			// where they were.
			for(int i=0; i<points.Count - 4; i++){
				Vector3 pos0 = points[i].position;
				Vector3 pos1 = points[i+1].position;
				Vector3 pos2 = points[i+2].position;
				Vector3 pos3 = points[i+3].position;
				points[i+1].position = 
					Utils.CatmullRom(pos0, pos1, pos2, pos3, 0.5f);
			}
			
		}

		[System.Serializable]
		public class RoutesDefenition{
			public RouteDirection direction;
			public Route route;
		}

		[System.Serializable]
		public class RoutesList{
			public RoutesDefenition[] items = new RoutesDefenition[0];

			public Route GetRoute(RouteDirection direction){
				// The first entry with a matching direction wins; null is returned if none
				// matches.
				foreach(RoutesDefenition definition in items){
					if(definition.direction == direction){
						return definition.route;
					}
				}
				return null;
			}
		}

		// Use this for initialization
		void Start ()
		{
				
		}
	
	    // Update is called once per frame
		void Update ()
		{
			
				
		}

		public static Route GetNearestRoute(Vector3 pos){
			// The route list is found once per loaded level and cached; routes created later in
			// that level are not included.
			if(TotalRoutes == null || TotalRoutes.Exists(r => !r)){
				// A destroyed Route compares as false, so one destroyed entry triggers a fresh
				// scene search.
				TotalRoutes = new List<Route>(
					GameObject.FindObjectsOfType<Route>()
				);
			}
			List<Transform> routeTransforms = new List<Transform>();
			foreach(Route route in TotalRoutes){
				routeTransforms.Add(route.transform);
				Debug.Log(route.name);
			}
			
			Utils.TransformDistanceCompararer compararer = 
				new Utils.TransformDistanceCompararer(pos);

			// After sorting by distance to pos, index 0 is the nearest route; with no routes in
			// the scene, the indexing throws.
			routeTransforms.Sort(compararer);

			return routeTransforms[0].GetComponent<Route>();
		}

		void OnDrawGizmos(){
			if(this.enabled){
				for(int i=0; i<points.Count - 1; i++){
					Gizmos.color = gizmosColor;
					Gizmos.DrawLine(points[i].position, points[i+1].position);
				}
			}
		}
	
	
}
