/*
 * Tweens of the target's Color: ColorTo changes the given channels only, OpacityTo the alpha.
 */
using UnityEngine;

namespace Tween
{
	public class ColorTo : BaseTween
	{
		private readonly Color _color;
		private readonly ColorChannels _channels;
		private Color _from;

		public ColorTo( Color color, float duration, ColorChannels channels ) : base(duration)
		{
			_color = color;
			_channels = channels;
		}

		public override void Start( ITarget target )
		{
			base.Start(target);
			// The start color is read once here, but Update rereads Target.Color each time, so
			// unselected channels keep whatever else sets them.
			_from = target.Color;
		}

		public override void Update( float t )
		{
			var color = Target.Color;
			if ((_channels & ColorChannels.R) != 0) color.r = Lerp(_from.r, _color.r, t);
			if ((_channels & ColorChannels.G) != 0) color.g = Lerp(_from.g, _color.g, t);
			if ((_channels & ColorChannels.B) != 0) color.b = Lerp(_from.b, _color.b, t);
			if ((_channels & ColorChannels.A) != 0) color.a = Lerp(_from.a, _color.a, t);
			Target.Color = color;
		}
	}

	public class OpacityTo : ColorTo
	{
		/// <summary>
		/// Only the alpha channel is selected, so the black RGB given here never applies; from
		/// alpha 1 to 0.2, t 0.5 gives 0.6.
		/// </summary>
		public OpacityTo( float opacity, float duration ) : base(new Color(0f, 0f, 0f, opacity), duration, ColorChannels.A)
		{
		}
	}
}
