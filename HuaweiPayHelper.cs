/*
 * Starts a Huawei payment through an Android Java helper, sending the order fields as JSON and
 * routing the result to a named Unity callback.
 */
using UnityEngine; 
using System.Collections; 
using MiniJSON;

public class HuaweiPayHelper : MonoBehaviour { 
	public static string gameObjectName;
	public static string callbackName;
	public static AndroidJavaObject jo = null;

    /// <summary>
    /// Builds a new Java object on every call, so setGameObject and setCallback must already have
    /// run.
    /// </summary>
    public static void callHuaweiPay(Hashtable table) {
		Debug.Log("CallHuaweiPay invoked! ");
		jo = new AndroidJavaObject("com.garririx.huaweipay.MyHuaweiPayHelper");
	   	jo.Call("setGameObjectName",gameObjectName);
		jo.Call("setCallbackFunc", callbackName);
        
        string jsonString = MiniJSON.MiniJSON.jsonEncode(table);
        Debug.Log(jsonString);
        jo.Call("initHuawei", jsonString);
    }

	public static void setGameObject(string value)
	{
		gameObjectName = value;
	}
	
	public static void setCallback(string value)
	{
		callbackName = value;
	}	
}
