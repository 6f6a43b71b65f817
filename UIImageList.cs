using System;
using UnityEngine;

/// <summary>
/// An image that shows one of a list of images (paths under UIData/), picked by gotoIndex.
/// </summary>
[Serializable]
public class UIImageList : UIImage
{
	protected UnityScript.Lang.Array m_images;
	protected int m_index;

	public UIImageList()
	{
		m_images = new UnityScript.Lang.Array();
	}

	public UIImageList(UnityScript.Lang.Array p_images) : this()
	{
		m_images = p_images;
		gotoIndex(0);
	}

	public virtual void gotoIndex(int p_index)
	{
		m_index = p_index;
		image = (p_index < m_images.length) ? m_images[p_index] : null;
	}

	public virtual int index
	{
		get { return m_index; }
	}
}
