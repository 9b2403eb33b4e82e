/*
 * Calls a native Android library from C#. Each public wrapper gets the current activity from
 * com.unity3d.player.UnityPlayer and passes its raw JNI handle to the matching extern function.
 * The using blocks release both Java references as soon as each call returns. PayFor and
 * ExitWithUI also pass a GameObject name and a method name on to the native code. PayResult holds
 * the result codes as strings.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class YijiePayInternal {
	public class PayResult
	{
		/// <summary>
		/// The codes are strings, so text received back can be compared directly; "0" equals
		/// SUCCESS.
		/// </summary>
		public const string SUCCESS = "0";
		public const string FAILURE = "1";
		public const string CANCELED= "2";
	}
	
	/// <summary>
	/// On Android this resolves to lib&lt;name&gt;.so; every extern takes the activity handle as
	/// its first argument.
	/// </summary>
	[DllImport("sfunityoffline")]
	static extern void onInit(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern void onInit_listener(System.IntPtr context,string gameObject,string listener);
	
	[DllImport("sfunityoffline")]
	static extern void onExit(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern void onExitWithUI(System.IntPtr context,string gameObject,string runtimeScriptMethod);
	
	[DllImport("sfunityoffline")]
	static extern void pay(System.IntPtr context,string id, string gameObject, string runtimeScriptMethod);
	
	[DllImport("sfunityoffline")]
	static extern int isPaid(System.IntPtr context,string id);
	
	[DllImport("sfunityoffline")]
	static extern void viewMoreGames(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern int isMusicEnabled(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern void onPause(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern void onResume(System.IntPtr context);
	
	[DllImport("sfunityoffline")]
	static extern void setPaid(System.IntPtr context,string id);
	
	[DllImport("sfunityoffline")]
	static extern void extend(System.IntPtr context,string data, string gameObject, string listener);
	
	public static void Init()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The raw handle comes from jo, which the using block disposes right after this
				// call.
				onInit(jo.GetRawObject());
			}
		}
	}
	
	/*支付方法，参数是需要购买的计费点编号（string类型）*/
	public static void PayFor(string id, string gameObject, string runtimeScriptMethod)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The GameObject and method names are passed through unchanged.
				pay(jo.GetRawObject(), id, gameObject, runtimeScriptMethod);
			}
		}
	}
	
	public static void Exit()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				onExit(jo.GetRawObject());
			}
		}
	}
	
	public static void ExitWithUI(string gameObject, string runtimeScriptMethod)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				onExitWithUI(jo.GetRawObject(), gameObject, runtimeScriptMethod);
			}
		}
	}
	
	public static void OnPause()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				onPause(jo.GetRawObject());
			}
		}
	}
	
	/*是否开启音乐结果，返回bool类型，可据此操作背景音乐*/
	public static bool IsMusicEnabled()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Only a native result of exactly 1 counts as enabled; 0 or any other value gives
				// false.
				return isMusicEnabled(jo.GetRawObject()) == 1;
			}
		}
	}
	
	/*打开更多游戏界面接口*/
	public static void ViewMoreGames()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The wrapper returns nothing, so the C# side gets no sign of whether the call
				// worked.
				viewMoreGames(jo.GetRawObject());
			}
		}
	}
}
