using System;
using UnityEngine;

/// <summary>
/// An image drawn at its alpha times multi, so a group of images can fade one by one while the
/// group's alpha fades them all. It takes the texture's full path under Resources.
/// </summary>
[Serializable]
public class MultiAlphaImage : UIImage
{
	protected float m_multi;

	public MultiAlphaImage(string p_fullPath)
	{
		m_multi = 1;
		m_path = p_fullPath;
		m_image = Resources.Load(p_fullPath) as Texture2D;
	}

	public virtual object multi
	{
		get { return m_multi; }
		set { m_multi = Convert.ToSingle(value); }
	}

	public override void render()
	{
		float alpha = m_alpha;
		m_alpha = alpha * m_multi;
		base.render();
		m_alpha = alpha;
	}
}
