// Stand-in for the Unity engine's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): no Java
// runs; each call is logged as "class.method", a static call that asks for an object
// gets a stand-in of the same class, and other calls answer the type's default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Debug.Log("AndroidJavaObject " + className + "." + methodName); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName);
            if (typeof(ReturnType) == typeof(AndroidJavaObject)) return (ReturnType)(object)new AndroidJavaObject(className);
            return default(ReturnType);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            Debug.Log("AndroidJNI.AttachCurrentThread");
            return 0;
        }
    }
}
