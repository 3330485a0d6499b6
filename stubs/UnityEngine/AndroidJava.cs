// Stand-in for the Unity engine's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): no Java
// runs; each call is recorded as "class.method" in AndroidJavaObject.calls, a static call that asks for an object
// gets a stand-in of the same class, and other calls answer the type's default.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The Java calls the game made, as "class.method", in order.</summary>
        public static readonly List<string> calls = new List<string>();

        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { calls.Add(className + "." + methodName); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            calls.Add(className + "." + methodName);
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
            AndroidJavaObject.calls.Add("AndroidJNI.AttachCurrentThread");
            return 0;
        }
    }
}
