using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The server's clock: getServerTime asks the server for its time, and update moves it on by
/// each frame's milliseconds in between.
/// </summary>
[System.Serializable]
public class TimeUtil {
	private static double s_serverTime;	//milliseconds since 1970-01-01 UTC on the server
	
	public static double serverTime {
		get { return s_serverTime; }
	}
	
	public static void getServerTime() {
		ServiceLayer.getService().getServerTime(new Hashtable(), new ServiceCallback(onServerTime));
	}
	
	public static void update(int p_time) {
		s_serverTime += p_time;
	}
	
	private static void onServerTime(string p_string) {
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = null != json ? json["jsonResponse"] as Hashtable : null;
		if (null == jsonResponse || null == jsonResponse["response"])
			return;
		Hashtable response = jsonResponse["response"] as Hashtable;
		s_serverTime = double.Parse(response["serverTime"].ToString());
	}
}
