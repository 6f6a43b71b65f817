/*
 * Serves canned JSON from Unity Resources in place of network calls, overriding BaseService's
 * request methods. Each supported call maps to a resource name under prefix, loads that file's
 * text and invokes the callback synchronously before returning. It then returns a placeholder
 * HttpRequest already marked done (status 1). The league match and training calls return null
 * without calling back. getInstance creates one shared instance on first use.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MockService : BaseService {
	public static MockService s_instance;
	/// <summary>
	/// Prepended to each resource name, e.g. "login" becomes "SIM/MockAPI/login", a Resources path
	/// given without a file extension.
	/// </summary>
	public static string prefix = "SIM/MockAPI/";
	
	/// <summary>
	/// The accessor argument is not used.
	/// </summary>
	public MockService(Accessor p_accessor) {
	}
	
	private TextAsset loadJSONFile(string url) {
		// Returns null when nothing at the path loads as a TextAsset.
		return Resources.Load(url) as TextAsset;
	}
	
	private HttpRequest generateResponse(string url, ICallable callback) {
		url = prefix + url;
		// A text resource must exist for every name passed in below, because .text is read without
		// a check.
		string result = loadJSONFile(url).text;
		// With null post data the constructor builds no form and nothing is ever sent, so this
		// object only serves as a handle whose status the caller can read.
		HttpRequest hr = new HttpRequest(null, null, null, null);
		// The callback runs before this method returns, so the caller receives the data before it
		// gets the handle.
		callback.Call(new object[] { result });
		hr.status = 1;
		return hr;
	}
	
	public override HttpRequest login(Hashtable l_hash, ICallable callback) {
		return generateResponse("login", callback);
	}
	public override HttpRequest getCards(Hashtable l_hash, ICallable callback) {
		return generateResponse("getCards", callback);
	}
	public override HttpRequest createTeam(Hashtable l_hash, ICallable callback) {
		return generateResponse("createTeam", callback);
	}
	/// <summary>
	/// These four return null and never call the callback, so a caller waiting on it gets no
	/// response.
	/// </summary>
	public override HttpRequest startLeagueMatch(Hashtable l_hash, ICallable callback) { return null; }
	
	public override HttpRequest endLeagueMatch(Hashtable l_hash, ICallable callback) { return null; }
	
	public override HttpRequest startTraining(Hashtable p_hash, ICallable p_callback) { return null; }
	
	public override HttpRequest endTraining(Hashtable p_hash, ICallable p_callback) { return null; }
	
	/// <summary>
	/// The instance is created on the first call and returned again on every later call.
	/// </summary>
	public static MockService getInstance() {
		if (null == s_instance)
			s_instance = new MockService(new Accessor());
		return s_instance;
	}
	
	public override HttpRequest getPersonalInfo(Hashtable l_hash, ICallable callback) {
		return generateResponse("personalInfo", callback);
	}
	public override HttpRequest getActivitys(Hashtable l_hash, ICallable callback) {
		return generateResponse("activitys", callback);
	}
	public override HttpRequest receiveReward(Hashtable l_hash, ICallable callback) {
		return generateResponse("assistantReward", callback);
	}
	public override HttpRequest scoutSearch(Hashtable l_hash, ICallable callback) {
		return generateResponse("scoutSearch", callback);
	}
	public override HttpRequest signingCard(Hashtable l_hash, ICallable callback) {
		return generateResponse("signingCard", callback);
	}
	public override HttpRequest dropCard(Hashtable l_hash, ICallable callback) {
		return generateResponse("dropCard", callback);
	}
	public override HttpRequest getLeagueInfo(Hashtable l_hash, ICallable callback) {
		return generateResponse("leagueInfo", callback);
	}
	public override HttpRequest getMessageList(Hashtable l_hash, ICallable callback) {
		return generateResponse("messageList", callback);
	}
	
	public override HttpRequest getBattleReportList(Hashtable l_hash, ICallable callback) {

		// "type" must be present as a boxed int, or the unboxing cast throws. A value of 0 selects
		// the offense list, and any other value selects the defense list.
		int type = (int)l_hash["type"];
		if (type == 0)
			return generateResponse("battleReportOffenseList", callback);
		else
			return generateResponse("battleReportDefenseList", callback);
	}
	public override HttpRequest getMessageDetailInfo(Hashtable l_hash, ICallable callback) {
		return generateResponse("messageDetail", callback);
	}

	public override HttpRequest getMyGroup(Hashtable l_hash, ICallable callback) {
		return generateResponse("myGroup", callback);
	}
	public override HttpRequest getTopPlayerList(Hashtable l_hash, ICallable callback) {
		return generateResponse("topPlayerList", callback);
	}
	public override HttpRequest getTopTeamList(Hashtable l_hash, ICallable callback) {
		return generateResponse("topTeamList", callback);
	}
	public override HttpRequest playOffProgress(Hashtable l_hash, ICallable callback) {
		return generateResponse("playoffProgress", callback);
	}
	
}
