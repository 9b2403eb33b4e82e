/*
 * Connects the game to an Android activity through Unity's Java interop. OnInit stores the
 * UnityPlayer class and its current activity in static fields. Every method that calls into Java
 * first checks that currentActivity was found, and otherwise does nothing. Results come back
 * through public methods that take one string; these set GameData flags or raise the static
 * OnPayScucess event. Start keeps the first instance across scene loads and destroys any later
 * duplicate object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CytarenSdk : MonoBehaviour
{
	public static AndroidJavaObject currentActivity;
	public static AndroidJavaClass jc;
	/// <summary>
	/// Raised by OnPurchaseSuccess with the product id it receives; with no subscribers the call is
	/// skipped.
	/// </summary>
	public static event System.Action<string> OnPayScucess;//支付成功事件
	/// <summary>
	/// Written by SetScreenType; only the exact value "A" leaves GameData.BInterface false.
	/// </summary>
	public static string screen_type = "A";
	static CytarenSdk _instance;

	private bool isLogined;
	/// <summary>
	/// Maps an order id to a product id; AddOrderId overwrites an existing key instead of throwing,
	/// and GetProductIdByKey gives string.Empty for an unknown key.
	/// </summary>
	private Dictionary<string , string> dic_orderId = new Dictionary<string, string>();

	void Start()
	{
		if(  CytarenSdk._instance != null && CytarenSdk._instance != this )
		{
			Destroy(gameObject);
		}
		else
		{
			CytarenSdk._instance = this;
			// DontDestroyOnLoad is given this component, which keeps the game object it sits on
			// alive across scene loads.
			DontDestroyOnLoad(this);
		}
		
		OnInit();

		// The fixed object name gives Java-side messages, which are addressed by object name, a
		// stable target.
		gameObject.name = "CytarenSdk";

		isLogined = false;
	}
	
	void Update()
	{
		
	}
	
	public static CytarenSdk Instance
	{
		get
		{
			if( CytarenSdk._instance == null )
			{
				// Lazily finds a scene instance on first access; the result is null if none exists
				// yet.
				CytarenSdk._instance = FindObjectOfType(typeof(CytarenSdk)) as CytarenSdk;
			}
			return CytarenSdk._instance;
		}
	}

	public static void  OnInit()
	{
		
		// A later call returns here as soon as jc is set, so the Java lookups happen once even
		// though Start calls OnInit on every instance.
		if (jc != null) {
			return;		
		}

		if (jc == null) {
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
		}
		if (currentActivity == null) {
			
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
		}
	}
	
	public void RequestAdInfo()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.CallStatic("requestAdInfo" , pm );
		}
	}

	public void LoginSuccess(string userId)
	{
		ToastText("login success!!!");
	}
	
	public void OnPurchaseSuccess(string _productId)
	{
		if (OnPayScucess != null) {
			OnPayScucess(_productId);
		}
	}
	public void SetScreenType(string _type)
	{
		screen_type = _type;
		// Any value other than exactly "A", for example "B", sets BInterface to true; a null value
		// throws on Equals.
		GameData.BInterface = !screen_type.Equals("A");
	}
	
	public void SetExitEnable(string _type)
	{
		// The match is case-sensitive: only "yes" enables the exit flag, and "Yes" or an empty
		// string disables it.
		if(_type.Equals("yes")){
			GameData.isHaveExit = true;
		}else{
			GameData.isHaveExit = false;
		}
	}
	
	public void SetMoreGameEnable(string _type)
	{
		if(_type.Equals("yes")){
			GameData.isHaveMoreGame = true;
		}else{
			GameData.isHaveMoreGame = false;
		}
	}
	
	public void ToastText(string _text)
	{
		if (currentActivity != null)
		{
			currentActivity.Call("toastText" , _text );
		}
		
	}
	
	public void Pay(string itemId , string itemPrice , string itemName , string itemDes )
	{
		if (currentActivity != null) 
		{	
			// The four strings reach the Java pay method as separate arguments, in this order.
			object[] pm = {itemId , itemPrice, itemName , itemDes}; 

			currentActivity.Call("pay" , pm );
		}
	}
	
	private void AddOrderId(string orderId, string pId){
		if (!dic_orderId.ContainsKey(orderId)) {
			dic_orderId.Add(orderId , pId);
		}else{
			dic_orderId[orderId] = pId;
		}
	}
	
	private void RemoveOrderId(string orderId){
		dic_orderId.Remove(orderId);
	}
	
	private string GetProductIdByKey(string _key){
		string result = string.Empty;
		if (dic_orderId.ContainsKey(_key)) {
			result = dic_orderId[_key];
		}
		
		return result;
	}
	
	public bool IsLoginSuc()
	{
		
		// GetString returns an empty string when the key is missing, so this is true only after a
		// non-empty id has been stored.
		string userId = PlayerPrefs.GetString("user_id") ;
		if ( !userId.Equals(string.Empty))
		{
			return true;
		}
		
		return false;
	}
	
	//登陆
	public void Login()
	{
		if (currentActivity != null)  {

			// An empty argument array calls the Java method with no arguments, as in the calls
			// below.
			object[] pm = {}; 
			currentActivity.Call("loginGame" , pm );
		}
	}
	
	//退出
	public void QuitGame()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.Call("quitGame" , pm );
		}
	}
	
	//暂停
	public void PauseGame()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.Call("pauseGame" , pm );
		}
	}
	
	//更多游戏
	public void MoreGame()
	{
		if (currentActivity != null){
			
			object[] pm = {}; 
			currentActivity.Call("moreGame" , pm );
		}
	}

	//上传玩家信息
	public void SendUserInfo()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.Call("sendUserInfo" , pm );
		}
	}

	//获取玩家信息
	public void GetUserInfo()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.Call("getUserInfo" , pm );
		}
	}

	public void LogoutGame()
	{
		if (currentActivity != null){
			
			object[] pm = {}; 
			currentActivity.Call("logoutGame" , pm );
		}
	}

	//获取屏幕方向类型
	public void GetScreenType()
	{
		if (currentActivity != null) {
			
			object[] pm = {}; 
			currentActivity.Call("getScreenType" , pm );
		}
	}
	public void EnterScreen(string _name)
	{
		if (currentActivity != null) {
			currentActivity.Call("enterScreen" , _name );
		}
	}

	public void LeaveScreen(string _name)
	{
		if (currentActivity != null) {
			currentActivity.Call("leaveScreen" , _name );
		}
	}
}
