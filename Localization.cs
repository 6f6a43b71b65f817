using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's text by key. The strings are one JSON object of key to text in
/// Resources/Localization/&lt;language&gt; (English.json), read the first time a string is asked for.
/// A key that is not there comes back as it is. In a text, {0}, {1}, ... are replaced by the
/// values given with it.
/// </summary>
[Serializable]
public class Localization
{
	public const string TXT_DRILL_ACTION_2PSHOOT = "TXT_DRILL_ACTION_2PSHOOT";
	public const string TXT_DRILL_ACTION_3PSHOOT = "TXT_DRILL_ACTION_3PSHOOT";
	public const string TXT_DRILL_ACTION_DRIVE = "TXT_DRILL_ACTION_DRIVE";
	public const string TXT_ERS_1 = "TXT_ERS_1";
	public const string TXT_ERS_2 = "TXT_ERS_2";
	public const string TXT_ERS_3 = "TXT_ERS_3";
	public const string TXT_ERS_4 = "TXT_ERS_4";
	public const string TXT_LABEL_ENDGAME = "TXT_LABEL_ENDGAME";
	public const string TXT_LABEL_PLAYERLEVEL = "TXT_LABEL_PLAYERLEVEL";
	public const string TXT_POSITION_C = "TXT_POSITION_C";
	public const string TXT_POSITION_PF = "TXT_POSITION_PF";
	public const string TXT_POSITION_PG = "TXT_POSITION_PG";
	public const string TXT_POSITION_SF = "TXT_POSITION_SF";
	public const string TXT_POSITION_SG = "TXT_POSITION_SG";

	[NonSerialized]
	public static string s_language = "English";

	[NonSerialized]
	private static Hashtable s_strings;

	private static Hashtable strings
	{
		get
		{
			if (null == s_strings)
			{
				TextAsset asset = Resources.Load("Localization/" + s_language) as TextAsset;
				s_strings = (null == asset) ? new Hashtable() : MiniJSON.MiniJSON.jsonDecode(asset.text) as Hashtable;
			}
			return s_strings;
		}
	}

	public static bool isKey(string p_key)
	{
		return null != p_key && strings.ContainsKey(p_key);
	}

	public static string getString(string p_key)
	{
		if (!isKey(p_key))
		{
			return p_key;
		}
		return strings[p_key].ToString();
	}

	public static string getString(string p_key, UnityScript.Lang.Array p_replaces)
	{
		string text = getString(p_key);
		for (int i = 0; null != p_replaces && i < p_replaces.length; i++)
		{
			text = text.Replace("{" + i + "}", (null == p_replaces[i]) ? string.Empty : p_replaces[i].ToString());
		}
		return text;
	}
}
