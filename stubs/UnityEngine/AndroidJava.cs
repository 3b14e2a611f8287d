// Stand-in of the Unity 4 engine (UnityEngine): Android's Java bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy, AndroidJNI, AndroidJNIHelper, jvalue). Written from the calls in src/, not Unity's code.
// There is no Java device here: every call is written to the log (class, method, arguments), so that one sees
// what the device was asked, and gives its type's default value (null, false, 0); raw pointers are IntPtr.Zero.
// So the game's Java connectors get false from their "init" calls, report that they could not start, and its
// dummy connectors take over. An answer of the device comes as UnitySendMessage would send it: example/'s native
// command.
using System;

namespace UnityEngine
{
#pragma warning disable CS8981 // Unity's own lower-case name
    public struct jvalue
    {
    }
#pragma warning restore CS8981

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return default(ReturnType);
        }

        private void Log(string methodName, object[] args)
        {
            Debug.Log("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        // An argument that is a Java object is logged as its class.
        public override string ToString()
        {
            return className;
        }

        public IntPtr GetRawObject()
        {
            return IntPtr.Zero;
        }

        public IntPtr GetRawClass()
        {
            return IntPtr.Zero;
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

    // A C# object standing for a Java interface; nothing on the Java side ever calls it here.
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            return IntPtr.Zero;
        }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            return IntPtr.Zero;
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return new jvalue[args != null ? args.Length : 0];
        }

        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
        {
            return default(ArrayType);
        }
    }
}
