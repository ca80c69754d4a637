/*
 * Rotation directions: Clockwise 0, Counterclockwise 1 and ShortestArc 2.
 */
namespace Tween
{
	public enum RotationDirection
	{
		Clockwise = 0,
		Counterclockwise = 1,
		ShortestArc = 2
	}

}
