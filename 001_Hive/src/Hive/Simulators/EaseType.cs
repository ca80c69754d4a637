namespace Hive.Simulators
{
    /// <summary>
    /// An enumeration of the ease functions available
    /// </summary>
    public enum EaseType
    {
        /// <summary>
        /// Uninitialized ease type
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Linear ease type <see cref="Easing.Linear(float,float,float,float)"/>
        /// </summary>
        Linear,

        /// <summary>
        /// Quadratic ease out <see cref="Easing.QuadOut(float,float,float,float)"/>
        /// </summary>
        QuadOut,

        /// <summary>
        /// Quadratic ease in <see cref="Easing.QuadIn(float,float,float,float)"/>
        /// </summary>
        QuadIn,

        /// <summary>
        /// Quadratic ease in out <see cref="Easing.QuadInOut(float,float,float,float)"/>
        /// </summary>
        QuadInOut,

        /// <summary>
        /// Quadratic ease out in <see cref="Easing.QuadOutIn(float,float,float,float)"/>
        /// </summary>
        QuadOutIn,

        /// <summary>
        /// Exponential ease out <see cref="Easing.ExpoOut(float,float,float,float)"/>
        /// </summary>
        ExpoOut,

        /// <summary>
        /// Exponential ease in <see cref="Easing.ExpoIn(float,float,float,float)"/>
        /// </summary>
        ExpoIn,

        /// <summary>
        /// Exponential ease in out <see cref="Easing.ExpoInOut(float,float,float,float)"/>
        /// </summary>
        ExpoInOut,

        /// <summary>
        /// Exponential ease out in <see cref="Easing.ExpoOutIn(float,float,float,float)"/>
        /// </summary>
        ExpoOutIn,

        /// <summary>
        /// Cubic ease out <see cref="Easing.CubicOut(float,float,float,float)"/>
        /// </summary>
        CubicOut,

        /// <summary>
        /// Cubic ease in <see cref="Easing.CubicIn(float,float,float,float)"/>
        /// </summary>
        CubicIn,

        /// <summary>
        /// Cubic ease in out <see cref="Easing.CubicInOut(float,float,float,float)"/>
        /// </summary>
        CubicInOut,
        /// <summary>
        /// Cubic ease out in <see cref="Easing.CubicOutIn(float,float,float,float)"/>
        /// </summary>
        CubicOutIn,

        /// <summary>
        /// Quartic ease out <see cref="Easing.QuartOut(float,float,float,float)"/>
        /// </summary>
        QuartOut,

        /// <summary>
        /// Quartic ease in <see cref="Easing.QuartIn(float,float,float,float)"/>
        /// </summary>
        QuartIn,

        /// <summary>
        /// Quartic ease in out <see cref="Easing.QuartInOut(float,float,float,float)"/>
        /// </summary>
        QuartInOut,

        /// <summary>
        /// Quartic ease out in <see cref="Easing.QuartOutIn(float,float,float,float)"/>
        /// </summary>
        QuartOutIn,

        /// <summary>
        /// Quintic ease out <see cref="Easing.QuintOut(float,float,float,float)"/>
        /// </summary>
        QuintOut,

        /// <summary>
        /// Quintic ease in <see cref="Easing.QuintIn(float,float,float,float)"/>
        /// </summary>
        QuintIn,

        /// <summary>
        /// Quintic ease in out <see cref="Easing.QuintInOut(float,float,float,float)"/>
        /// </summary>
        QuintInOut,

        /// <summary>
        /// Quintic ease out in <see cref="Easing.QuintOutIn(float,float,float,float)"/>
        /// </summary>
        QuintOutIn,

        /// <summary>
        /// Circular ease out <see cref="Easing.CircOut(float,float,float,float)"/>
        /// </summary>
        CircOut,

        /// <summary>
        /// Circular ease in <see cref="Easing.CircIn(float,float,float,float)"/>
        /// </summary>
        CircIn,

        /// <summary>
        /// Circular ease in out <see cref="Easing.CircInOut(float,float,float,float)"/>
        /// </summary>
        CircInOut,

        /// <summary>
        /// Circular ease out in <see cref="Easing.CircOutIn(float,float,float,float)"/>
        /// </summary>
        CircOutIn,

        /// <summary>
        /// Sinusoidal ease out <see cref="Easing.SineOut(float,float,float,float)"/>
        /// </summary>
        SineOut,

        /// <summary>
        /// Sinusoidal ease in <see cref="Easing.SineIn(float,float,float,float)"/>
        /// </summary>
        SineIn,

        /// <summary>
        /// Sinusoidal ease inout <see cref="Easing.SineInOut(float,float,float,float)"/>
        /// </summary>
        SineInOut,

        /// <summary>
        /// Sinusoidal ease outin <see cref="Easing.SineOutIn(float,float,float,float)"/>
        /// </summary>
        SineOutIn,

        /// <summary>
        /// Elastic ease out <see cref="Easing.ElasticOut(float,float,float,float)"/>
        /// </summary>
        ElasticOut,

        /// <summary>
        /// Elastic ease in <see cref="Easing.ElasticIn(float,float,float,float)"/>
        /// </summary>
        ElasticIn,

        /// <summary>
        /// Elastic ease in out <see cref="Easing.ElasticInOut(float,float,float,float)"/>
        /// </summary>
        ElasticInOut,

        /// <summary>
        /// Elastic ease out in <see cref="Easing.ElasticOutIn(float,float,float,float)"/>
        /// </summary>
        ElasticOutIn,

        /// <summary>
        /// Bounce ease out <see cref="Easing.BounceOut(float,float,float,float)"/>
        /// </summary>
        BounceOut,

        /// <summary>
        /// Bounce ease in <see cref="Easing.BounceIn(float,float,float,float)"/>
        /// </summary>
        BounceIn,

        /// <summary>
        /// Bounce ease in out <see cref="Easing.BounceInOut(float,float,float,float)"/>
        /// </summary>
        BounceInOut,

        /// <summary>
        /// Bounce ease out in <see cref="Easing.BounceOutIn(float,float,float,float)"/>
        /// </summary>
        BounceOutIn,

        /// <summary>
        /// Back ease out <see cref="Easing.BackOut(float,float,float,float)"/>
        /// </summary>
        BackOut,

        /// <summary>
        /// Back ease in <see cref="Easing.BackIn(float,float,float,float)"/>
        /// </summary>
        BackIn,

        /// <summary>
        /// Back ease in out <see cref="Easing.BackInOut(float,float,float,float)"/>
        /// </summary>
        BackInOut,

        /// <summary>
        /// Back ease out in <see cref="Easing.BackOutIn(float,float,float,float)"/>
        /// </summary>
        BackOutIn,

        /// <summary>
        /// An end value to avoid mistakes, where a linear function needs to be specified for an interpoator, as the failsafe
        /// rather than a null default.
        /// </summary>
        EndValue,
    }
}
