/*
 * A GUI button that turns mouse input into click, hold and swipe events and passes them to
 * registered callbacks. update tracks input: it swaps the hover background between the normal and
 * over textures, records the pressed button in the shared static s_currButton, and raises the
 * m_clicked, m_hold and m_swiped flags. render draws the button and then drains those flags,
 * calling each queued callable with the button as its argument, so events fire only when update
 * has run before render. fromJSON builds the GUIStyle from three image states, and loadImage
 * records each texture it finds so that a deep dispose can queue it for unloading.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UIButton : UIWindow
{
	public delegate void OnClick(UIButton p_button);

	/// <summary>
	/// Shared by all buttons: it holds the one that got the last MouseDown inside its rect. Only
	/// that button can turn a MouseUp into a click. It is cleared on a click, on a hold dispatch
	/// when hold callbacks exist, and on a swipe dispatch.
	/// </summary>
	[NonSerialized]
	public static UIButton s_currButton;

	protected string m_clickSound;

	protected UnityScript.Lang.Array m_callbacks;

	protected UnityScript.Lang.Array m_holdCallbacks;

	protected UnityScript.Lang.Array m_swipeUpCallbacks;

	protected GUIStyle m_style;

	protected bool m_clicked;

	protected bool m_hold;

	protected bool m_swiped;

	protected float m_time;

	/// <summary>
	/// Seconds a press must last, counted from m_time, before it counts as a hold.
	/// </summary>
	[NonSerialized]
	protected static float HOLD_DELAY = 0.15f;

	/// <summary>
	/// Mouse position at the last accepted press; it is the origin for measuring a swipe.
	/// </summary>
	[NonSerialized]
	protected static Vector2 s_lastPos;

	/// <summary>
	/// A static initialiser computes this once, so later changes to s_screenYFactor do not affect
	/// it. With a factor of 2 a swipe needs more than 100 pixels of vertical travel.
	/// </summary>
	[NonSerialized]
	protected static float SWIPE_DELTA = 50f * UIElement.s_screenYFactor;

	protected Texture2D m_overTexture;

	protected Texture2D m_normalTexture;

	/// <summary>
	/// False after a press has put the over texture into the hover slots; update uses it to put the
	/// normal texture back once the mouse button is no longer held.
	/// </summary>
	protected bool m_mouseUp;

	/// <summary>
	/// Every texture loadImage actually found, keyed by itself; a deep dispose hands these to
	/// UIContainer.s_unloadResources.
	/// </summary>
	protected Hashtable m_resourceList;

	public UIButton()
	{
		m_clickSound = "button_click";
		m_callbacks = new UnityScript.Lang.Array();
		m_holdCallbacks = new UnityScript.Lang.Array();
		m_swipeUpCallbacks = new UnityScript.Lang.Array();
		m_mouseUp = true;
		m_resourceList = new Hashtable();
		m_style = new GUIStyle();
	}

	public override void update()
	{
		base.update();
		if (base.visible)
		{
			// Event.current is null when no GUI event is being processed, and then no input is
			// tracked on this call.
			Event e = Event.current;
			if (null == e)
			{
				return;
			}
			Vector2 mousePos = e.mousePosition;
			// This runs for any event type, so the hover slot returns to the normal texture as
			// soon as the button is released anywhere.
			if ((!m_mouseUp) && ((!Input.GetMouseButtonDown(0)) && !Input.GetMouseButton(0)))
			{
				setOverState(m_normalTexture);
				m_mouseUp = true;
			}
			// While the mouse is held, only the button that owns the press shows the over texture.
			if ((Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)) && ((object)this).Equals(s_currButton))
			{
				setOverState(m_overTexture);
				m_mouseUp = false;
			}
			if (e.isMouse)
			{
				if ((!m_mouseUp) && ((!Input.GetMouseButtonDown(0)) && !Input.GetMouseButton(0)))
				{
					setOverState(m_normalTexture);
					m_mouseUp = true;
				}
				// A MouseDown anywhere on screen, not only inside this rect, switches this button
				// to its over texture.
				if (EventType.MouseDown == e.type)
				{
					setOverState(m_overTexture);
					m_mouseUp = false;
				}
			}
			if (rect.Contains(mousePos))
			{
				if (e.isMouse)
				{
					if (EventType.MouseDown == e.type)
					{
						// Marking the event Used keeps other GUI controls from acting on the same
						// press. The time and position start the hold timer and set the swipe
						// origin.
						e.type = EventType.Used;
						s_currButton = this;
						m_time = Time.time;
						s_lastPos = mousePos;
					}
					else if ((EventType.MouseUp == e.type) && ((object)this).Equals(s_currButton))
					{
						e.type = EventType.Used;
						m_clicked = true;
						s_currButton = null;
					}
				}
				// A hold needs the pointer still inside the rect and more than HOLD_DELAY seconds
				// since the press. For a press at 3.00, a check at 3.16 gives 0.16 > 0.15 and sets
				// m_hold.
				if (((object)this).Equals(s_currButton) && !(HOLD_DELAY >= (Time.time - m_time)))
				{
					m_hold = true;
				}
			}
			// Swipes are measured even after the pointer leaves the rect, and movement in either
			// vertical direction counts. With a delta of 50, moving from y 200 to y 260 gives 60
			// and sets m_swiped.
			if (((object)this).Equals(s_currButton))
			{
				float deltaY = mousePos.y - s_lastPos.y;
				if (!(Mathf.Abs(deltaY) <= SWIPE_DELTA))
				{
					m_swiped = true;
				}
			}
		}
	}

	/// <summary>
	/// GUI.Button only draws here and its return value is ignored; clicks come from the flags that
	/// update set.
	/// </summary>
	public override void render()
	{
		if (base.visible)
		{
			// GUI.enabled is global GUI state. It is reset to true after drawing so that controls
			// drawn later are not disabled too.
			GUI.enabled = m_enabled;
			UIElement.m_drawColor.a = alpha;
			GUI.color = UIElement.m_drawColor;
			GUI.Button(rect, string.Empty, m_style);
			GUI.color = Color.white;
			base.render();
			GUI.enabled = true;
			// A disabled button throws away pending events, so a press made while it was enabled
			// fires nothing once it is disabled.
			if (!m_enabled)
			{
				m_clicked = false;
				m_swiped = false;
				m_hold = false;
				m_time = 0;
				return;
			}
			if (m_clicked)
			{
				int len = m_callbacks.length;
				// The sound plays once per click, and only when a sound name is set and at least
				// one callback exists.
				if ((0 < len) && (null != (object)m_clickSound))
				{
					SoundManager.getInstance().play(m_clickSound);
				}
				for (int i = 0; i < len; i++)
				{
					// len is fixed before the loop, so the bounds are checked again on each pass:
					// a callback can shrink the list through wipeCallbacks or set it to null
					// through dispose.
					if (((object)m_callbacks != null) && ((0 <= i) && (i < m_callbacks.length)))
					{
						ICallable f = (m_callbacks[i] as ICallable);
						f.Call(new object[] { this });
					}
				}
				m_clicked = false;
			}
			if (m_hold)
			{
				int len = m_holdCallbacks.length;
				for (int i = 0; i < len; i++)
				{
					if ((object)m_holdCallbacks != null)
					{
						ICallable f = (m_holdCallbacks[i] as ICallable);
						f.Call(new object[] { this });
					}
				}
				// s_currButton is cleared only when hold callbacks exist. With none, the press
				// stays active and a later MouseUp inside the rect can still click.
				m_time = 0;
				if (0 < m_holdCallbacks.length)
				{
					s_currButton = null;
				}
				m_hold = false;
			}
			// Each pass clears s_currButton and the flag, which ends the press so that a later
			// MouseUp is not taken as a click.
			if (m_swiped)
			{
				int len = m_swipeUpCallbacks.length;
				for (int i = 0; i < len; i++)
				{
					if ((object)m_swipeUpCallbacks != null)
					{
						ICallable f = (m_swipeUpCallbacks[i] as ICallable);
						f.Call(new object[] { this });
					}
					s_currButton = null;
					m_swiped = false;
				}
			}
		}
	}

	/// <summary>
	/// normalState, overState and downState must each be a table. A truthy "localImage" names a
	/// Localization key whose string is the image path; otherwise "image" is the path. The normal
	/// texture fills the normal and hover slots, and the over texture is kept aside for update to
	/// swap in while the button is pressed.
	/// </summary>
	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		GUIStyle style = new GUIStyle();
		Hashtable normalState = (p_obj["normalState"] as Hashtable);
		Hashtable overState = (p_obj["overState"] as Hashtable);
		Hashtable downState = (p_obj["downState"] as Hashtable);
		object normalSource = (!RuntimeServices.ToBool(normalState["localImage"])) ? normalState["image"] : Localization.getString(normalState["localImage"].ToString());
		if (!(normalSource is string))
		{
			normalSource = RuntimeServices.Coerce(normalSource, typeof(string));
		}
		Texture2D normalTexture = loadImage((string)normalSource);
		object overSource = (!RuntimeServices.ToBool(overState["localImage"])) ? overState["image"] : Localization.getString(overState["localImage"].ToString());
		if (!(overSource is string))
		{
			overSource = RuntimeServices.Coerce(overSource, typeof(string));
		}
		Texture2D overTexture = loadImage((string)overSource);
		object downSource = (!RuntimeServices.ToBool(downState["localImage"])) ? downState["image"] : Localization.getString(downState["localImage"].ToString());
		if (!(downSource is string))
		{
			downSource = RuntimeServices.Coerce(downSource, typeof(string));
		}
		Texture2D downTexture = loadImage((string)downSource);
		m_overTexture = overTexture;
		m_normalTexture = normalTexture;
		style.normal.background = normalTexture;
		style.hover.background = normalTexture;
		style.active.background = downTexture;
		style.onNormal.background = normalTexture;
		style.onHover.background = normalTexture;
		style.onActive.background = downTexture;
		// All four sides are scaled by the X factor and truncated. For example, left 10 at factor
		// 1.5 becomes 15.
		Hashtable overflow = (p_obj["overflow"] as Hashtable);
		if (null != (object)overflow)
		{
			style.overflow.left = RuntimeServices.UnboxInt32(overflow["left"]);
			style.overflow.right = RuntimeServices.UnboxInt32(overflow["right"]);
			style.overflow.top = RuntimeServices.UnboxInt32(overflow["top"]);
			style.overflow.bottom = RuntimeServices.UnboxInt32(overflow["bottom"]);
			style.overflow.left = (int)(style.overflow.left * UIElement.s_screenXFactor);
			style.overflow.right = (int)(style.overflow.right * UIElement.s_screenXFactor);
			style.overflow.top = (int)(style.overflow.top * UIElement.s_screenXFactor);
			style.overflow.bottom = (int)(style.overflow.bottom * UIElement.s_screenXFactor);
		}
		m_style = style;
		base.fromJSON(p_obj, p_isChild);
		// When "enabled" is absent, the button defaults to enabled.
		m_enabled = RuntimeServices.UnboxBoolean((null == p_obj["enabled"]) ? (object)true : p_obj["enabled"]);
	}

	/// <summary>
	/// With p_top set, the callback goes to the front of the list and runs before the callbacks
	/// already registered.
	/// </summary>
	public virtual void addClickCallback(ICallable p_function, bool p_top)
	{
		if (p_top)
		{
			m_callbacks.unshift(p_function);
		}
		else
		{
			m_callbacks.push(p_function);
		}
	}

	public virtual void addClickCallback(ICallable p_function)
	{
		addClickCallback(p_function, false);
	}

	public virtual void addClickCallback(Delegate p_function, bool p_top)
	{
		addClickCallback(new CallableDelegate(p_function), p_top);
	}

	public virtual void addClickCallback(Delegate p_function)
	{
		addClickCallback(new CallableDelegate(p_function), false);
	}

	/// <summary>
	/// Takes an overloaded method such as dispose, whose group has no single delegate type.
	/// </summary>
	public virtual void addClickCallback(Action p_function, bool p_top)
	{
		addClickCallback(new CallableDelegate(p_function), p_top);
	}

	public virtual void addClickCallback(Action p_function)
	{
		addClickCallback(new CallableDelegate(p_function), false);
	}

	public virtual void addHoldCallback(ICallable p_function)
	{
		m_holdCallbacks.push(p_function);
	}

	public virtual void addSwipeCallback(ICallable p_function)
	{
		m_swipeUpCallbacks.push(p_function);
	}

	public virtual void addSwipeCallback(Delegate p_function)
	{
		addSwipeCallback(new CallableDelegate(p_function));
	}

	public virtual UnityScript.Lang.Array getCallbacks()
	{
		return m_callbacks;
	}

	/// <summary>
	/// The path is relative to UIElement.assetPath(). When no texture is found, the shared
	/// "UIData/dummy" texture is returned, and it is not recorded for unloading.
	/// </summary>
	private Texture2D loadImage(string p_source)
	{
		Texture2D value = null;
		value = (Resources.Load(UIElement.assetPath() + p_source) as Texture2D);
		if (null != (UnityEngine.Object)value)
		{
			m_resourceList[value] = value;
		}
		else
		{
			value = (Resources.Load("UIData/dummy") as Texture2D);
		}
		return value;
	}

	/// <summary>
	/// The value is turned into a string path. The texture also becomes the one update restores
	/// after a press.
	/// </summary>
	public virtual object normalState
	{
		set
		{
			object source = value;
			if (!(source is string))
			{
				source = RuntimeServices.Coerce(source, typeof(string));
			}
			Texture2D v = loadImage((string)source);
			m_normalTexture = v;
			m_style.onNormal.background = v;
			m_style.normal.background = v;
		}
	}

	/// <summary>
	/// The hover slots change at once only when the mouse went down this frame. Setting m_mouseUp
	/// false makes the next update without a press write the normal texture into the hover slots.
	/// </summary>
	public virtual object overState
	{
		set
		{
			object source = value;
			if (!(source is string))
			{
				source = RuntimeServices.Coerce(source, typeof(string));
			}
			Texture2D v = loadImage((string)source);
			m_mouseUp = false;
			m_overTexture = v;
			if (Input.GetMouseButtonDown(0))
			{
				m_style.onHover.background = v;
				m_style.hover.background = v;
			}
		}
	}

	public virtual object downState
	{
		set
		{
			object source = value;
			if (!(source is string))
			{
				source = RuntimeServices.Coerce(source, typeof(string));
			}
			Texture2D v = loadImage((string)source);
			m_style.onActive.background = v;
			m_style.active.background = v;
		}
	}

	public virtual void setNormalState(Texture2D value)
	{
		m_style.onNormal.background = value;
		m_style.normal.background = value;
	}

	/// <summary>
	/// update calls this to swap the hover slots, so a texture passed in directly is replaced at
	/// update's next swap.
	/// </summary>
	public virtual void setOverState(Texture2D value)
	{
		m_style.onHover.background = value;
		m_style.hover.background = value;
	}

	public virtual void setDownState(Texture2D value)
	{
		m_style.onActive.background = value;
		m_style.active.background = value;
	}

	public virtual UnityScript.Lang.Array callbacks
	{
		get
		{
			return m_callbacks;
		}
	}

	/// <summary>
	/// The lists are emptied in place, so an array already returned by getCallbacks or callbacks
	/// also becomes empty.
	/// </summary>
	public virtual void wipeCallbacks()
	{
		while (0 < m_callbacks.length)
		{
			m_callbacks.pop();
		}
		while (0 < m_holdCallbacks.length)
		{
			m_holdCallbacks.pop();
		}
		while (0 < m_swipeUpCallbacks.length)
		{
			m_swipeUpCallbacks.pop();
		}
	}

	public override void dispose()
	{
		dispose(false);
	}

	/// <summary>
	/// Only a deep dispose queues the textures in m_resourceList for unloading; a shallow one
	/// leaves them loaded.
	/// </summary>
	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_callbacks.Clear();
		m_callbacks = null;
		if (p_deep)
		{
			foreach (Texture2D item in m_resourceList.Keys)
			{
				UIContainer.s_unloadResources[item] = m_resourceList[item];
			}
		}
		m_style = null;
	}

	public virtual float time
	{
		get
		{
			return m_time;
		}
	}

	/// <summary>
	/// Reading the style has a side effect: it puts the over texture into the hover slots and
	/// clears m_mouseUp, so the next update without a press restores the normal texture. Assigning
	/// a style takes the over and normal textures from its onHover and onNormal backgrounds.
	/// </summary>
	public virtual GUIStyle style
	{
		get
		{
			setOverState(m_overTexture);
			m_mouseUp = false;
			return m_style;
		}
		set
		{
			m_mouseUp = false;
			m_style = value;
			m_overTexture = m_style.onHover.background;
			m_normalTexture = m_style.onNormal.background;
		}
	}

	public virtual string sound
	{
		get
		{
			return m_clickSound;
		}
		set
		{
			m_clickSound = value;
		}
	}
}
