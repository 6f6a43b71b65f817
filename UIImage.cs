using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Draws one texture over its box, tinted by the element's alpha. "image" in a layout (or the
/// image property) is a path under UIData/; "localImage" is a localization key whose text is the
/// path.
/// </summary>
[Serializable]
public class UIImage : UIContainer
{
	protected Texture2D m_image;
	protected string m_path;
	protected Hashtable m_disposeList;

	public UIImage() : base(true)
	{
		m_disposeList = new Hashtable();
	}

	public UIImage(string p_path) : this()
	{
		image = p_path;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		if (null != p_obj["localImage"])
		{
			image = Localization.getString(p_obj["localImage"].ToString());
		}
		else if (null != p_obj["image"])
		{
			image = p_obj["image"];
		}
		base.fromJSON(p_obj, p_isChild);
	}

	/// <summary>
	/// The path of the texture under UIData/; an empty path shows nothing.
	/// </summary>
	public virtual object image
	{
		set
		{
			string path = (null == value) ? string.Empty : value.ToString();
			m_path = path;
			m_image = (string.Empty == path) ? null : Resources.Load(UIElement.assetPath() + path) as Texture2D;
		}
	}

	/// <summary>
	/// Shows a texture made or loaded by the caller; with p_unload it is handed on for unloading
	/// when the image is disposed deeply.
	/// </summary>
	public virtual void setTexture(Texture2D p_texture, bool p_unload)
	{
		m_image = p_texture;
		if (p_unload && null != (UnityEngine.Object)p_texture)
		{
			m_disposeList[p_texture] = p_texture;
		}
	}

	public virtual Texture2D texture
	{
		get { return m_image; }
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		if (null != (UnityEngine.Object)m_image)
		{
			Matrix4x4 back = GUI.matrix;
			Rect r = drawRect;
			if (0 != m_rotation)
			{
				GUIUtility.RotateAroundPivot(m_rotation, r.center);
			}
			UIElement.m_drawColor.a = m_alpha;
			GUI.color = UIElement.m_drawColor;
			GUI.DrawTexture(r, m_image);
			GUI.color = Color.white;
			GUI.matrix = back;
		}
		base.render();
	}

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		if (p_deep)
		{
			if (null != (UnityEngine.Object)m_image)
			{
				UIContainer.s_unloadResources[m_image] = m_image;
			}
			foreach (object texture in m_disposeList.Keys)
			{
				UIContainer.s_unloadResources[texture] = texture;
			}
		}
		m_disposeList.Clear();
		m_image = null;
	}
}
