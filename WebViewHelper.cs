/*
 * Opens a full-screen Android web view, used here for a game portal login, and routes its events
 * to a named Unity callback. InitWithFullScreen creates the Java object that LoadPage and
 * RemoveWebView need, and those two do nothing until it has run. ExecuteScript only logs.
 */
using UnityEngine; 

public class WebViewHelper : MonoBehaviour { 
    public static string gameObjectName;
    public static string callbackName;
    public static AndroidJavaObject jo = null;
    public static string loginURL = "https://www.game-portal.example/login-game?appkey=YOUR_APP_KEY&back-uri=info-for-game";
 

	public static void setGameObject(string value)
	{
		gameObjectName = value;
	}
	
	public static void setCallback(string value)
	{
		callbackName = value;
	}	

    public static void InitWithFullScreen(string urlString) {
		Debug.Log("InitWithFullScreen invoked!");
		jo = new AndroidJavaObject("com.velnevia.basketball.MyWebViewHelper");
	   	jo.Call("setGameObjectName", gameObjectName);
		jo.Call("setCallbackFunc", callbackName);
		// Sets a fixed login pattern string on the Java side before the page loads.
		jo.Call("setLoginPattern", "providergameinfo");
		jo.Call("initWebView",urlString);
    }
	
    public static void LoadPage(string urlString) {
		Debug.Log("LoadPage invoked! url: " + urlString);
		if(jo != null)
        jo.Call("loadUrl", urlString);
    }
	
	public static void RemoveWebView() {
		Debug.Log("RemoveWebView invoked!");
		if(jo!=null)
		jo.Call("closeWebView");
    }
	
	public static void ExecuteScript (string scriptString){
		Debug.Log("do not support!");
	}
	
	public static void LoginGamePortal(){
		Debug.Log("LoginGamePortal invoked!");
		// Reuses the full-screen setup, so each login replaces jo with a new Java object.
		InitWithFullScreen(loginURL);
	}

}
