using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A label that a tap opens for typing: the device's text input (TextInputHelper) opens with the
/// current text, and the text typed there replaces it when the device hands it back. In a layout,
/// "maxLength" caps the length (20 by default).
/// </summary>
[Serializable]
public class UITextInput : UILabel
{
	protected int m_maxLength;
	protected string m_token;
	protected bool m_pressed;

	public UITextInput()
	{
		m_maxLength = 20;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		if (null != p_obj["maxLength"])
		{
			m_maxLength = (int)toFloat(p_obj["maxLength"]);
		}
	}

	/// <summary>
	/// True while the device's text input is open for this field.
	/// </summary>
	public virtual bool editing
	{
		get { return null != m_token; }
	}

	public override void update()
	{
		base.update();
		if (null != m_token && null != TextInputHelper.contentTable[m_token])
		{
			text = TextInputHelper.getContent(m_token);
			m_token = null;
		}
		Event e = Event.current;
		if (null == e || !m_visible || !m_enabled || !e.isMouse)
		{
			return;
		}
		if (rect.Contains(e.mousePosition))
		{
			if (EventType.MouseDown == e.type)
			{
				e.type = EventType.Used;
				m_pressed = true;
			}
			else if (EventType.MouseUp == e.type && m_pressed)
			{
				e.type = EventType.Used;
				m_pressed = false;
				m_token = TextInputHelper.openTextInput(m_text, m_maxLength);
			}
		}
		else if (EventType.MouseUp == e.type)
		{
			m_pressed = false;
		}
	}
}
