using UnityEngine;

/// <summary>
/// The arrow drawn on the floor for a swipe move, from its start player to its end point. It
/// shows only while both the player's view and the model want it shown.
/// </summary>
[System.Serializable]
public class GestureArrow3D
{
	private Root3D m_root3D;
	private GestureArrow m_model;
	private GameObject m_object;
	private bool m_visible;
	private Vector2D m_start;
	private Vector2D m_end;

	public GestureArrow3D(Root3D p_root3D, GestureArrow p_model)
	{
		m_root3D = p_root3D;
		m_model = p_model;
		m_start = new Vector2D();
		m_end = new Vector2D();
		m_object = p_root3D.createFromResource("Prefabs/GestureArrow");
		m_object.SetActive(false);
	}

	public virtual GestureArrow model
	{
		get { return m_model; }
	}

	public virtual void setVisible(bool p_visible)
	{
		m_visible = p_visible;
	}

	/// <summary>
	/// Lays the arrow from start to end: placed at the start, turned toward the end and stretched
	/// to its length.
	/// </summary>
	public virtual void updatePosition()
	{
		if (!m_model.visible)
		{
			return;
		}
		Court3D court = m_root3D.court3D;
		m_model.getStart(m_start);
		m_model.getEnd(m_end);
		court.convertTo3DPosition(m_start, m_start);
		court.convertTo3DPosition(m_end, m_end);
		float dx = m_end.x - m_start.x;
		float dz = m_end.y - m_start.y;
		Transform t = m_object.transform;
		t.localPosition = new Vector3(m_start.x, 1f, m_start.y);
		t.eulerAngles = new Vector3(0f, Mathf.Atan2(dx, dz) * Mathf.Rad2Deg, 0f);
		Vector3 scale = t.localScale;
		scale.z = Mathf.Sqrt(dx * dx + dz * dz);
		t.localScale = scale;
	}

	public virtual void updateVisibility()
	{
		bool show = m_visible && m_model.visible;
		if (m_object.active != show)
		{
			m_object.SetActive(show);
		}
	}
}
