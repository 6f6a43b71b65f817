using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A line or block of text in its box. In a layout: "text" (a localization key is looked up),
/// "font" (a path under Resources), "size" (layout units), "color" ("0xRRGGBB"), "alignment" (a
/// TextAnchor name), "bold", "wrap", "outline", "strokeColor", "strokeWeight", "richText".
/// </summary>
[Serializable]
public class UILabel : UIContainer
{
	protected string m_text;
	protected string m_font;
	protected int m_size;
	protected Color m_color;
	protected TextAnchor m_alignment;
	protected bool m_bold;
	protected bool m_wrap;
	protected bool m_outline;
	protected bool m_richText;
	protected Color m_strokeColor;
	protected int m_strokeWeight;
	protected GUIStyle m_style;

	public UILabel() : base(true)
	{
		m_text = string.Empty;
		m_size = 20;
		m_color = Color.white;
		m_strokeColor = Color.black;
		m_alignment = TextAnchor.UpperLeft;
		m_wrap = true;
		m_richText = true;
		m_style = new GUIStyle();
	}

	public UILabel(bool p_init) : this()
	{
		m_initialised = p_init;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		if (null != p_obj["text"])
		{
			string text = p_obj["text"].ToString();
			this.text = Localization.isKey(text) ? Localization.getString(text) : text;
		}
		if (null != p_obj["font"])
		{
			font = p_obj["font"].ToString();
		}
		if (null != p_obj["size"])
		{
			m_size = (int)UIContainer.toFloat(p_obj["size"]);
		}
		if (null != p_obj["color"])
		{
			m_color = UIContainer.toColor(p_obj["color"]);
		}
		if (null != p_obj["alignment"])
		{
			m_alignment = (TextAnchor)Enum.Parse(typeof(TextAnchor), p_obj["alignment"].ToString());
		}
		if (null != p_obj["bold"])
		{
			m_bold = UIContainer.toBool(p_obj["bold"]);
		}
		if (null != p_obj["wrap"])
		{
			m_wrap = UIContainer.toBool(p_obj["wrap"]);
		}
		if (null != p_obj["outline"])
		{
			m_outline = UIContainer.toBool(p_obj["outline"]);
		}
		if (null != p_obj["richText"])
		{
			m_richText = UIContainer.toBool(p_obj["richText"]);
		}
		if (null != p_obj["strokeColor"])
		{
			m_strokeColor = UIContainer.toColor(p_obj["strokeColor"]);
		}
		if (null != p_obj["strokeWeight"])
		{
			m_strokeWeight = (int)UIContainer.toFloat(p_obj["strokeWeight"]);
		}
	}

	public virtual string text
	{
		get { return m_text; }
		set { m_text = (null == value) ? string.Empty : value; }
	}

	/// <summary>
	/// Path of the font under Resources, as "Fonts/msyh".
	/// </summary>
	public virtual string font
	{
		get { return m_font; }
		set
		{
			m_font = value;
			m_style.font = (null == value) ? null : Resources.Load(value) as Font;
		}
	}

	/// <summary>
	/// Font size in layout units.
	/// </summary>
	public virtual int size
	{
		get { return m_size; }
		set { m_size = value; }
	}

	public virtual Color color
	{
		get { return m_color; }
		set { m_color = value; }
	}

	/// <summary>
	/// The colour as "0xRRGGBB" text, or a Color.
	/// </summary>
	public virtual object textColor
	{
		set { m_color = UIContainer.toColor(value); }
	}

	public virtual TextAnchor alignment
	{
		get { return m_alignment; }
		set { m_alignment = value; }
	}

	public virtual bool bold
	{
		get { return m_bold; }
		set { m_bold = value; }
	}

	public virtual bool wrap
	{
		get { return m_wrap; }
		set { m_wrap = value; }
	}

	public virtual bool outline
	{
		get { return m_outline; }
		set { m_outline = value; }
	}

	public virtual bool richText
	{
		get { return m_richText; }
		set { m_richText = value; }
	}

	public virtual Color strokeColor
	{
		get { return m_strokeColor; }
		set { m_strokeColor = value; }
	}

	public virtual int strokeWeight
	{
		get { return m_strokeWeight; }
		set { m_strokeWeight = value; }
	}

	public virtual UIFontStyle style
	{
		set
		{
			font = value.font;
			m_color = value.color;
			m_size = value.fontSize;
			m_bold = value.bold;
		}
	}

	/// <summary>
	/// Sets the height to what the text takes at the label's width.
	/// </summary>
	public virtual void shrinkToSize()
	{
		height = lineCount(m_text, m_size) * lineHeight(m_size);
	}

	protected static float lineHeight(int p_size)
	{
		return p_size * 1.25f;
	}

	/// <summary>
	/// Width of the text in layout units at that size: about half the size for a Latin letter or
	/// digit, the whole size for a wide (CJK) character.
	/// </summary>
	protected static float textWidth(string p_text, int p_size)
	{
		float width = 0;
		for (int i = 0; i < p_text.Length; i++)
		{
			width += (p_text[i] < 0x2E80) ? p_size * 0.55f : p_size;
		}
		return width;
	}

	/// <summary>
	/// Lines the text takes: its own line breaks, and with wrap those the width makes.
	/// </summary>
	protected virtual int lineCount(string p_text, int p_size)
	{
		string[] lines = p_text.Split('\n');
		if (!m_wrap || 0 >= m_width)
		{
			return lines.Length;
		}
		int count = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			count += Math.Max(1, (int)Math.Ceiling(textWidth(lines[i], p_size) / m_width));
		}
		return count;
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		Matrix4x4 back = GUI.matrix;
		Rect r = drawRect;
		if (0 != m_rotation)
		{
			GUIUtility.RotateAroundPivot(m_rotation, r.center);
		}
		m_style.fontSize = (int)(m_size * m_fontScale * UIElement.s_screenYFactor);
		m_style.alignment = m_alignment;
		m_style.fontStyle = m_bold ? FontStyle.Bold : FontStyle.Normal;
		Color color = m_color;
		color.a = color.a * m_alpha;
		m_style.normal.textColor = color;
		GUI.Label(r, m_text, m_style);
		GUI.matrix = back;
		base.render();
	}
}
