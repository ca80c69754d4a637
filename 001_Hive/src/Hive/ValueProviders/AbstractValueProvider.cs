using System;

namespace Hive.ValueProviders {
    /// <summary>
    /// Represents a class which provides get/set ability to some object value.
    /// </summary>
    /// <typeparam name="TValue">Type of value to get/set</typeparam>
    public abstract class AbstractValueProvider<TValue> : IValueProvider<TValue>, IValueObjProvider {
        public abstract TValue Value { get; set; }

        protected AbstractValueProvider() {
        }

        #region ValueObj

        public object ValueObj { get { return Value; } set { Value = (TValue)value; } }

        #endregion
    }
}
