using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An image that keeps turning around its centre, "speed" degrees a second (360 by default).
/// </summary>
[Serializable]
public class UISpinner : UIImage
{
	protected float m_speed;

	public UISpinner()
	{
		m_speed = 360;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		if (null != p_obj["speed"])
		{
			m_speed = toFloat(p_obj["speed"]);
		}
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		Matrix4x4 back = GUI.matrix;
		GUIUtility.RotateAroundPivot(Time.time * m_speed % 360f, drawRect.center);
		base.render();
		GUI.matrix = back;
	}
}
