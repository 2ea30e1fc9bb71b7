// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): this is not Android, so constructing one throws, as Unity does off the device.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NotAndroid(className);
        }

        static Exception NotAndroid(string className)
        {
            return new Exception("AndroidJavaObject is only supported on Android devices (" + className + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            throw NotAndroid(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            throw NotAndroid(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NotAndroid(fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
