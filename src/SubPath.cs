/// <summary>
/// Index of the path a car runner follows at a waypoint that has several (see
/// MafiaCarWaypoint.GetName); 0 is the waypoint's first path.
/// </summary>
public enum SubPath
{
	SubPath_0 = 0,
	SubPath_1,
	SubPath_2,
	SubPath_3,
}
