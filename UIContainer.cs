using System;
using System.Collections;
using System.Globalization;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// An element that holds children: the UI tree (add, remove, find by name), the layout files it
/// is built from, docking, tweens and the two passes every frame: update (input, tweens) and
/// render (drawing through GUI), both handed down the tree.
/// </summary>
/*
	Layout files: Resources/UIData/<Name>.json, one JSON object per element, read by parseFile /
	loadFile and built by createUI / fromJSON. Every key is optional.
	{
		"type": "UIButton",            class of the element (default UIContainer)
		"name": "okButton",            what getView finds it by
		"x": 0, "y": 0,                layout units (960 by 640 screen), relative to the parent
		"width": 100, "height": 40,
		"dock": "C",                   placed in the parent: C centre, CX / CY centre on one axis,
		                               L R T B edges (e.g. "BR"), S shrinks to fit the parent
		"visible": true, "alpha": 1, "enabled": true, "scale": 1, "rotation": 0,
		"preservePos": false,          x and y are from the screen's top left, not the parent's
		"stretch": false,              mapped onto the whole real screen
		"children": [ {...}, ... ],    drawn in order, the last on top
		... and the keys of each type: "image" / "localImage" (UIImage), "text" (a localization
		key is looked up), "font", "size", "color", "alignment", "bold", "wrap" (UILabel),
		"normalState" / "overState" / "downState": {"image": path} (UIButton), "prototype",
		"drawPoints", "separation", "viewArea", "swipeArea" (lists and tables; their cells are
		placed from the view area's corner), ... (see each class)
	}
	Image paths are under Resources/UIData/ (UIElement.assetPath()).
*/
[Serializable]
public class UIContainer : UIElement
{
	[NonSerialized]
	public static Hashtable s_unloadResources = new Hashtable();

	public UnityScript.Lang.Array m_children;
	protected Hashtable m_subViews;
	protected string m_dock;
	protected float m_fontScale;
	protected bool m_initialised;
	protected bool m_disposed;
	private bool m_isFront;
	private int m_numFront;
	private ArrayList m_tweens;

	public UIContainer()
	{
		m_children = new UnityScript.Lang.Array();
		m_subViews = new Hashtable();
		m_tweens = new ArrayList();
		m_fontScale = 1;
	}

	/// <summary>
	/// p_init marks the container as set up from the start; init() marks the others.
	/// </summary>
	public UIContainer(bool p_init) : this()
	{
		m_initialised = p_init;
	}

	/// <summary>
	/// Called once the element is in place; hands on to every child.
	/// </summary>
	public virtual void init()
	{
		m_initialised = true;
		for (int i = 0; i < m_children.length; i++)
		{
			(m_children[i] as UIContainer).init();
		}
	}

	/// <summary>
	/// Builds the element from the layout file at p_file, then runs init().
	/// </summary>
	public virtual void init(string p_file)
	{
		parseFile(p_file);
		init();
	}

	// ---------------------------------------------------------------- tree

	public virtual UnityScript.Lang.Array children
	{
		get { return m_children; }
	}

	public virtual int numChildren
	{
		get { return m_children.length; }
	}

	public virtual UIContainer getChildAt(int p_index)
	{
		return m_children[p_index] as UIContainer;
	}

	/// <summary>
	/// The direct child of that name, or null.
	/// </summary>
	public virtual UIContainer getChildBy(string p_name)
	{
		for (int i = 0; i < m_children.length; i++)
		{
			UIContainer child = m_children[i] as UIContainer;
			if (child.name == p_name)
			{
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// The element of that name anywhere below this one (the first found, depth first), or null.
	/// Names of repeated cells carry their place, as in "itemRoot.0,1" or "categoryBtn.2".
	/// </summary>
	public virtual UIContainer getView(string p_name)
	{
		UIContainer view = m_subViews[p_name] as UIContainer;
		if (null != view)
		{
			return view;
		}
		for (int i = 0; i < m_children.length; i++)
		{
			UIContainer child = m_children[i] as UIContainer;
			if (child.name == p_name)
			{
				return child;
			}
			view = child.getView(p_name);
			if (null != view)
			{
				return view;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds the child on top of the others, but under those added with addElementFront.
	/// </summary>
	public virtual void addElement(UIContainer p_child)
	{
		attach(p_child, m_children.length - m_numFront);
	}

	/// <summary>
	/// Adds the child on top of everything, where later addElement calls do not cover it.
	/// </summary>
	public virtual void addElementFront(UIContainer p_child)
	{
		attach(p_child, m_children.length);
		p_child.m_isFront = true;
		m_numFront++;
	}

	private void attach(UIContainer p_child, int p_index)
	{
		if (null != p_child.m_parent)
		{
			p_child.m_parent.removeElement(p_child);
		}
		((IList)m_children).Insert(p_index, p_child);
		p_child.m_parent = this;
		p_child.applyDock();
	}

	public virtual void removeElement(UIContainer p_child)
	{
		if (p_child.m_parent != this)
		{
			return;
		}
		m_children.Remove(p_child);
		if (p_child.m_isFront)
		{
			p_child.m_isFront = false;
			m_numFront--;
		}
		p_child.m_parent = null;
	}

	// ---------------------------------------------------------------- properties

	/// <summary>
	/// Setting it sets the whole subtree, so a fade of a layer fades everything on it.
	/// </summary>
	public virtual float alpha
	{
		get { return m_alpha; }
		set { setChildAlpha(value); }
	}

	public virtual void setChildAlpha(float p_alpha)
	{
		m_alpha = p_alpha;
		for (int i = 0; i < m_children.length; i++)
		{
			(m_children[i] as UIContainer).setChildAlpha(p_alpha);
		}
	}

	/// <summary>
	/// A disabled element, and everything below it, takes no input.
	/// </summary>
	public virtual bool enabled
	{
		get { return m_enabled; }
		set
		{
			m_enabled = value;
			for (int i = 0; i < m_children.length; i++)
			{
				(m_children[i] as UIContainer).enabled = value;
			}
		}
	}

	/// <summary>
	/// Text of the labels below is drawn this many times its size.
	/// </summary>
	public virtual float fontScale
	{
		get { return m_fontScale; }
		set
		{
			m_fontScale = value;
			for (int i = 0; i < m_children.length; i++)
			{
				(m_children[i] as UIContainer).fontScale = value;
			}
		}
	}

	/// <summary>
	/// Width in layout units.
	/// </summary>
	public virtual float simulatedWidth
	{
		get { return m_width; }
	}

	// ---------------------------------------------------------------- layout

	/// <summary>
	/// Where the element sits in its parent; the position follows it at once and on every
	/// refreshPosition. C centre, CX and CY centre on one axis, L R T B the edges, S shrinks the
	/// element to fit the parent, keeping its proportions.
	/// </summary>
	public virtual string dock
	{
		get { return m_dock; }
		set
		{
			m_dock = value;
			applyDock();
		}
	}

	public virtual void resetDock()
	{
		applyDock();
	}

	/// <summary>
	/// Lays the subtree out again (docking) after sizes or positions changed.
	/// </summary>
	public virtual void refreshPosition()
	{
		applyDock();
		for (int i = 0; i < m_children.length; i++)
		{
			(m_children[i] as UIContainer).refreshPosition();
		}
	}

	protected virtual void applyDock()
	{
		if (string.IsNullOrEmpty(m_dock))
		{
			return;
		}
		float parentWidth = simulatedScreenWidth;
		float parentHeight = simulatedScreenHeight;
		if (null != m_parent && 0 < m_parent.width && 0 < m_parent.height)
		{
			parentWidth = m_parent.width;
			parentHeight = m_parent.height;
		}
		string dock = m_dock.ToUpper();
		if (0 <= dock.IndexOf('S') && 0 < width && 0 < height)
		{
			float fit = Mathf.Min(parentWidth / width, parentHeight / height);
			if (fit < 1)
			{
				width = width * fit;
				height = height * fit;
			}
		}
		bool centreX = "C" == dock.Replace("S", string.Empty) || 0 <= dock.IndexOf("CX");
		bool centreY = "C" == dock.Replace("S", string.Empty) || 0 <= dock.IndexOf("CY");
		string edges = dock.Replace("CX", string.Empty).Replace("CY", string.Empty);
		if (centreX)
		{
			m_x = (parentWidth - width) * 0.5f;
		}
		else if (0 <= edges.IndexOf('L'))
		{
			m_x = 0;
		}
		else if (0 <= edges.IndexOf('R'))
		{
			m_x = parentWidth - width;
		}
		if (centreY)
		{
			m_y = (parentHeight - height) * 0.5f;
		}
		else if (0 <= edges.IndexOf('T'))
		{
			m_y = 0;
		}
		else if (0 <= edges.IndexOf('B'))
		{
			m_y = parentHeight - height;
		}
	}

	// ---------------------------------------------------------------- layout files

	/// <summary>
	/// The layout file at that path under Resources (UIData/Name), decoded; null when missing.
	/// </summary>
	public static Hashtable loadFile(string p_path)
	{
		TextAsset asset = Resources.Load(p_path) as TextAsset;
		if (null == asset)
		{
			Debug.Log("UI layout not found: " + p_path);
			return null;
		}
		return MiniJSON.MiniJSON.jsonDecode(asset.text) as Hashtable;
	}

	/// <summary>
	/// Builds this element from the layout file at that path.
	/// </summary>
	public virtual void parseFile(string p_path)
	{
		fromJSON(loadFile(p_path), false);
	}

	public static UIContainer createUI(Hashtable p_obj, bool p_isChild)
	{
		return createUI(p_obj, p_isChild, false);
	}

	/// <summary>
	/// A new element of the class named by "type" (UIContainer when absent), built from p_obj;
	/// with p_init its init() runs once it is built.
	/// </summary>
	public static UIContainer createUI(Hashtable p_obj, bool p_isChild, bool p_init)
	{
		string typeName = (null == p_obj["type"]) ? "UIContainer" : p_obj["type"].ToString();
		Type type = typeof(UIContainer).Assembly.GetType(typeName);
		if (null == type)
		{
			throw new ArgumentException("unknown UI type in layout: " + typeName);
		}
		UIContainer ui = Activator.CreateInstance(type) as UIContainer;
		ui.fromJSON(p_obj, p_isChild);
		if (p_init)
		{
			ui.init();
		}
		return ui;
	}

	/// <summary>
	/// Takes the keys present in p_obj (see the format at the top of this file) and adds the
	/// children it lists; a second call adds to what the first built.
	/// </summary>
	public virtual void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		if (null != p_obj["name"])
		{
			name = p_obj["name"].ToString();
		}
		if (null != p_obj["x"])
		{
			x = toFloat(p_obj["x"]);
		}
		if (null != p_obj["y"])
		{
			y = toFloat(p_obj["y"]);
		}
		if (null != p_obj["width"])
		{
			width = toFloat(p_obj["width"]);
		}
		if (null != p_obj["height"])
		{
			height = toFloat(p_obj["height"]);
		}
		if (null != p_obj["visible"])
		{
			m_visible = toBool(p_obj["visible"]);
		}
		if (null != p_obj["alpha"])
		{
			m_alpha = toFloat(p_obj["alpha"]);
		}
		if (null != p_obj["enabled"])
		{
			m_enabled = toBool(p_obj["enabled"]);
		}
		if (null != p_obj["scale"])
		{
			m_scale = toFloat(p_obj["scale"]);
		}
		if (null != p_obj["rotation"])
		{
			m_rotation = toFloat(p_obj["rotation"]);
		}
		if (null != p_obj["preservePos"])
		{
			m_preservePosition = toBool(p_obj["preservePos"]);
		}
		if (null != p_obj["stretch"])
		{
			m_stretch = toBool(p_obj["stretch"]);
		}
		ArrayList children = p_obj["children"] as ArrayList;
		if (null != children)
		{
			for (int i = 0; i < children.Count; i++)
			{
				addElement(createUI(children[i] as Hashtable, true));
			}
		}
		if (null != p_obj["dock"])
		{
			dock = p_obj["dock"].ToString();
		}
	}

	/// <summary>
	/// Adds p_suffix to the name of p_ui and of everything in it, as list cells made from one
	/// prototype are told apart ("name.2").
	/// </summary>
	protected static void rename(UIContainer p_ui, string p_suffix)
	{
		p_ui.name = p_ui.name + p_suffix;
		for (int i = 0; i < p_ui.numChildren; i++)
		{
			rename(p_ui.getChildAt(i), p_suffix);
		}
	}

	protected static float toFloat(object p_value)
	{
		return Convert.ToSingle(p_value, CultureInfo.InvariantCulture);
	}

	protected static bool toBool(object p_value)
	{
		return Convert.ToBoolean(p_value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A "0xRRGGBB" colour (ColorUtility.HexToRGB), or a Color as it is.
	/// </summary>
	public static Color toColor(object p_value)
	{
		return (p_value is Color) ? (Color)p_value : ColorUtility.HexToRGB(p_value.ToString());
	}

	// ---------------------------------------------------------------- passes

	/// <summary>
	/// The input pass: runs the tweens, then hands the current event to the children, the one on
	/// top first.
	/// </summary>
	public virtual void update()
	{
		runTweens();
		if (!m_visible)
		{
			return;
		}
		object[] children = snapshot();
		for (int i = children.Length - 1; i >= 0; i--)
		{
			UIContainer child = children[i] as UIContainer;
			if (child.m_parent == this)
			{
				child.update();
			}
		}
	}

	/// <summary>
	/// The draw pass: draws the children in order, the last on top.
	/// </summary>
	public virtual void render()
	{
		if (!m_visible)
		{
			return;
		}
		renderChildren();
	}

	protected void renderChildren()
	{
		object[] children = snapshot();
		for (int i = 0; i < children.Length; i++)
		{
			UIContainer child = children[i] as UIContainer;
			if (child.m_parent == this)
			{
				child.render();
			}
		}
	}

	/// <summary>
	/// The children as they are now, so a pass goes on even when one of them changes the list.
	/// </summary>
	protected object[] snapshot()
	{
		object[] children = new object[m_children.length];
		((ICollection)m_children).CopyTo(children, 0);
		return children;
	}

	public virtual void dispose()
	{
		dispose(false);
	}

	/// <summary>
	/// Disposes the subtree and takes this element off its parent. A deep dispose also hands the
	/// textures the elements loaded to s_unloadResources.
	/// </summary>
	public virtual void dispose(bool p_deep)
	{
		m_tweens.Clear();
		for (int i = m_children.length - 1; i >= 0; i--)
		{
			if (i < m_children.length)
			{
				(m_children[i] as UIContainer).dispose(p_deep);
			}
		}
		if (null != m_parent)
		{
			m_parent.removeElement(this);
		}
		m_subViews.Clear();
		m_disposed = true;
	}

	/// <summary>
	/// Disposes the element (deeply with p_deep) and, with p_unload, unloads at once every texture
	/// handed to s_unloadResources so far.
	/// </summary>
	public virtual void dispose(bool p_deep, bool p_unload)
	{
		dispose(p_deep);
		if (p_unload)
		{
			foreach (object asset in s_unloadResources.Keys)
			{
				Resources.UnloadAsset(asset as UnityEngine.Object);
			}
			s_unloadResources.Clear();
		}
	}

	// ---------------------------------------------------------------- tweens

	public virtual void tweenTo(float p_time, float p_delay, UnityScript.Lang.Array p_values)
	{
		tweenTo(p_time, p_delay, p_values, null, 0);
	}

	public virtual void tweenTo(float p_time, float p_delay, UnityScript.Lang.Array p_values, object p_callback)
	{
		tweenTo(p_time, p_delay, p_values, p_callback, 0);
	}

	/// <summary>
	/// Moves each {"target": TargetVar, "value": end} of p_values from where it is when the tween
	/// starts (p_delay seconds from now) to its end over p_time seconds, eased by p_style (a
	/// TweenStyle), then calls p_callback with this element. A position value is a list of points
	/// the element follows as a Bezier curve.
	/// </summary>
	public virtual void tweenTo(float p_time, float p_delay, UnityScript.Lang.Array p_values, object p_callback, int p_style)
	{
		Tween tween = new Tween();
		tween.start = Time.time + p_delay;
		tween.duration = p_time;
		tween.style = (TweenStyle)p_style;
		tween.values = p_values;
		tween.callback = toCallable(p_callback);
		m_tweens.Add(tween);
	}

	public virtual void wipeTweens()
	{
		m_tweens.Clear();
	}

	public virtual void fadeIn()
	{
		fadeIn(null);
	}

	/// <summary>
	/// From transparent to opaque in a quarter second, then p_callback.
	/// </summary>
	public virtual void fadeIn(object p_callback)
	{
		alpha = 0;
		tweenTo(0.25f, 0, new UnityScript.Lang.Array(new object[] { new Hash { { "target", TargetVar.alpha }, { "value", 1f } } }), p_callback, 0);
	}

	public virtual void fadeOut()
	{
		fadeOut((object)null);
	}

	/// <summary>
	/// To transparent in a quarter second, then p_callback (often dispose).
	/// </summary>
	public virtual void fadeOut(object p_callback)
	{
		tweenTo(0.25f, 0, new UnityScript.Lang.Array(new object[] { new Hash { { "target", TargetVar.alpha }, { "value", 0f } } }), p_callback, 0);
	}

	public virtual void fadeOut(Action p_callback)
	{
		fadeOut((object)p_callback);
	}

	/// <summary>
	/// Slides off the right edge of the screen in half a second, then p_callback.
	/// </summary>
	public virtual void swipeOut(object p_callback)
	{
		tweenTo(0.5f, 0, new UnityScript.Lang.Array(new object[] { new Hash { { "target", TargetVar.X }, { "value", simulatedScreenWidth + s_fixedX / s_screenXFactor } } }), p_callback, 1);
	}

	private void runTweens()
	{
		if (0 == m_tweens.Count)
		{
			return;
		}
		object[] tweens = m_tweens.ToArray();
		for (int i = 0; i < tweens.Length; i++)
		{
			Tween tween = tweens[i] as Tween;
			if (Time.time < tween.start || !m_tweens.Contains(tween))
			{
				continue;
			}
			if (null == tween.from)
			{
				tween.begin(this);
			}
			float t = (0 < tween.duration) ? Mathf.Min((Time.time - tween.start) / tween.duration, 1f) : 1f;
			tween.apply(this, ease(t, tween.style));
			if (1f <= t)
			{
				m_tweens.Remove(tween);
				if (null != tween.callback)
				{
					tween.callback.Call(new object[] { this });
				}
			}
		}
	}

	private static float ease(float p_t, TweenStyle p_style)
	{
		switch (p_style)
		{
			case TweenStyle.QuadIn:
				return p_t * p_t;
			case TweenStyle.QuadOut:
				return 1 - (1 - p_t) * (1 - p_t);
			case TweenStyle.QuadInReverse:
				return ease((p_t < 0.5f) ? p_t * 2 : 2 - p_t * 2, TweenStyle.QuadIn);
			case TweenStyle.QuadOutReverse:
				return ease((p_t < 0.5f) ? p_t * 2 : 2 - p_t * 2, TweenStyle.QuadOut);
			case TweenStyle.QuadInOut:
				return (p_t < 0.5f) ? 2 * p_t * p_t : 1 - 2 * (1 - p_t) * (1 - p_t);
			default:
				return p_t;
		}
	}

	/// <summary>
	/// One tweenTo call: its values' start points are taken when it starts.
	/// </summary>
	private class Tween
	{
		public float start;
		public float duration;
		public TweenStyle style;
		public UnityScript.Lang.Array values;
		public ICallable callback;
		public float[] from;
		public Vector2 fromPosition;

		public void begin(UIContainer p_ui)
		{
			from = new float[values.length];
			for (int i = 0; i < values.length; i++)
			{
				from[i] = get(p_ui, (TargetVar)(values[i] as Hashtable)["target"]);
			}
			fromPosition = new Vector2(p_ui.x, p_ui.y);
		}

		public void apply(UIContainer p_ui, float p_t)
		{
			for (int i = 0; i < values.length; i++)
			{
				Hashtable value = values[i] as Hashtable;
				TargetVar target = (TargetVar)value["target"];
				if (TargetVar.position == target)
				{
					Vector2 point = bezier(value["value"], p_t);
					p_ui.x = point.x;
					p_ui.y = point.y;
				}
				else
				{
					set(p_ui, target, from[i] + (toFloat(value["value"]) - from[i]) * p_t);
				}
			}
		}

		/// <summary>
		/// The point at p_t on the curve from the start position through the given points.
		/// </summary>
		private Vector2 bezier(object p_points, float p_t)
		{
			System.Collections.Generic.List<Vector2> points = new System.Collections.Generic.List<Vector2>();
			points.Add(fromPosition);
			if (p_points is Vector2)
			{
				points.Add((Vector2)p_points);
			}
			else
			{
				foreach (object point in (IEnumerable)p_points)
				{
					points.Add((Vector2)point);
				}
			}
			for (int n = points.Count - 1; n > 0; n--)
			{
				for (int i = 0; i < n; i++)
				{
					points[i] = new Vector2(points[i].x + (points[i + 1].x - points[i].x) * p_t, points[i].y + (points[i + 1].y - points[i].y) * p_t);
				}
			}
			return points[0];
		}

		private static float get(UIContainer p_ui, TargetVar p_target)
		{
			switch (p_target)
			{
				case TargetVar.X:
					return p_ui.x;
				case TargetVar.Y:
					return p_ui.y;
				case TargetVar.alpha:
					return p_ui.alpha;
				case TargetVar.scale:
					return p_ui.scale;
				case TargetVar.rotation:
					return p_ui.rotation;
				default:
					return 0;
			}
		}

		private static void set(UIContainer p_ui, TargetVar p_target, float p_value)
		{
			switch (p_target)
			{
				case TargetVar.X:
					p_ui.x = p_value;
					break;
				case TargetVar.Y:
					p_ui.y = p_value;
					break;
				case TargetVar.alpha:
					p_ui.alpha = p_value;
					break;
				case TargetVar.scale:
					p_ui.scale = p_value;
					break;
				case TargetVar.rotation:
					p_ui.rotation = p_value;
					break;
			}
		}
	}
}
