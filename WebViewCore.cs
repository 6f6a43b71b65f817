/*
 * Shows a notice web view through an Android Java dialog and forwards later page loads and close
 * requests to it. openNotice must run first, because loadPage and removeWebView skip the call
 * while jo is null, and executeScript only logs.
 */
using UnityEngine; 

public class WebViewCore{ 
    public static string gameObjectName;
    public static string callbackName;
    public static string url = "https://www.notice-portal.example/";
    public static AndroidJavaObject jo = null;

	public static void setGameObject(string value){
		gameObjectName = value;
	}
	
	public static void setCallback(string value){
		callbackName = value;
	}	

	public static void executeScript (string scriptString){
		Debug.Log("do not support!");
	}
	
    public static void loadPage(string urlString) {
		Debug.Log("LoadPage invoked! url: " + urlString);
		if(jo != null)
        jo.Call("loadUrl", urlString);
    }
	
	public static void removeWebView() {
		Debug.Log("RemoveWebView invoked!");
		if(jo!=null)
		jo.Call("closeWebView");
    }
	
	public static void openNotice(int p_x, int p_y, int p_widht, int p_heigth){
		Debug.Log("openNotice invoked!");
		jo = new AndroidJavaObject("com.velnevia.basketball.MyDialog");
	   	jo.Call("setGameObjectName",gameObjectName);
		jo.Call("setCallbackFunc", callbackName);
		// Position and size go to the Java side in x, y, width, height order.
		jo.Call("setSize", p_x, p_y, p_widht, p_heigth);
		jo.Call("initWebView",url);
	}

} // class WebViewCore end
