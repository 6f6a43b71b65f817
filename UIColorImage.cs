/*
 * An image whose texture is multiplied by a colour, given in code, as a hex string under "color"
 * in JSON, or through the color property. applyColor keeps the untinted texture and replaces
 * m_image with a new tinted copy.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UIColorImage : UIImage
{
	private string m_color;

	private Texture2D m_sourceImage;

	private Texture2D m_tintedImage;

	public UIColorImage(string p_path, Color p_color) : base(p_path)
	{
		this.applyColor(p_color);
	}

	public UIColorImage()
	{
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		// The colour is optional; without it the base image is left as it is.
		if (null != p_obj["color"])
		{
			object colorValue = p_obj["color"];
			if (!(colorValue is string))
			{
				colorValue = RuntimeServices.Coerce(colorValue, typeof(string));
			}
			string type = (string)colorValue;
			Color color = ColorUtility.HexToRGB(type);
			this.applyColor(color);
			m_color = type;
		}
	}

	/// <summary>
	/// The tint goes to a new texture in m_disposeList; the source is only read and is kept
	/// in m_sourceImage, so each new colour is applied to the untinted image.
	/// </summary>
	private void applyColor(Color p_color)
	{
		// If m_image is not the last tinted texture, the base class has set a new image, and that
		// image becomes the new source.
		if (null == (UnityEngine.Object)m_sourceImage || m_image != m_tintedImage)
		{
			m_sourceImage = m_image;
		}
		Texture2D originImage = m_sourceImage;
		if (null != (UnityEngine.Object)originImage)
		{
			m_image = new Texture2D(originImage.width, originImage.height, TextureFormat.ARGB32, false);
			m_disposeList[m_image] = m_image;
		}
		else
		{
			// Without a source, a 1x1 white texture is created, so the tint gives a plain patch of
			// the colour.
			m_image = new Texture2D(1, 1, TextureFormat.RGB24, false);
			m_image.SetPixel(0, 0, Color.white);
			originImage = m_image;
			m_disposeList[m_image] = m_image;
		}
		// Any 1x1 image, from a source or not, ends up exactly p_color and ignores the source
		// pixel. Larger images multiply each pixel per channel: (1, 0.5, 0.5, 1) times (0.5, 1, 1,
		// 1) gives (0.5, 0.5, 0.5, 1).
		if ((m_image.width == 1) && (m_image.height == 1))
		{
			m_image.SetPixel(0, 0, Color.white);
			m_image.SetPixel(0, 0, p_color);
		}
		else
		{
			for (int j = 0; j < m_image.width; j++)
			{
				for (int i = 0; i < m_image.height; i++)
				{
					Color pix = originImage.GetPixel(j, i);
					pix *= p_color;
					m_image.SetPixel(j, i, pix);
				}
			}
		}
		m_image.Apply();
		m_tintedImage = m_image;
	}

	public virtual object color
	{
		set
		{
			// The value is compared with the last hex string, so assigning the same colour again
			// does not tint the texture a second time.
			if (!Equals(m_color, value))
			{
				object hex = value;
				if (!(hex is string))
				{
					hex = RuntimeServices.Coerce(hex, typeof(string));
				}
				Color color = ColorUtility.HexToRGB((string)hex);
				this.applyColor(color);
				m_color = (string)hex;
			}
		}
	}
}
