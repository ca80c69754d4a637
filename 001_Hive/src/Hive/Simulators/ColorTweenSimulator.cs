/*
 * Tweens Color values held by value providers. The constructor records each provider's start color
 * and a total change: the end color minus the start in To mode, the end color itself in Shift
 * mode. Each Simulate evaluates the simulate function per channel for that change. It adds the
 * difference from the previous evaluation to a cached running color and writes that to the
 * provider, which is never read again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hive.Behaviours;
using Hive.ValueProviders;

namespace Hive.Simulators{

	public class ColorTweenSimulator : TweenSimulator<Color>{

		protected readonly Color[] _currentValues;
		protected readonly Color[] _simulateEndValues;
		protected readonly Color[] _simulatePreviosValues;

		public ColorTweenSimulator(
			object obj, string valueKind, Color endValue, float duration, ISimulateFunction function, TweenEndValueType tweenEndValueType
		):this(ValueProviderFactory.Instance.GetProviders<Color>(valueKind,obj),
			endValue,duration,function,tweenEndValueType){
		}

		public ColorTweenSimulator(
			IList<IValueProvider<Color>> providers, Color endValue, float duration, ISimulateFunction function, TweenEndValueType endValueType
		):base(providers,function,duration){

			_currentValues = new Color[providers.Count];
			for (int i=0;i<providers.Count;i++) {
				_currentValues[i] = providers[i].Value;
			}

			//simulate end value
			_simulateEndValues = new Color[providers.Count];
			// Any type other than Shift falls through to the To behaviour.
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
			_simulatePreviosValues = new Color[providers.Count];
			for (int i = 0; i < _simulatePreviosValues.Length; i++) {
				_simulatePreviosValues [i] = new Color (0f, 0f, 0f, 0f);
			}
		}

		public override void Simulate (float time){
			for (int i = 0; i < _providers.Count; i++) {
				var currentSimulateyPos = new Color(_function(time,0f,_simulateEndValues[i].r,_duration),
					_function(time,0f,_simulateEndValues[i].g,_duration),
					_function(time,0f,_simulateEndValues[i].b,_duration),
					_function(time,0f,_simulateEndValues[i].a,_duration));
				// Example: start r 0.2 with a To end of r 1.0 gives a change of 0.8. If the
				// function yields 0.4 and then 0.8, the steps are 0.4 and 0.4, and r goes to 0.6
				// and then 1.0.
				var frameSimulatedPos = currentSimulateyPos - _simulatePreviosValues[i];
				_simulatePreviosValues[i] = currentSimulateyPos;
				_currentValues [i] += frameSimulatedPos;

				_providers [i].Value =  _currentValues[i];
			}
		}
	}
}
