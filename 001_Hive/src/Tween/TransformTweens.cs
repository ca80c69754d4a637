/*
 * Tweens of the target's position, scale and rotation. Each takes its start value when it
 * starts, changes only the given axes, and ends exactly at its end value. Space.Self works on
 * the local position or rotation, Space.World on the global one.
 */
using UnityEngine;

namespace Tween
{
	public abstract class Vector3Tween : BaseTween
	{
		private readonly Axes _axes;
		private Vector3 _from;
		private Vector3 _to;

		protected Vector3Tween( float duration, Axes axes ) : base(duration)
		{
			_axes = axes;
		}

		protected abstract Vector3 Value { get; set; }
		protected abstract Vector3 GetEnd( Vector3 from );

		public override void Start( ITarget target )
		{
			base.Start(target);
			// Start and end are fixed here, so PositionBy adds its shift to where the target was
			// at Start, not to where it is later.
			_from = Value;
			_to = GetEnd(_from);
		}

		public override void Update( float t )
		{
			// Value is read fresh each Update, so axes left out of _axes keep whatever other code
			// sets while the tween runs.
			var value = Value;
			if ((_axes & Axes.X) != 0) value.x = Lerp(_from.x, _to.x, t);
			if ((_axes & Axes.Y) != 0) value.y = Lerp(_from.y, _to.y, t);
			if ((_axes & Axes.Z) != 0) value.z = Lerp(_from.z, _to.z, t);
			Value = value;
		}
	}

	public class PositionTo : Vector3Tween
	{
		protected readonly Vector3 _position;
		private readonly Space _space;

		public PositionTo( Vector3 position, float duration ) : this(position, duration, Space.Self, Axes.All)
		{
		}

		public PositionTo( float x, float y, float z, float duration, Space space, Axes axes ) : this(new Vector3(x, y, z), duration, space, axes)
		{
		}

		public PositionTo( Vector3 position, float duration, Space space, Axes axes ) : base(duration, axes)
		{
			_position = position;
			_space = space;
		}

		protected override Vector3 Value
		{
			// Space.Self reads and writes the local position; any other Space value uses the
			// global one.
			get { return _space == Space.Self ? Target.LocalPosition : Target.Position; }
			set { if (_space == Space.Self) Target.LocalPosition = value; else Target.Position = value; }
		}

		protected override Vector3 GetEnd( Vector3 from )
		{
			return _position;
		}
	}

	public class PositionBy : PositionTo
	{
		/// <summary>
		/// This form keeps PositionTo's defaults: local space and all axes.
		/// </summary>
		public PositionBy( Vector3 shift, float duration ) : base(shift, duration)
		{
		}

		/// <summary>
		/// The shift has no Z part, so Z stays at its start value even though all axes are lerped.
		/// </summary>
		public PositionBy( float x, float y, float duration, Space space ) : base(new Vector3(x, y, 0f), duration, space, Axes.All)
		{
		}

		protected override Vector3 GetEnd( Vector3 from )
		{
			return from + _position;
		}
	}

	public class ScaleTo : Vector3Tween
	{
		private readonly Vector3 _scale;

		/// <summary>
		/// Only X and Y are tweened, so the 1 given for Z is never applied.
		/// </summary>
		public ScaleTo( float x, float y, float duration ) : this(new Vector3(x, y, 1f), duration, Axes.XY)
		{
		}

		public ScaleTo( Vector3 scale, float duration, Axes axes ) : base(duration, axes)
		{
			_scale = scale;
		}

		protected override Vector3 Value
		{
			get { return Target.Scale; }
			set { Target.Scale = value; }
		}

		protected override Vector3 GetEnd( Vector3 from )
		{
			return _scale;
		}
	}

	public class RotationBy : Vector3Tween
	{
		private readonly Vector3 _angles;
		private readonly Space _space;

		public RotationBy( Vector3 angles, float duration, Space space ) : base(duration, Axes.All)
		{
			_angles = angles;
			_space = space;
		}

		protected override Vector3 Value
		{
			get { return _space == Space.Self ? Target.LocalRotation : Target.Rotation; }
			set { if (_space == Space.Self) Target.LocalRotation = value; else Target.Rotation = value; }
		}

		/// <summary>
		/// Rotation here is a Vector3 of angles, and the end is the start plus the angles, lerped
		/// per axis: from Z 10 by Z 360, t 0.5 gives Z 190, so a full turn or more still moves.
		/// </summary>
		protected override Vector3 GetEnd( Vector3 from )
		{
			return from + _angles;
		}
	}
}
