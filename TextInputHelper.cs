/*
 * Opens a native Android text input and collects its results keyed by per-request tokens.
 * openTextInput returns a token, the Java side later delivers the text through setContent under
 * that token, and getContent reads it back and clears the getNewContent flag.
 */
using UnityEngine; 
using System.Collections; 

public class TextInputHelper : MonoBehaviour { 
	
	public static string gameObjectName;
	public static string callbackName;
	public static AndroidJavaObject jo = null;
	public static Hashtable contentTable =new Hashtable();
	public static bool getNewContent = false;
	public static int counting = 0;
	
	public static void setGameObject(string value)
	{
		gameObjectName = value;
	}
	
	public static void setCallback(string value)
	{
		callbackName = value;
	}	
	
	public static string openTextInput(string content, int maxLength) {
		jo = new AndroidJavaObject("com.velnevia.basketball.MyTextInputHelper");
	   	jo.Call("setGameObjectName", gameObjectName);
		jo.Call("setCallbackFunc", callbackName);
		// Tokens count up from 1, so the first call returns "1" and the second returns "2".
		counting = counting + 1;
		string token = counting.ToString();
		jo.Call("openTextInput",token,content,maxLength);
		return token;
	}

	public static void setContent(string token, string content)
	{	
		contentTable[token] = content;
		getNewContent   = true;
	}
	
	public static string getContent(string token)
	{
		getNewContent = false;
		string result = null;
		if(contentTable[token]!=null)
		result = contentTable[token].ToString();
		return result;
	}
	
}
