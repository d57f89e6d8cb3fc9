// Stand-in for the Unity engine: AndroidJavaClass/AndroidJavaObject, routed by reflection to the C# classes of
// the same full name (the device stand-ins of the "Android" assembly beside the program).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        internal Type mType;
        internal object mInstance;

        protected AndroidJavaObject()
        {
        }

        // Wraps an object that the Java side handed back (e.g. UnityPlayer.currentActivity).
        internal AndroidJavaObject(object instance)
        {
            mInstance = instance;
            mType = instance.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, mInstance, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            object value;
            FieldInfo field = mType.GetField(fieldName, AnyMember);
            if (field != null)
                value = field.GetValue(null);
            else
            {
                PropertyInfo property = mType.GetProperty(fieldName, AnyMember);
                if (property == null)
                    throw new MissingFieldException(mType.FullName, fieldName);
                value = property.GetValue(null);
            }
            if (value == null)
                return default(T);
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) && !(value is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value);
            return (T)ConvertArg(value, typeof(T));
        }

        private void Invoke(string methodName, object target, object[] args)
        {
            if (args == null)
                args = new object[0];
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
            foreach (MethodInfo m in mType.GetMethods(flags))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || ps.Length != args.Length)
                    continue;
                object[] converted = new object[args.Length];
                bool fits = true;
                for (int i = 0; i < args.Length && fits; i++)
                {
                    try
                    {
                        converted[i] = ConvertArg(args[i], ps[i].ParameterType);
                    }
                    catch (Exception)
                    {
                        fits = false;
                    }
                }
                if (!fits)
                    continue;
                try
                {
                    m.Invoke(m.IsStatic ? null : target, converted);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
                return;
            }
            // No method matching the name and arguments throws MissingMethodException here, where
            // Unity throws AndroidJavaException.
            throw new MissingMethodException(mType.FullName, methodName);
        }

        private static object ConvertArg(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            AndroidJavaObject wrapped = value as AndroidJavaObject;
            if (wrapped != null && wrapped.mInstance != null && type.IsInstanceOfType(wrapped.mInstance))
                return wrapped.mInstance;
            return Convert.ChangeType(value, type);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // A class that no loaded assembly (nor the "Android" assembly beside the program) holds
        // fails as on a device: java.lang.ClassNotFoundException.
        public AndroidJavaClass(string className)
        {
            mType = FindClass(className);
            if (mType == null)
                throw new MissingReferenceException("java.lang.ClassNotFoundException: " + className);
        }

        private static Type FindClass(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if (type != null)
                    return type;
            }
            try
            {
                return Assembly.Load("Android").GetType(className);
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
