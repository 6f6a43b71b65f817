using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The game's tuning: the energy a clock reset gives (RECOVER_ENERGY, which the static data may
/// replace), the VIP level that unlocks auto-play (LOCK_AUTO), and, read by init from the settings
/// resource (Settings/GameSettings), the numbers the match asks for by name (getProperty) and the
/// offensive and defensive plays a team can choose.
/// </summary>
[Serializable]
public class GameSettings
{
	[NonSerialized]
	public static int RECOVER_ENERGY = 10;
	[NonSerialized]
	public static int LOCK_AUTO = 3;

	[NonSerialized]
	private static GameSettings s_instance;

	private Hashtable m_properties;
	private Array m_offensivePlays;
	private Array m_defensivePlays;

	private GameSettings()
	{
		m_properties = new Hashtable();
		m_offensivePlays = new Array();
		m_defensivePlays = new Array();
	}

	public static GameSettings instance()
	{
		if (null == s_instance)
			s_instance = new GameSettings();
		return s_instance;
	}

	public virtual void init()
	{
		Hashtable settings = MiniJSON.MiniJSON.jsonDecode((Resources.Load("Settings/GameSettings") as TextAsset).text) as Hashtable;
		m_properties = settings["properties"] as Hashtable;
		m_offensivePlays = readPlays(settings["offensivePlays"] as ArrayList);
		m_defensivePlays = readPlays(settings["defensivePlays"] as ArrayList);
	}

	private Array readPlays(ArrayList p_plays)
	{
		Array plays = new Array();
		for (int i = 0; i < p_plays.Count; i++)
			plays.push(new Play(p_plays[i] as Hashtable));
		return plays;
	}

	public virtual double getProperty(string p_name)
	{
		return Convert.ToDouble(m_properties[p_name]);
	}

	public virtual Array getOffensivePlays()
	{
		return m_offensivePlays;
	}

	public virtual Array getDefensivePlays()
	{
		return m_defensivePlays;
	}
}
