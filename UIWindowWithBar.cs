using System;
using System.Collections;
using Boo.Lang;

/// <summary>
/// A screen with the top bar of the game: a return button ("returnButton") and a close button
/// ("closeButton"). Each runs the callbacks added for it, or goes back to the landing screen when
/// none were added. The bar comes from UIData/WindowBar, added to the screen's own children unless
/// a subclass brings its own bar (m_doFromJson false).
/// </summary>
[Serializable]
public class UIWindowWithBar : UIWindow
{
	public delegate void ReturnCallback();

	protected Game m_game;
	protected bool m_doFromJson;
	protected bool m_showPolish;
	protected UnityScript.Lang.Array m_returnCallbacks;
	protected UnityScript.Lang.Array m_closeCallbacks;

	public UIWindowWithBar(Game p_game)
	{
		m_game = p_game;
		m_doFromJson = true;
		m_showPolish = true;
		m_returnCallbacks = new UnityScript.Lang.Array();
		m_closeCallbacks = new UnityScript.Lang.Array();
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		if (m_doFromJson)
		{
			Hashtable bar = UIContainer.loadFile("UIData/WindowBar");
			ArrayList kids = p_obj["children"] as ArrayList;
			if (null == kids)
			{
				kids = new ArrayList();
				p_obj["children"] = kids;
			}
			if (null != bar && !kids.Contains(bar))
			{
				kids.Add(bar);
			}
		}
		base.fromJSON(p_obj, p_isChild);
		showPolish = m_showPolish;
		UIButton returnButton = getView("returnButton") as UIButton;
		if (null != returnButton)
		{
			returnButton.addClickCallback(new UICallable(new Action<UIButton>(onReturn)));
		}
		UIButton closeButton = getView("closeButton") as UIButton;
		if (null != closeButton)
		{
			closeButton.addClickCallback(new UICallable(new Action<UIButton>(onClose)));
		}
	}

	/// <summary>
	/// Whether the bar's gloss ("polish") shows; popups turn it off.
	/// </summary>
	public virtual bool showPolish
	{
		get { return m_showPolish; }
		set
		{
			m_showPolish = value;
			UIContainer polish = getView("polish");
			if (null != polish)
			{
				polish.visible = value;
			}
		}
	}

	public virtual void addReturnCallback(ICallable p_callback)
	{
		m_returnCallbacks.push(p_callback);
	}

	/// <summary>
	/// Takes a method passed by name; an object rather than a Delegate, so that a null callback
	/// still picks the ICallable overload.
	/// </summary>
	public virtual void addReturnCallback(object p_callback)
	{
		addReturnCallback(new CallableDelegate((Delegate)p_callback));
	}

	public virtual void addCloseCallback(ICallable p_callback)
	{
		m_closeCallbacks.push(p_callback);
	}

	public virtual void addCloseCallback(object p_callback)
	{
		addCloseCallback(new CallableDelegate((Delegate)p_callback));
	}

	private void onReturn(UIButton p_button)
	{
		runCallbacks(m_returnCallbacks, p_button);
	}

	private void onClose(UIButton p_button)
	{
		runCallbacks(m_closeCallbacks, p_button);
	}

	private void runCallbacks(UnityScript.Lang.Array p_callbacks, UIButton p_button)
	{
		if (null == p_callbacks || 0 == p_callbacks.length)
		{
			toLanding();
			return;
		}
		object[] callbacks = new object[p_callbacks.length];
		((ICollection)p_callbacks).CopyTo(callbacks, 0);
		for (int i = 0; i < callbacks.Length; i++)
		{
			ICallable callback = callbacks[i] as ICallable;
			if (null != callback)
			{
				callback.Call(new object[] { p_button });
			}
		}
	}

	/// <summary>
	/// Back to the landing (stadium) screen.
	/// </summary>
	public virtual void toLanding()
	{
		m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.GOTO_MAINMENU);
	}

	public override void dispose()
	{
		dispose(false);
	}

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_returnCallbacks = null;
		m_closeCallbacks = null;
	}
}
