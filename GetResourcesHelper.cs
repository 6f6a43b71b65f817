/*
 * Bridges to an Android Java helper for channel, version and server name. Setters store the
 * receiving GameObject and callback method names, init passes them to a new Java object, and the
 * Get methods ask for values that come back through those callbacks rather than as return values.
 */
using UnityEngine; 

public class GetResourcesHelper : MonoBehaviour { 
	public static string gameObjectName;
	public static string channelCallback;
	public static string versionCallback;
	public static string serverNameCallback;
    public static AndroidJavaObject jo = null;

    /// <summary>
    /// Must run after the setters and before any Get call, since jo stays null until it is assigned
    /// here.
    /// </summary>
    public static void init() {
        jo = new AndroidJavaObject("com.velnevia.basketball.GetResourceHelper");
	   	jo.Call("setGameObjectName",gameObjectName);
        jo.Call("setChannelCallbackFunc", channelCallback);
		jo.Call("setVersionCallbackFunc", versionCallback);
		jo.Call("setServerNameCallbackFunc", serverNameCallback);
    }
	
	public static void GetChannel(){
		Debug.Log("GetChannel invoked! ");
        jo.Call("getChannel", "");
	}
	
	public static void GetVersion() {
		Debug.Log("GetVersion invoked! ");
        jo.Call("getVersion", "");
	}
	
	public static void GetServerName() {
		Debug.Log("GetServerName invoked! ");
        jo.Call("getServerName", "");
	}
	
	public static void setGameObject(string value)
	{
		gameObjectName = value;
	}
	
	public static void setChannelCallback(string value)
	{
		channelCallback = value;
	}	
	
	public static void setVersionCallback(string value)
	{
		versionCallback = value;
	}
	
	public static void setServerNameCallback(string value)
	{
		serverNameCallback = value;
	}

}
