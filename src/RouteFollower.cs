using UnityEngine;

/// <summary>
/// Moves its train along currentRoute's points at its TrainController's speed, facing target,
/// which it keeps one unit ahead; at the end of a route it goes on to the route listed at that
/// end, or stays there when none is listed.
/// </summary>
public class RouteFollower : MonoBehaviour
{
    public Route currentRoute;
    public Route prevRoute;
    public Transform currentPoint;
    // True runs through currentRoute.points from first to last, false from last to first.
    public bool forward;
    public Transform target;

    private TrainController controller;

    void Awake()
    {
        controller = GetComponentInChildren<TrainController>();
        if (!target)
        {
            target = Utils.CreateEmpty(null).transform;
            target.name = name + "_target";
            target.position = transform.position + transform.forward;
        }
    }

    void Update()
    {
        float step = controller.speed * Time.deltaTime;
        // Distance left over at a point is carried on toward the next one.
        while (step > 0)
        {
            float distance = Vector3.Distance(transform.position, currentPoint.position);
            if (step < distance)
            {
                transform.position = Vector3.MoveTowards(transform.position, currentPoint.position, step);
                break;
            }
            transform.position = currentPoint.position;
            step -= distance;
            if (!NextPoint())
                break;
        }

        Vector3 heading = currentPoint.position - transform.position;
        if (heading != Vector3.zero)
            target.position = transform.position + heading.normalized;
        transform.LookAt(target);
    }

    /// <summary>
    /// Takes the next point, on the next route past the end of this one; false at the end of the
    /// track.
    /// </summary>
    bool NextPoint()
    {
        int i = currentRoute.points.IndexOf(currentPoint) + (forward ? 1 : -1);
        if (i >= 0 && i < currentRoute.points.Count)
        {
            currentPoint = currentRoute.points[i];
            return true;
        }

        Route next = currentRoute.routes.GetRoute(forward ? RouteDirection.forward : RouteDirection.backward);
        if (!next)
            return false;
        // The next route's own list tells which of its ends joins this one: entering at its
        // forward end runs it backward. When it does not list this route, the direction is kept.
        foreach (Route.RoutesDefenition definition in next.routes.items)
        {
            if (definition.route == currentRoute)
                forward = definition.direction == RouteDirection.backward;
        }
        prevRoute = currentRoute;
        currentRoute = next;
        currentPoint = currentRoute.points[forward ? 0 : currentRoute.points.Count - 1];
        return true;
    }
}
