using UnityEngine;

/// <summary>
/// The court of the home team. Court positions (feet) become scene positions at SCALE units a foot,
/// with the court's y across becoming the scene's z.
/// </summary>
[System.Serializable]
public class Court3D : Chunk3D
{
	[System.NonSerialized]
	public static float SCALE = 10f;

	private Team m_homeTeam;
	private GameObject m_court;
	private Vector3 m_cache;

	public Court3D(Root3D p_root3D, Team p_homeTeam) : base(p_root3D)
	{
		m_homeTeam = p_homeTeam;
	}

	/// <summary>
	/// The floor carries the home team's logo.
	/// </summary>
	public override void load()
	{
		string logo = null == m_homeTeam.vo ? string.Empty : "" + m_homeTeam.vo.logoId;
		m_court = root3D.createFromResource("Prefabs/Court" + logo);
	}

	public override void unload()
	{
		root3D.deleteObject(m_court);
		m_court = null;
		base.unload();
	}

	/// <summary>
	/// p_out gets the scene x and z of a court position; p_in and p_out may be the same.
	/// </summary>
	public virtual void convertTo3DPosition(Vector2D p_in, Vector2D p_out)
	{
		p_out.set(p_in.x * SCALE, p_in.y * SCALE);
	}

	/// <summary>
	/// Where a court position on the floor shows on the screen, y down from the top.
	/// </summary>
	public virtual void getScreenLocation(Vector2D p_court, Vector2D p_out)
	{
		Camera camera = root3D.camera;
		m_cache.x = p_court.x * SCALE;
		m_cache.y = 0f;
		m_cache.z = p_court.y * SCALE;
		if (null == camera)
		{
			p_out.set(m_cache.x, m_cache.z);
			return;
		}
		Vector3 screen = camera.WorldToScreenPoint(m_cache);
		p_out.set(screen.x, camera.GetScreenHeight() - screen.y);
	}
}
