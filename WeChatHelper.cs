/*
 * Exposes an app id plus registration and text-sending entry points that do nothing here.
 */
using UnityEngine; 

public class WeChatHelper : MonoBehaviour { 
    public static string APP_ID = "YOUR_WECHAT_APP_ID";

    public static void Register() {
		
    }

    public static void SendTextContent(string content) {

    }
}
