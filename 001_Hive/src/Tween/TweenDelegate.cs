/*
 * Tween callback that receives the ITarget involved.
 */
namespace Tween
{
	public delegate void TweenDelegate( ITarget target );

}
