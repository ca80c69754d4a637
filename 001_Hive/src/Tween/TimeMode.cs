/*
 * Time modes: Default 0, ScaledTime 1 and UnscaledTime 2.
 */
namespace Tween
{
	public enum TimeMode
	{
		Default = 0,
		ScaledTime = 1,
		UnscaledTime = 2
	}

}
