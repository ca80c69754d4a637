/*
 * Tweens rotations by Euler angles. In To mode the constructor takes, per axis, the shortest
 * signed turn from each provider's current Euler angles to the target; in Shift mode the target
 * itself is the turn. Each Simulate evaluates the simulate function per axis and takes the step
 * since the previous call. It multiplies the cached rotation on the right by Quaternion.Euler of
 * that step, so each step turns about the rotation's own local axes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hive.Behaviours;
using Hive.ValueProviders;

namespace Hive.Simulators{

	public class QuaternionTweenSimulator : TweenSimulator<Quaternion>{

		protected readonly Quaternion[] _currentValues;
		protected readonly Vector3[] _simulateEndValues;
		protected readonly Vector3[] _simulatePreviosValues;

		public QuaternionTweenSimulator(
			object obj, string valueKind, Vector3 endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType
		):this(ValueProviderFactory.Instance.GetProviders<Quaternion>(valueKind,obj),
			endValue,duration,function,endValueType){
		}
			
		public QuaternionTweenSimulator(
			IList<IValueProvider<Quaternion>> providers, Vector3 endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType) : base(providers,function,duration) {
			_currentValues = new Quaternion[providers.Count];
			for (int i=0;i<providers.Count;i++) {
				_currentValues[i] = providers[i].Value;
			}

			//simulate end value
			_simulateEndValues = new Vector3[providers.Count];
			switch(endValueType){
			case TweenEndValueType.To:
			default:
				for (int i=0;i<providers.Count;i++) {
					// The turn is taken from the start rotation's eulerAngles, so it goes the
					// shorter way round on each axis.
					_simulateEndValues[i] = CalculateShortestShiftAngle(_currentValues[i].eulerAngles, endValue);
				}
				break;
			case TweenEndValueType.Shift:
				for (int i=0;i<providers.Count;i++) {
					_simulateEndValues[i] = endValue;
				}
				break;
			}

			//simulate previos values initialize
			_simulatePreviosValues = new Vector3[providers.Count];
			for (int i = 0; i < _simulatePreviosValues.Length; i++) {
				_simulatePreviosValues [i] = new Vector3 (0f, 0f, 0f);
			}
		}

		public override void Simulate (float time) {
			for (int i = 0; i < _providers.Count; i++) {
				var currentSimulateyPos = new Vector3(_function(time,0f,_simulateEndValues[i].x,_duration),
					_function(time,0f,_simulateEndValues[i].y,_duration),
					_function(time,0f,_simulateEndValues[i].z,_duration));
				var frameSimulatedPos = currentSimulateyPos - _simulatePreviosValues[i];
				_simulatePreviosValues[i] = currentSimulateyPos;
				_currentValues [i] *= Quaternion.Euler(frameSimulatedPos);

				_providers [i].Value =  _currentValues[i];
			}
		}

		public static Vector3 CalculateShortestShiftAngle(Vector3 from, Vector3 to){
			return new Vector3(
				CalculateShortestShift(from.x, to.x)
				, CalculateShortestShift(from.y, to.y)
				, CalculateShortestShift(from.z, to.z));
		}

		/// <summary>
		/// Example: from 350 to 10 gives a diff of -340 and a wrapped value of 20, so 20 is
		/// returned. From 0 to 180 both values have size 180, and the wrapped -180 wins the tie.
		/// </summary>
		public static float CalculateShortestShift(float from, float to){
			float diff = NormalizeAngle (to) - NormalizeAngle (from);
			float wrappedDiff = (diff <= 0f) ? (diff + 360f) : (diff - 360f);
			return (Mathf.Abs (diff) < Mathf.Abs (wrappedDiff)) ? diff : wrappedDiff;
		}

		/// <summary>
		/// Maps an angle into 0..360 inclusive: -90 gives 270, 450 gives 90 and 370.5 gives 10.5.
		/// 360 stays 360 because only larger values are reduced.
		/// </summary>
		public static float NormalizeAngle (float angle){
			float sign = Mathf.Sign (angle);
			float absAngle = Mathf.Abs (angle);
			if (absAngle > 360f) {
				// The int cast counts only the whole turns to remove; the angle's fractional part
				// is kept.
				absAngle -= (int)absAngle / 360 * 360;
			}
			if (sign < 0f) {
				absAngle = 360f - absAngle;
			}
			return absAngle;
		}
	}
}
