using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 3D scene of a match: the court of the home team, the ball, a view of every court player
/// and of every drill circle, all under one root object, each made from its prefab in Resources.
/// </summary>
[System.Serializable]
public class Root3D
{
	private Match m_match;
	private GameObject m_root;
	private Court3D m_court3D;
	private Ball3D m_ball3D;
	private Player3D[] m_player3Ds;
	private int m_playerCount;
	private Circle3D[] m_circle3Ds;
	private int m_circleCount;
	private Profile3D m_profile3D;
	private bool m_isReloaded;

	public Root3D(Match p_match)
	{
		m_match = p_match;
		m_root = new GameObject("Root3D");
		m_player3Ds = new Player3D[0];
		m_circle3Ds = new Circle3D[0];
	}

	/// <summary>
	/// Queues the scene of a match played at p_homeTeam's court: court, ball, every court player
	/// of both teams and the drill circles. Chunk3D.loading() then builds it.
	/// </summary>
	public virtual void load3D(Team p_homeTeam)
	{
		m_court3D = new Court3D(this, p_homeTeam);
		m_ball3D = new Ball3D(this, m_match.ball);
		List<Player> human = m_match.humanTeam.courtPlayers;
		List<Player> ai = m_match.aiTeam.courtPlayers;
		m_player3Ds = new Player3D[human.Count + ai.Count];
		m_playerCount = 0;
		for (int i = 0; i < human.Count; i++)
		{
			new Player3D(this, human[i]);
		}
		for (int i = 0; i < ai.Count; i++)
		{
			new Player3D(this, ai[i]);
		}
		List<DrillCircle> circles = m_match.circles;
		m_circle3Ds = new Circle3D[circles.Count];
		m_circleCount = 0;
		for (int i = 0; i < circles.Count; i++)
		{
			m_circle3Ds[m_circleCount++] = new Circle3D(this, circles[i]);
		}
		if (null == m_profile3D)
		{
			m_profile3D = new Profile3D(this);
			m_profile3D.load();
		}
		m_isReloaded = false;
	}

	/// <summary>
	/// Queues the unload of the whole scene; Chunk3D.unloading() then takes it down.
	/// </summary>
	public virtual void unload3D()
	{
		for (int i = 0; i < m_playerCount; i++)
		{
			m_player3Ds[i].requestUnload();
		}
		for (int i = 0; i < m_circleCount; i++)
		{
			m_circle3Ds[i].requestUnload();
		}
		if (null != m_ball3D)
		{
			m_ball3D.requestUnload();
		}
		if (null != m_court3D)
		{
			m_court3D.requestUnload();
		}
		m_playerCount = 0;
		m_circleCount = 0;
		m_ball3D = null;
		m_court3D = null;
	}

	public virtual bool isLoaded()
	{
		return null != m_court3D && m_court3D.isLoaded;
	}

	public virtual void addPlayer3D(Player3D p_player3D)
	{
		m_player3Ds[m_playerCount++] = p_player3D;
	}

	/// <summary>
	/// Brings the views in step with the model: new feedback texts, players, ball and circles.
	/// </summary>
	public virtual void update(float p_alpha)
	{
		if (!isLoaded())
		{
			return;
		}
		List<ActionFeedbackModel> feedbacks = m_match.takeNewFeedbacks();
		for (int i = 0; i < feedbacks.Count; i++)
		{
			Player3D view = findPlayer3D(feedbacks[i].player);
			if (null != view && !feedbacks[i].finished)
			{
				view.addFeedback(feedbacks[i]);
			}
		}
		for (int i = 0; i < m_playerCount; i++)
		{
			m_player3Ds[i].update();
		}
		if (null != m_ball3D && m_ball3D.isLoaded)
		{
			m_ball3D.update();
		}
		for (int i = 0; i < m_circleCount; i++)
		{
			if (m_circle3Ds[i].isLoaded)
			{
				m_circle3Ds[i].update();
			}
		}
	}

	public virtual Player3D findPlayer3D(Player p_player)
	{
		for (int i = 0; i < m_playerCount; i++)
		{
			if (m_player3Ds[i].getPlayer() == p_player)
			{
				return m_player3Ds[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The players' bodies are dressed again (after the profile was reloaded).
	/// </summary>
	public virtual void refreshPlayer3D()
	{
		for (int i = 0; i < m_playerCount; i++)
		{
			m_player3Ds[i].refreshPlayerBody3D();
		}
	}

	/// <summary>
	/// A new instance of the prefab at p_path in Resources, under the root.
	/// </summary>
	public virtual GameObject createFromResource(string p_path)
	{
		GameObject obj = Object.Instantiate(Resources.Load(p_path, typeof(GameObject))) as GameObject;
		obj.transform.parent = m_root.transform;
		return obj;
	}

	/// <summary>
	/// Takes an object out of the scene.
	/// </summary>
	public virtual void deleteObject(GameObject p_object)
	{
		if (null == p_object)
		{
			return;
		}
		p_object.transform.parent = null;
		p_object.SetActive(false);
	}

	public virtual Match match
	{
		get { return m_match; }
	}

	public virtual Transform transform
	{
		get { return m_root.transform; }
	}

	public virtual Camera camera
	{
		get { return CameraManager.mainCamera; }
	}

	public virtual Court3D court3D
	{
		get { return m_court3D; }
	}

	public virtual Ball3D ball3D
	{
		get { return m_ball3D; }
	}

	public virtual Player3D[] player3Ds
	{
		get { return m_player3Ds; }
	}

	public virtual int playerCount
	{
		get { return m_playerCount; }
	}

	public virtual Circle3D[] circle3Ds
	{
		get { return m_circle3Ds; }
	}

	public virtual int circleCount
	{
		get { return m_circleCount; }
	}

	/// <summary>
	/// The user's team look, made with the first match scene.
	/// </summary>
	public virtual Profile3D profile3D
	{
		get { return m_profile3D; }
	}

	/// <summary>
	/// Set when the profile was loaded again after the game came back from the background.
	/// </summary>
	public virtual bool isReloaded
	{
		get { return m_isReloaded; }
		set { m_isReloaded = value; }
	}
}
