/*
 * Forwards each Value read and write to the getter and setter delegates it is given, so a pair of
 * lambdas can act as a provider, as the factory does for RectTransform and Image.
 */
using System;

namespace Hive.ValueProviders {
    public class ProxyValueProvider<TValue> : AbstractValueProvider<TValue> {
        private Func<TValue> _getFunc;
        private Action<TValue> _setFunc;

        public ProxyValueProvider(Func<TValue> getFunc, Action<TValue> setFunc) {
            _getFunc = getFunc;
            _setFunc = setFunc;
        }

        public override TValue Value {
            get {
                return _getFunc();
            }
            set {
                _setFunc(value);
            }
        }
    }
}
