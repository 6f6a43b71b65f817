using System;

/// <summary>
/// Where the game runs and which server it talks to. The device reports the channel, version and
/// server name; init maps the server name to a host, and the server list chosen on the splash
/// screen may point it at another one through setHosts. Every host comes from the setting
/// GAME_SERVER_URL (an environment variable), or http://127.0.0.1:8642 when it is not set.
/// </summary>
[System.Serializable]
public class Environment {
	public static string DEFAULT_HOST = "http://127.0.0.1:8642";
	public static bool RMB_PURCHASE = false;
	public static string SERVER_SUB_URL = string.Empty;	//put between the host and each path
	
	private static string s_channel = string.Empty;
	private static string s_version = string.Empty;
	private static string s_serverName;
	private static string s_deviceType = "android";
	private static string s_host;
	
	/// <summary>
	/// Maps the server name the device reported to its host. There is one game server, so every
	/// name, known or not, maps to the host of the setting.
	/// </summary>
	public static void init() {
		s_host = settingHost();
	}
	
	private static string settingHost() {
		string host = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(host))
			host = DEFAULT_HOST;
		return host.TrimEnd('/');
	}
	
	public static string getHost() {
		if (null == s_host)
			init();
		return s_host;
	}
	
	/// <summary>
	/// Points the game at the server picked from the server list (its serverURL).
	/// </summary>
	public static void setHosts(string p_host) {
		if (null == p_host || p_host.Length == 0)
			return;
		s_host = p_host.TrimEnd('/');
	}
	
	public static string getChannel() {
		return s_channel;
	}
	
	public static void setChannel(string p_channel) {
		s_channel = p_channel;
	}
	
	public static string getVersion() {
		return s_version;
	}
	
	public static void setVersion(string p_version) {
		s_version = p_version;
	}
	
	public static string getServerName() {
		return s_serverName;
	}
	
	public static void setServerName(string p_serverName) {
		s_serverName = p_serverName;
	}
	
	public static string getDeviceType() {
		return s_deviceType;
	}
}
