/*
 * Turns mouse events over the button's rect into click callbacks. A click counts only when
 * mouse-down and mouse-up both land on the same button, tracked by the static s_currButton that
 * all buttons share. update records the click, and the next render runs every callback in order
 * with the button as argument, then clears the click.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class VisualButton : UIWindow
{
	protected Array m_callbacks;
	protected bool m_clicked;
	protected bool m_mouseUp;
	
	[System.NonSerialized]
	public static VisualButton s_currButton = null; 
	
	public VisualButton() : this(true)
	{
	}

	public VisualButton( bool p_init ) : base()
	{
		m_callbacks = new Array();
		
		m_mouseUp = true;
	}
	
	public override void update()
	{
		base.update();
		
		if( visible )
		{
			Event evt = Event.current;
			if( null == evt )
				return;
			
			Vector2 mp = evt.mousePosition;
			
			if( !m_mouseUp && ( !Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) ) )
				m_mouseUp = true;
			
			if( Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) )
				m_mouseUp = false;
				
			if( evt.isMouse )
			{
				if( !m_mouseUp && ( !Input.GetMouseButtonDown(0) && !Input.GetMouseButton(0) ) )
					m_mouseUp = true;
					
				if( UnityEngine.EventType.mouseDown == evt.type )
					m_mouseUp = false;	
			}
			
			if( rect.Contains(mp) )
			{
				if( evt.isMouse )
				{
					if( UnityEngine.EventType.mouseDown == evt.type )
					{
						s_currButton = this;
					}
					if( UnityEngine.EventType.mouseUp == evt.type )
					{	
						// A press that began on another button, or outside every button, does not
						// click this one.
						if( Equals( s_currButton ) )
						{
							m_clicked = true;
							s_currButton = null;
						}
					}
				}
			}
		}
	}
	
	public override void render()
	{
		if( visible )
		{
			base.render();
			
			// A disabled button discards a pending click without running callbacks.
			if( !m_enabled )
			{
				m_clicked = false;
			}
			else if( m_clicked )
			{
				// Length is read once, so callbacks added during the loop wait until the next
				// click.
				int length = m_callbacks.length;

				for( int i = 0; i < length; i++ )
				{
					if( null != m_callbacks )
					{
						Boo.Lang.ICallable m_callback = m_callbacks[i] as Boo.Lang.ICallable;
						m_callback.Call(new object[]{this});
					}
				}
				
				m_clicked = false;
			}
		}
	}
	
	public override void fromJSON( Hashtable p_obj, bool p_isChild )
	{
		base.fromJSON(p_obj, p_isChild);
		// Buttons loaded from data start enabled, whatever the base class read.
		m_enabled = true;
	}
	
	public virtual void addClickCallback( Boo.Lang.ICallable p_function )
	{
		m_callbacks.push(p_function);
	}
	
	public virtual void addClickCallback( System.Delegate p_function )
	{
		addClickCallback( new CallableDelegate(p_function) );
	}
	
	public virtual Array getCallbacks()
	{
		return m_callbacks;
	}
	
	public virtual Array callbacks
	{
		get { return m_callbacks; }
	}
	
	public virtual void wipeCallbacks()
	{
		while( m_callbacks.length > 0 )
		{
			m_callbacks.pop();
		}
	}
	
	public override void dispose()
	{
		dispose(false);
	}
	
	/// <summary>
	/// After disposal the list is null, so adding a callback would throw.
	/// </summary>
	public override void dispose( bool p_deep )
	{
		base.dispose(p_deep);
		
		m_callbacks.Clear();
		m_callbacks = null;
	}
}
