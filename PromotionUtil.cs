using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// What the promotion answer tells the game: the ticker lines of the landing screen and whether
/// there are new messages, offense and defense reports and assistant rewards. The id of the newest
/// message is kept in the config file (Config.txt) once the messages have been seen, so the server
/// tells only of messages after it.
/// </summary>
[Serializable]
public class PromotionUtil
{
	[NonSerialized]
	private static PromotionUtil s_instance;

	private Array m_tickers;
	private bool m_newMessage;
	private bool m_newOffense;
	private bool m_newDefense;
	private bool m_newAssistant;
	private int m_messageId;

	private PromotionUtil()
	{
		m_tickers = new Array();
		m_messageId = getPersistentMessageID();
	}

	public static PromotionUtil instance()
	{
		if (null == s_instance)
			s_instance = new PromotionUtil();
		return s_instance;
	}

	/// <summary>
	/// Reads the promotion answer: tickers, newMessage, newOffense, newDefense, newAchievement and
	/// newActivity, and messageId, the newest message.
	/// </summary>
	public virtual void update(Hashtable p_response)
	{
		if (null != p_response["tickers"])
			m_tickers = new Array(p_response["tickers"] as ArrayList);
		m_newMessage = readFlag(p_response, "newMessage");
		m_newOffense = readFlag(p_response, "newOffense");
		m_newDefense = readFlag(p_response, "newDefense");
		m_newAssistant = readFlag(p_response, "newAchievement") || readFlag(p_response, "newActivity");
		m_messageId = Card.readInt(p_response, "messageId", m_messageId);
	}

	private bool readFlag(Hashtable p_response, string p_key)
	{
		return null != p_response[p_key] && Convert.ToBoolean(p_response[p_key]);
	}

	public static Array getTickers()
	{
		return instance().m_tickers;
	}

	public static bool getNewMessage()
	{
		return instance().m_newMessage;
	}

	/// <summary>
	/// Clearing the flag means the messages have been seen: the newest message id is saved.
	/// </summary>
	public static void setNewMessage(bool p_new)
	{
		instance().m_newMessage = p_new;
		if (!p_new)
			instance().saveMessageId();
	}

	public static bool getNewOffense()
	{
		return instance().m_newOffense;
	}

	public static void setNewOffense(bool p_new)
	{
		instance().m_newOffense = p_new;
	}

	public static bool getNewDefense()
	{
		return instance().m_newDefense;
	}

	public static void setNewDefense(bool p_new)
	{
		instance().m_newDefense = p_new;
	}

	public static bool getNewAssistant()
	{
		return instance().m_newAssistant;
	}

	/// <summary>
	/// The id of the newest message seen, 0 before any.
	/// </summary>
	public static int getPersistentMessageID()
	{
		Hashtable config = readConfig();
		return Card.readInt(config, "messageId", 0);
	}

	private void saveMessageId()
	{
		Hashtable config = readConfig();
		config["messageId"] = m_messageId;
		File.WriteAllText(configPath(), MiniJSON.MiniJSON.jsonEncode(config));
	}

	private static Hashtable readConfig()
	{
		if (!File.Exists(configPath()))
			return new Hashtable();
		return MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(configPath())) as Hashtable;
	}

	private static string configPath()
	{
		return Application.persistentDataPath + "/Config.txt";
	}
}
