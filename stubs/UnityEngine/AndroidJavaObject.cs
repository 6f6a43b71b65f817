// Stand-in for the Android device: AndroidJavaObject/AndroidJavaClass answer the Java helpers the game names by sending the callbacks it registered to its GameObject (delivered on the next Engine.step).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Settings (environment variables): GAME_CHANNEL (default "Android"), GAME_VERSION ("1.0.0"),
	/// GAME_SERVER_NAME ("local"), GAME_ACCOUNT (the portal account that signs in; unset: a guest account
	/// of the device). Payment pages and the Huawei pay dialog are always closed by the
	/// user: nothing is ever paid.
	/// </summary>
	public class AndroidJavaObject
	{
		private static AndroidJavaObject s_textInput;
		private static AndroidJavaObject s_pushProxy;

		protected string m_className;
		/// <summary>What the game set through setXxx calls, by Xxx.</summary>
		private Dictionary<string, string> m_set = new Dictionary<string, string>();
		private string m_token;
		private int m_maxLength;

		public AndroidJavaObject(string p_className, params object[] p_args)
		{
			m_className = p_className;
		}

		private static string setting(string p_name, string p_default)
		{
			string value = System.Environment.GetEnvironmentVariable(p_name);
			return string.IsNullOrEmpty(value) ? p_default : value;
		}

		private void answer(string p_callbackKey, string p_value)
		{
			string target;
			string callback;
			m_set.TryGetValue("GameObjectName", out target);
			m_set.TryGetValue(p_callbackKey, out callback);
			Engine.answer(target, callback, p_value);
		}

		public void Call(string p_method, params object[] p_args)
		{
			if (p_method.StartsWith("set") && p_args.Length == 1)
			{
				m_set[p_method.Substring(3)] = Convert.ToString(p_args[0]);
			}
			switch (m_className + "." + p_method)
			{
				case "com.velnevia.basketball.GetResourceHelper.getChannel":
					answer("ChannelCallbackFunc", setting("GAME_CHANNEL", "Android"));
					break;
				case "com.velnevia.basketball.GetResourceHelper.getVersion":
					answer("VersionCallbackFunc", setting("GAME_VERSION", "1.0.0"));
					break;
				case "com.velnevia.basketball.GetResourceHelper.getServerName":
					answer("ServerNameCallbackFunc", setting("GAME_SERVER_NAME", "local"));
					break;
				case "com.velnevia.basketball.MyTextInputHelper.openTextInput":
					m_token = Convert.ToString(p_args[0]);
					m_maxLength = Convert.ToInt32(p_args[2]);
					s_textInput = this;
					break;
				case "com.velnevia.basketball.MyWebViewHelper.initWebView":
				case "com.velnevia.basketball.MyWebViewHelper.loadUrl":
					openPage(Convert.ToString(p_args[0]));
					break;
				case "com.velnevia.basketball.MyDialog.initWebView":
					// The notice is shown and the user closes it.
					answer("CallbackFunc", "__CLOSENOTICE__");
					break;
				case "com.garririx.huaweipay.MyHuaweiPayHelper.initHuawei":
					// Closed by the user: a result with an empty sign, which the game takes as not paid.
					answer("CallbackFunc", JsonSerializer.Serialize(new Dictionary<string, string> {
						{ "params", string.Empty }, { "requestId", requestId(Convert.ToString(p_args[0])) }, { "sign", string.Empty }, { "returnCode", "30000" }, { "errMsg", "closed by user" } }));
					break;
				case "com.tuisongbao.android.unity.PushYunProxy.registerChannel":
					Engine.answer(m_set["ListenerName"], "onRegisteredForPushNotifications", "push-" + SystemInfo.deviceUniqueIdentifier);
					break;
			}
		}

		/// <summary>A payment page is closed by the user; a sign-in page signs in GAME_ACCOUNT, or a guest account of this device when it is not set.</summary>
		private void openPage(string p_url)
		{
			if (p_url.Contains("payment"))
			{
				answer("CallbackFunc", "__CLOSEDBYUSER__");
				return;
			}
			string account = setting("GAME_ACCOUNT", null);
			string userId = null == account ? "guest-" + SystemInfo.deviceUniqueIdentifier : account;
			answer("CallbackFunc", JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "userId", userId }, { "userName", account ?? "Guest" }, { "token", userId } }));
		}

		private static string requestId(string p_json)
		{
			JsonElement id;
			using (JsonDocument request = JsonDocument.Parse(p_json))
			{
				return request.RootElement.TryGetProperty("requestId", out id) ? id.GetString() : string.Empty;
			}
		}

		/// <summary>
		/// For the host: answers the open text input with the typed text (cut to its maximum
		/// length) on the next step. False when no text input is open.
		/// </summary>
		public static bool answerTextInput(string p_text)
		{
			AndroidJavaObject input = s_textInput;
			if (null == input)
			{
				return false;
			}
			s_textInput = null;
			string text = input.m_maxLength > 0 && p_text.Length > input.m_maxLength ? p_text.Substring(0, input.m_maxLength) : p_text;
			input.answer("CallbackFunc", JsonSerializer.Serialize(new Dictionary<string, string> { { "token", input.m_token }, { "content", text } }));
			return true;
		}

		internal static AndroidJavaObject pushProxy(string p_className)
		{
			if (null == s_pushProxy)
			{
				s_pushProxy = new AndroidJavaObject(p_className);
			}
			return s_pushProxy;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string p_className) : base(p_className)
		{
		}

		/// <summary>PushYunProxy.instance() gives the one proxy.</summary>
		public T CallStatic<T>(string p_method, params object[] p_args)
		{
			if (m_className == "com.tuisongbao.android.unity.PushYunProxy" && p_method == "instance")
			{
				return (T)(object)pushProxy(m_className);
			}
			return default(T);
		}
	}
}
