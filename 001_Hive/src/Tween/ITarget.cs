/*
 * Tween target that exposes scale, position, rotation, color and visibility, plus methods to run a
 * tween and to stop one tween, tweens by tag, or all tweens. RunTween's timeMode defaults to
 * TimeMode.Default.
 */
using UnityEngine;

namespace Tween
{
	public interface ITarget
	{
		Vector3 Scale { get; set; }
		Vector3 Position { get; set; }
		Vector3 LocalPosition { get; set; }
		Vector3 Rotation { get; set; }
		Vector3 LocalRotation { get; set; }
		
		Color Color {get;set;}

		bool Visible { get; set; }
		
		void RunTween( BaseTween tween, TimeMode timeMode = TimeMode.Default );
		void StopTween( BaseTween tween );
		void StopTween( int tag );
		void StopAllTweens ();
	}

}
