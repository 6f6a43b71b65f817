using System;
using UnityEngine;

/// <summary>
/// A container that turns (rotation, in degrees) and scales everything in it around its centre.
/// </summary>
[Serializable]
public class UIRotateContainer : UIContainer
{
	public UIRotateContainer() : base(true)
	{
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		Matrix4x4 back = GUI.matrix;
		Vector2 pivot = rect.center;
		if (1 != m_scale)
		{
			GUIUtility.ScaleAroundPivot(new Vector2(m_scale, m_scale), pivot);
		}
		if (0 != m_rotation)
		{
			GUIUtility.RotateAroundPivot(m_rotation, pivot);
		}
		base.render();
		GUI.matrix = back;
	}
}
