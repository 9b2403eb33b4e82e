// Stand-in for the Unity engine (UnityEngine): the Android Java bridge on a machine with no Java VM (calls do nothing, reads give default).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		protected AndroidJavaObject() { }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy(string javaInterface) { }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args) { return null; }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return -1; }
		public static int DetachCurrentThread() { return -1; }
		public static IntPtr FindClass(string name) { return IntPtr.Zero; }
		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr NewStringUTF(string bytes) { return IntPtr.Zero; }
		public static void DeleteLocalRef(IntPtr obj) { }
	}

	public static class AndroidJNIHelper
	{
		public static bool debug;
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName) { return IntPtr.Zero; }
	}
}
