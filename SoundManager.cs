using System;
using System.Collections;
using System.IO;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and its one music track, and keeps the sound and music switches of the
/// settings in the config file (Config.txt). A sound is the AudioClip of its name under Sounds/ in
/// Resources, played by the manager's two AudioSources: one for the music, one for the sounds.
/// </summary>
[Serializable]
public class SoundManager
{
	[NonSerialized]
	private static SoundManager s_instance;

	private bool m_soundsMuted;
	private bool m_musicMuted;
	private AudioSource m_musicSource;
	private AudioSource m_soundSource;

	private SoundManager()
	{
		GameObject holder = new GameObject("SoundManager");
		m_musicSource = holder.AddComponent<AudioSource>();
		m_musicSource.loop = true;
		m_soundSource = holder.AddComponent<AudioSource>();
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
	/// Music, and any sound looped without end (LoopType.INFINITE), is the music track: it replaces
	/// the one playing and loops until stopped. Any other sound plays once, over those playing.
	/// p_delay, p_onFinish and p_source are not used.
	/// </summary>
	public virtual void play(string p_name, float p_delay, int p_loops, ICallable p_onFinish, GameObject p_source, bool p_isMusic)
	{
		if (p_isMusic || LoopType.INFINITE == p_loops)
		{
			if (m_musicMuted)
				return;
			m_musicSource.clip = clip(p_name);
			m_musicSource.Play();
			return;
		}
		if (m_soundsMuted)
			return;
		m_soundSource.PlayOneShot(clip(p_name));
	}

	private AudioClip clip(string p_name)
	{
		return Resources.Load("Sounds/" + p_name, typeof(AudioClip)) as AudioClip;
	}

	public virtual void stopMusic()
	{
		m_musicSource.Stop();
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
				m_musicSource.Stop();
		}
	}
}
