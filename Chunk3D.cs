using System.Collections.Generic;

/// <summary>
/// A part of the 3D scene that is loaded and unloaded a piece per frame. Making one queues its
/// load; the loading states call loading() (or unloading()) each frame until completed().
/// </summary>
[System.Serializable]
public class Chunk3D
{
	[System.NonSerialized]
	private static List<Chunk3D> s_toLoad = new List<Chunk3D>();
	[System.NonSerialized]
	private static List<Chunk3D> s_toUnload = new List<Chunk3D>();

	private Root3D m_root3D;
	private bool m_loaded;

	public Chunk3D(Root3D p_root3D)
	{
		m_root3D = p_root3D;
		s_toLoad.Add(this);
	}

	public virtual Root3D root3D
	{
		get { return m_root3D; }
	}

	public virtual bool isLoaded
	{
		get { return m_loaded; }
	}

	public virtual void load()
	{
	}

	public virtual void unload()
	{
		m_loaded = false;
	}

	/// <summary>
	/// Queues the unload of a loaded chunk, or drops a chunk still waiting to load.
	/// </summary>
	public virtual void requestUnload()
	{
		if (s_toLoad.Remove(this))
		{
			return;
		}
		if (m_loaded && !s_toUnload.Contains(this))
		{
			s_toUnload.Add(this);
		}
	}

	/// <summary>
	/// Loads the next queued chunk.
	/// </summary>
	public static void loading()
	{
		if (0 == s_toLoad.Count)
		{
			return;
		}
		Chunk3D chunk = s_toLoad[0];
		s_toLoad.RemoveAt(0);
		chunk.load();
		chunk.m_loaded = true;
	}

	/// <summary>
	/// Unloads the next queued chunk.
	/// </summary>
	public static void unloading()
	{
		if (0 == s_toUnload.Count)
		{
			return;
		}
		Chunk3D chunk = s_toUnload[0];
		s_toUnload.RemoveAt(0);
		chunk.unload();
		chunk.m_loaded = false;
	}

	/// <summary>
	/// Nothing is left to load or unload.
	/// </summary>
	public static bool completed()
	{
		return 0 == s_toLoad.Count && 0 == s_toUnload.Count;
	}
}
