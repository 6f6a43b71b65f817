using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Base of every UI element: position, size, alpha and visibility, and the screen scaling shared by
/// all of them. Layouts are designed for a fixed 960 by 640 screen; handleResize scales that to the
/// real screen by its height (s_screenXFactor = s_screenYFactor) and centres it horizontally, the
/// spare width on each side being s_fixedX pixels. x, y, width and height are in layout units,
/// relative to the parent unless preservePos is set; rect is the element's box in screen pixels.
/// </summary>
[Serializable]
public class UIElement : UIView
{
	[NonSerialized]
	public static float simulatedScreenWidth = 960;

	[NonSerialized]
	public static float simulatedScreenHeight = 640;

	public static float s_simulatedScreenHeight
	{
		get { return simulatedScreenHeight; }
	}

	[NonSerialized]
	public static float s_screenXFactor = 1;

	[NonSerialized]
	public static float s_screenYFactor = 1;

	[NonSerialized]
	public static float s_fixedX = 0;

	[NonSerialized]
	public static Color m_drawColor = Color.white;

	protected string m_name;
	protected UIContainer m_parent;
	protected float m_x;
	protected float m_y;
	protected float m_width;
	protected float m_height;
	protected float m_alpha;
	protected float m_scale;
	protected float m_rotation;
	protected bool m_visible;
	protected bool m_enabled;
	protected bool m_preservePosition;
	protected bool m_stretch;
	public bool m_stretchXPos;

	static UIElement()
	{
		handleResize();
	}

	public UIElement()
	{
		m_name = string.Empty;
		m_alpha = 1;
		m_scale = 1;
		m_visible = true;
		m_enabled = true;
	}

	/// <summary>
	/// Works the factors out again from Screen.width and Screen.height (on start and whenever the
	/// device turns).
	/// </summary>
	public static void handleResize()
	{
		s_screenYFactor = Screen.height / simulatedScreenHeight;
		s_screenXFactor = s_screenYFactor;
		s_fixedX = (Screen.width - simulatedScreenWidth * s_screenXFactor) * 0.5f;
	}

	/// <summary>
	/// Folder under Resources that image paths of the layouts are relative to.
	/// </summary>
	public static string assetPath()
	{
		return "UIData/";
	}

	public static float XFactor
	{
		get { return s_screenXFactor; }
	}

	public static float YFactor
	{
		get { return s_screenYFactor; }
	}

	public static float getXFactor()
	{
		return s_screenXFactor;
	}

	public static float getYFactor()
	{
		return s_screenYFactor;
	}

	/// <summary>
	/// The real screen height over the layout height.
	/// </summary>
	public static float getRealYFactor()
	{
		return Screen.height / simulatedScreenHeight;
	}

	public static float screenXFactor()
	{
		return s_screenXFactor;
	}

	public static float factor()
	{
		return s_screenXFactor;
	}

	/// <summary>
	/// The callbacks the UI takes may be an ICallable or a delegate (a method passed by name); a
	/// delegate is wrapped in a UICallable.
	/// </summary>
	public static ICallable toCallable(object p_callback)
	{
		if (null == p_callback)
		{
			return null;
		}
		if (p_callback is ICallable)
		{
			return (ICallable)p_callback;
		}
		return new UICallable((Delegate)p_callback);
	}

	public virtual string name
	{
		get { return m_name; }
		set { m_name = value; }
	}

	public virtual UIContainer parent
	{
		get { return m_parent; }
	}

	public virtual float x
	{
		get { return m_x; }
		set { m_x = value; }
	}

	public virtual float y
	{
		get { return m_y; }
		set { m_y = value; }
	}

	public virtual float width
	{
		get { return m_width; }
		set { m_width = value; }
	}

	public virtual float height
	{
		get { return m_height; }
		set { m_height = value; }
	}

	public virtual float scale
	{
		get { return m_scale; }
		set { m_scale = value; }
	}

	public virtual float rotation
	{
		get { return m_rotation; }
		set { m_rotation = value; }
	}

	public virtual bool visible
	{
		get { return m_visible; }
		set { m_visible = value; }
	}

	public virtual bool preservePos
	{
		get { return m_preservePosition; }
		set { m_preservePosition = value; }
	}

	/// <summary>
	/// A stretched element is mapped onto the whole real screen instead of the centred layout area.
	/// </summary>
	public virtual bool stretch
	{
		get { return m_stretch; }
		set { m_stretch = value; }
	}

	/// <summary>
	/// Position in layout units from the top left of the layout screen, through the parents.
	/// </summary>
	public virtual float absoluteX
	{
		get { return (m_preservePosition || null == m_parent) ? m_x : m_parent.absoluteX + m_x; }
	}

	public virtual float absoluteY
	{
		get { return (m_preservePosition || null == m_parent) ? m_y : m_parent.absoluteY + m_y; }
	}

	/// <summary>
	/// The element's box in screen pixels.
	/// </summary>
	public virtual Rect rect
	{
		get
		{
			float absX = absoluteX;
			float absY = absoluteY;
			if (m_stretch)
			{
				float sx = Screen.width / simulatedScreenWidth;
				float sy = Screen.height / simulatedScreenHeight;
				return new Rect((absX - s_fixedX / s_screenXFactor) * sx, absY * sy, m_width * sx, m_height * sy);
			}
			if (m_stretchXPos)
			{
				float sx = Screen.width / simulatedScreenWidth;
				return new Rect((absX - s_fixedX / s_screenXFactor) * sx, absY * s_screenYFactor, m_width * s_screenXFactor, m_height * s_screenYFactor);
			}
			return new Rect(absX * s_screenXFactor, absY * s_screenYFactor, m_width * s_screenXFactor, m_height * s_screenYFactor);
		}
	}

	/// <summary>
	/// rect grown or shrunk by scale around its centre: where images and text are drawn.
	/// </summary>
	public virtual Rect drawRect
	{
		get
		{
			Rect r = rect;
			if (1 == m_scale)
			{
				return r;
			}
			float w = r.width * m_scale;
			float h = r.height * m_scale;
			return new Rect(r.x + (r.width - w) * 0.5f, r.y + (r.height - h) * 0.5f, w, h);
		}
	}

	public virtual float realX
	{
		get { return rect.x; }
	}

	public virtual float realY
	{
		get { return rect.y; }
	}

	public virtual float realWidth
	{
		get { return rect.width; }
	}

	public virtual float realHeight
	{
		get { return rect.height; }
	}
}
