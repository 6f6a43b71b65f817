using System;
using System.Collections;
using System.IO;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and its one music track, and keeps the sound and music switches of the
/// settings in the config file (Config.txt). The engine here has no audio, so a sound is played by
/// recording it: played lists the sounds asked for, music names the track now playing.
/// </summary>
[Serializable]
public class SoundManager
{
	[NonSerialized]
	private static SoundManager s_instance;

	private bool m_soundsMuted;
	private bool m_musicMuted;
	private string m_music;
	private ArrayList m_played;

	private SoundManager()
	{
		m_played = new ArrayList();
		Hashtable config = readConfig();
		if (null != config["soundsMuted"])
			m_soundsMuted = Convert.ToBoolean(config["soundsMuted"]);
		if (null != config["musicMuted"])
			m_musicMuted = Convert.ToBoolean(config["musicMuted"]);
	}

	public static SoundManager getInstance()
	{
		if (null == s_instance)
			s_instance = new SoundManager();
		return s_instance;
	}

	public virtual void play(string p_name)
	{
		play(p_name, 0, 0, null, null, false);
	}

	public virtual void play(string p_name, float p_delay, int p_loops)
	{
		play(p_name, p_delay, p_loops, null, null, false);
	}

	/// <summary>
	/// Plays p_name after p_delay seconds, p_loops more times (LoopType.INFINITE until stopped).
	/// Music, and any sound looped without end, is the music track and replaces the one playing.
	/// p_source is the object the sound comes from. With no audio a sound is over at once, so
	/// p_onFinish is called then, unless the sound loops.
	/// </summary>
	public virtual void play(string p_name, float p_delay, int p_loops, ICallable p_onFinish, GameObject p_source, bool p_isMusic)
	{
		if (p_isMusic || LoopType.INFINITE == p_loops)
		{
			if (m_musicMuted)
				return;
			m_music = p_name;
			return;
		}
		if (m_soundsMuted)
			return;
		m_played.Add(p_name);
		if (null != p_onFinish && 0 == p_loops)
			p_onFinish.Call(new object[] { p_name });
	}

	public virtual void stopMusic()
	{
		m_music = null;
	}

	/// <summary>
	/// Writes the two switches into the config file, keeping its other keys.
	/// </summary>
	public virtual void saveConfig()
	{
		Hashtable config = readConfig();
		config["soundsMuted"] = m_soundsMuted;
		config["musicMuted"] = m_musicMuted;
		File.WriteAllText(configPath(), MiniJSON.MiniJSON.jsonEncode(config));
	}

	private Hashtable readConfig()
	{
		if (!File.Exists(configPath()))
			return new Hashtable();
		return MiniJSON.MiniJSON.jsonDecode(File.ReadAllText(configPath())) as Hashtable;
	}

	private string configPath()
	{
		return Application.persistentDataPath + "/Config.txt";
	}

	public virtual bool soundsMuted
	{
		get { return m_soundsMuted; }
		set { m_soundsMuted = value; }
	}

	/// <summary>
	/// Turning music off stops the track playing.
	/// </summary>
	public virtual bool musicMuted
	{
		get { return m_musicMuted; }
		set
		{
			m_musicMuted = value;
			if (m_musicMuted)
				m_music = null;
		}
	}

	public virtual string music
	{
		get { return m_music; }
	}

	public virtual ArrayList played
	{
		get { return m_played; }
	}
}
