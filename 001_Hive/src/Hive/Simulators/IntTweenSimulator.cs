/*
 * Tweens int values the same way as the float tweener. It keeps the start, change and running
 * value as floats, so fractional steps add up across frames, and rounds only when writing to the
 * provider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hive.Behaviours;
using Hive.ValueProviders;

namespace Hive.Simulators{

	public class IntTweenSimulator : TweenSimulator<int>{

		protected readonly float[] _currentValues;
		protected readonly float[] _simulateEndValues;
		protected readonly float[] _simulatePreviosValues;

		public IntTweenSimulator(
			object obj, string valueKind, int endValue, float duration, ISimulateFunction function, TweenEndValueType tweenEndValueType
		):this(ValueProviderFactory.Instance.GetProviders<int>(valueKind,obj),
			endValue,duration,function,tweenEndValueType){
		}

		public IntTweenSimulator(
			IList<IValueProvider<int>> providers, int endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType
		):base(providers,function,duration){

			_currentValues = new float[providers.Count];
			for (int i=0;i<providers.Count;i++) {
				_currentValues[i] = providers[i].Value;
			}

			//simulate end value
			_simulateEndValues = new float[providers.Count];
			switch(endValueType){
			case TweenEndValueType.To:
			default:
				for (int i=0;i<providers.Count;i++) {
					_simulateEndValues[i] = endValue - providers[i].Value;
				}
				break;
			case TweenEndValueType.Shift:
				for (int i=0;i<providers.Count;i++) {
					_simulateEndValues[i] = endValue;
				}
				break;
			}

			//simulate previos values initialize
			_simulatePreviosValues = new float[providers.Count];
			for (int i = 0; i < _simulatePreviosValues.Length; i++) {
				_simulatePreviosValues [i] = 0f;
			}
		}

		public override void Simulate(float time){
			for (int i = 0; i < _providers.Count; i++) {
				var currentSimulateyPos = _function(time,0f,_simulateEndValues[i],_duration);
				var frameSimulatedPos = currentSimulateyPos - _simulatePreviosValues[i];
				_simulatePreviosValues[i] = currentSimulateyPos;
				// Example: To 3 from 0 with steps of 0.4 gives running values 0.4, 0.8 and 1.2,
				// which are written as 0, 1 and 1; rounding each 0.4 step on its own would add
				// nothing.
				_currentValues [i] += frameSimulatedPos;

				//avoid quantization
				_providers [i].Value =  Mathf.RoundToInt(_currentValues[i]);
			}
		}
	}
}
