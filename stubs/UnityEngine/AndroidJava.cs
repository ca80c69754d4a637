/*
 * Stands in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy):
 * instead of JNI, a Java class name reaches the C# class of that full name in this assembly
 * (stubs/Android), and its members are called by reflection.
 */
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal Type _class;
        internal object _object;

        internal AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            _class = FindClass(className);
            var ctor = _class.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), args));
            if (ctor == null)
                throw new Exception("java.lang.NoSuchMethodError: <init> in " + className);
            _object = ctor.Invoke(Convert(ctor.GetParameters(), args));
        }

        /// <summary>
        /// Unity raises AndroidJavaException for Java failures, while this stub throws a plain
        /// Exception whose message begins with the Java error name.
        /// </summary>
        internal static Type FindClass(string className)
        {
            var type = typeof(AndroidJavaObject).Assembly.GetType(className.Replace('$', '+'));
            if (type == null)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            return type;
        }

        public void Call(string methodName, params object[] args) { Invoke(_object, BindingFlags.Instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(_object, BindingFlags.Instance, methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, BindingFlags.Static, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(null, BindingFlags.Static, methodName, args); }
        public T Get<T>(string fieldName) { return (T)Member(fieldName, BindingFlags.Instance).GetValue(_object); }
        public void Set<T>(string fieldName, T val) { Member(fieldName, BindingFlags.Instance).SetValue(_object, val); }
        public T GetStatic<T>(string fieldName) { return (T)Member(fieldName, BindingFlags.Static).GetValue(null); }
        public void SetStatic<T>(string fieldName, T val) { Member(fieldName, BindingFlags.Static).SetValue(null, val); }

        /// <summary>
        /// This frees nothing, since no Java reference is held; Unity's Dispose releases the JNI
        /// reference.
        /// </summary>
        public void Dispose() { }

        private FieldInfo Member(string name, BindingFlags flags)
        {
            var field = _class.GetField(name, BindingFlags.Public | flags);
            if (field == null)
                throw new Exception("java.lang.NoSuchFieldError: " + name + " in " + _class.FullName);
            return field;
        }

        private object Invoke(object target, BindingFlags flags, string methodName, object[] args)
        {
            return CallMethod(_class, target, BindingFlags.Public | flags, methodName, args);
        }

        internal static object CallMethod(Type type, object target, BindingFlags flags, string methodName, object[] args)
        {
            args = args ?? new object[0];
            var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args));
            if (method == null)
                throw new Exception("java.lang.NoSuchMethodError: " + methodName + " in " + type.FullName);
            try
            {
                return method.Invoke(target, Convert(method.GetParameters(), args));
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
                return false;
            for (var i = 0; i < args.Length; i++)
            {
                var type = parameters[i].ParameterType;
                var arg = args[i];
                if (arg == null ? type.IsValueType : !type.IsInstanceOfType(arg) && !(arg is IConvertible && type.IsPrimitive))
                    return false;
            }
            return true;
        }

        private static object[] Convert(ParameterInfo[] parameters, object[] args)
        {
            return args.Select((a, i) => a == null || parameters[i].ParameterType.IsInstanceOfType(a) ? a : System.Convert.ChangeType(a, parameters[i].ParameterType)).ToArray();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            _class = FindClass(className);
        }
    }

    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored, so any name is accepted; Unity builds a Java proxy that
        /// implements that interface.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }

        public virtual object Invoke(string methodName, object[] args)
        {
            return AndroidJavaObject.CallMethod(GetType(), this, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, methodName, args);
        }
    }
}
