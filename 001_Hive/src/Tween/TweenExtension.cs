/*
 * RunTween, StopTween and StopAllTweens on any Component: a component that is no ITarget gets
 * a TweenTarget on its GameObject. Global, so callers need no `using Tween;`.
 */
using Tween;
using UnityEngine;

public static class TweenExtension
{
	public static void RunTween( this Component component, BaseTween tween, TimeMode timeMode = TimeMode.Default )
	{
		var target = GetTarget(component) ?? component.gameObject.AddComponent<TweenTarget>();
		target.RunTween(tween, timeMode);
	}

	public static void StopTween( this Component component, int tag )
	{
		var target = GetTarget(component);
		if (target != null) target.StopTween(tag);
	}

	public static void StopAllTweens( this Component component )
	{
		var target = GetTarget(component);
		if (target != null) target.StopAllTweens();
	}

	private static ITarget GetTarget( Component component )
	{
		return component as ITarget ?? component.GetComponent<TweenTarget>();
	}
}
