/// <summary>
/// How a SplineWalker goes on past the end of its spline: stops, starts over, or turns back.
/// </summary>
public enum SplineWalkerMode {
	Once,
	Loop,
	PingPong
}
