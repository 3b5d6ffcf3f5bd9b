/// <summary>
/// Which end of a route a route listed in its RoutesList joins: forward is the end of its points
/// list, backward the start.
/// </summary>
public enum RouteDirection
{
    forward,
    backward
}
