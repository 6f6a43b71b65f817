/*
 * Builds the bottom navigation bar from a layout file, with six configurable buttons, a home
 * button, a profile panel with its ticker, and two notice badges. Screens wire each button through
 * setButtonN, which binds a small handler object carrying that button's screen target. Integer
 * targets go through gotoScreen, while string targets are posted to the game with handleMessage.
 * slideIn and slideOut tween the profile panel from above and the bottom bar from below, and
 * onScreen turns true only when the slide-in completion callback fires. update forwards to the
 * profile panel so its counters refresh each frame.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using MiniJSON;
using UnityEngine;

[Serializable]
public class NavigationBarBottom : UIContainer
{
	private bool m_onScreen;

	private UIButton m_button1;

	private UIButton m_button2;

	private UIButton m_button3;

	private UIButton m_button4;

	private UIButton m_button5;

	private UIButton m_button6;

	private UIButton m_home;

	private ProfileViewV2 m_profileView;

	private TickerBar m_ticker;

	private Game m_game;

	private UIContainer m_profileRoot;

	private UIContainer m_bottomRoot;

	private UIImage m_newMessage;

	private UIImage m_newAssistant;

	public NavigationBarBottom(Game p_game)
		: base(true)
	{
		m_onScreen = true;
		m_game = p_game;
		name = "navigationBarBottom";
		parseFile("UIData/NavigationBarBottom");
		// Setup must follow parseFile because every getView lookup depends on the views the layout
		// creates.
		this._setupLocal();
		this._addListener();
	}

	private void _setupLocal()
	{
		Debug.Log("NavigationBarBottom");
		m_button1 = getView("Button1") as UIButton;
		m_button2 = getView("Button2") as UIButton;
		m_button3 = getView("Button3") as UIButton;
		m_button4 = getView("Button4") as UIButton;
		m_button5 = getView("Button5") as UIButton;
		m_button6 = getView("Button6") as UIButton;
		m_home = getView("homeButton") as UIButton;
		TickerBar p_ticker = new TickerBar();
		m_ticker = p_ticker;
		// The ticker is created here and handed to the profile view, which places it; the same
		// instance is exposed through the ticker property.
		m_profileView = new ProfileViewV2(m_game, m_ticker);
		m_profileRoot = getView("profileRootV2") as UIContainer;
		m_profileRoot.addElement(m_profileView);
		m_bottomRoot = getView("bottom") as UIContainer;
		m_newMessage = getView("newMessage") as UIImage;
		m_newAssistant = getView("newAssistant") as UIImage;
	}

	private void _addListener()
	{
	}

	public override void dispose()
	{
		// After base disposal, the profile references and the game are dropped; update
		// dereferences m_profileView, so it cannot run after this.
		base.dispose();
		m_profileView = null;
		m_profileRoot = null;
		m_game = null;
	}

	private void gotoScreen(int p_screen)
	{
		// Screen 0 means no navigation: the click does nothing and the current screen is not
		// wiped.
		if (p_screen != 0)
		{
			m_game.getUI().wipeCurrent();
			m_game.getUI().showScreen(p_screen);
		}
	}

	public virtual void setButton1(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button1);
	}

	public virtual void setButton2(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button2);
	}

	public virtual void setButton3(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button3);
	}

	public virtual void setButton4(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button4);
	}

	public virtual void setButton5(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button5);
	}

	public virtual void setButton6(string p_text, bool p_selected, int p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button6);
	}

	public virtual void setButton1(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button1);
	}

	public virtual void setButton2(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button2);
	}

	public virtual void setButton3(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button3);
	}

	public virtual void setButton4(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button4);
	}

	public virtual void setButton5(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button5);
	}

	public virtual void setButton6(string p_text, bool p_selected, string p_screen, bool p_brightText)
	{
		setButton(p_text, p_selected, p_screen, p_brightText, m_button6);
	}

	/// <summary>
	/// Shared body of the integer setButtonN overloads. Existing callbacks are always wiped first,
	/// so a selected button ends with no click handler at all, not a stale one from an earlier
	/// setup.
	/// </summary>
	public virtual void setButton(string p_text, bool p_selected, int p_screen, bool p_brightText, UIButton p_setButton)
	{
		// A fresh context per call captures this button's screen value, so each handler keeps its
		// own target.
		IntScreenContext context = new IntScreenContext();
		context.screen = p_screen;
		p_setButton.wipeCallbacks();
		if (!p_selected)
		{
			p_setButton.addClickCallback(new ClickCallable<UIButton>(new IntScreenHandler(this, context).Invoke));
		}
	}

	/// <summary>
	/// String-target counterpart: clicks post the string to the game through handleMessage with
	/// code 0 instead of calling gotoScreen.
	/// </summary>
	public virtual void setButton(string p_text, bool p_selected, string p_screen, bool p_brightText, UIButton p_setButton)
	{
		StringScreenContext context = new StringScreenContext();
		context.screen = p_screen;
		p_setButton.wipeCallbacks();
		if (!p_selected)
		{
			p_setButton.addClickCallback(new ClickCallable<UIButton>(new StringScreenHandler(this, context).Invoke));
		}
	}

	/// <summary>
	/// Unlike setButton, the home handler is added with no selected-state check.
	/// </summary>
	public virtual void setHomeButton(string p_screen)
	{
		HomeScreenContext context = new HomeScreenContext();
		context.screen = p_screen;
		m_home.wipeCallbacks();
		m_home.addClickCallback(new ClickCallable<UIButton>(new HomeScreenHandler(context, this).Invoke));
	}

	public override void update()
	{
		base.update();
		m_profileView.update();
	}

	public virtual void slideIn()
	{
		// Marked off-screen for the whole tween; onSlideIn sets it back when the bottom bar
		// finishes.
		m_onScreen = false;
		// Start positions: the profile panel sits a full simulated screen height above the top,
		// and the bottom bar one screen height below its resting place.
		m_profileRoot.y = UIElement.simulatedScreenHeight * -1;
		m_bottomRoot.y = UIElement.simulatedScreenHeight * 2 - m_bottomRoot.height;
		Hash profileTween = new Hash();
		profileTween.Add("target", TargetVar.Y);
		profileTween.Add("value", 0);
		m_profileRoot.tweenTo(1f, 0f, new Hash[1]
		{
			profileTween
		}, null, 2);
		Hash bottomTween = new Hash();
		bottomTween.Add("target", TargetVar.Y);
		// The resting place puts the bottom bar's lower edge on the bottom of the simulated
		// screen.
		bottomTween.Add("value", UIElement.simulatedScreenHeight - m_bottomRoot.height);
		m_bottomRoot.tweenTo(1f, 0f, new Hash[1]
		{
			bottomTween
		}, new ActionCallable(onSlideIn), 2);
	}

	public virtual void slideOut()
	{
		// Reverse of slideIn: both roots tween back to the off-screen start positions over one
		// second, and m_onScreen stays true until onSlideOut runs at the end of the bottom bar
		// tween.
		Hash profileTween = new Hash();
		profileTween.Add("target", TargetVar.Y);
		profileTween.Add("value", UIElement.simulatedScreenHeight * -1);
		m_profileRoot.tweenTo(1f, 0f, new Hash[1]
		{
			profileTween
		}, null, 1);
		Hash bottomTween = new Hash();
		bottomTween.Add("target", TargetVar.Y);
		bottomTween.Add("value", UIElement.simulatedScreenHeight * 2 - m_bottomRoot.height);
		m_bottomRoot.tweenTo(1f, 0f, new Hash[1]
		{
			bottomTween
		}, new ActionCallable(onSlideOut), 1);
	}

	/// <summary>
	/// Clears handlers on the six numbered buttons only; removeHomeCallbacks clears the home button
	/// separately.
	/// </summary>
	public virtual void removeButtonCallbacks()
	{
		m_button1.wipeCallbacks();
		m_button2.wipeCallbacks();
		m_button3.wipeCallbacks();
		m_button4.wipeCallbacks();
		m_button5.wipeCallbacks();
		m_button6.wipeCallbacks();
	}

	public virtual void removeHomeCallbacks()
	{
		m_home.wipeCallbacks();
	}

	public virtual void disableButtons()
	{
		m_button1.enabled = false;
		m_button2.enabled = false;
		m_button3.enabled = false;
		m_button4.enabled = false;
		m_button5.enabled = false;
		m_button6.enabled = false;
	}

	public virtual void enableButtons()
	{
		m_button1.enabled = true;
		m_button2.enabled = true;
		m_button3.enabled = true;
		m_button4.enabled = true;
		m_button5.enabled = true;
		m_button6.enabled = true;
	}

	private void onSlideOut()
	{
		m_onScreen = false;
	}

	private void onSlideIn()
	{
		m_onScreen = true;
	}

	public virtual void showMessageNotice()
	{
		bool newMessage = PromotionUtil.getNewMessage();
		bool newOffense = PromotionUtil.getNewOffense();
		bool newDefense = PromotionUtil.getNewDefense();
		// The badge shows when any of the message, offense or defense flags is set.
		m_newMessage.visible = newMessage || newOffense || newDefense;
	}

	public virtual void showAssistantNotice()
	{
		m_newAssistant.visible = PromotionUtil.getNewAssistant();
	}

	public virtual ProfileViewV2 profile
	{
		get
		{
			return m_profileView;
		}
	}

	public virtual TickerBar ticker
	{
		get
		{
			return m_ticker;
		}
	}

	public virtual bool onScreen
	{
		get
		{
			return m_onScreen;
		}
	}
	
	[Serializable]
	internal class IntScreenContext
	{
		internal int screen;
	}

	[Serializable]
	internal class StringScreenContext
	{
		internal string screen;
	}

	[Serializable]
	internal class HomeScreenContext
	{
		internal string screen;
	}

	/// <summary>
	/// Click handler that passes the integer stored in its context to the owner's gotoScreen.
	/// </summary>
	[Serializable]
	internal class IntScreenHandler
	{
		internal NavigationBarBottom owner;

		internal IntScreenContext context;

		public IntScreenHandler(NavigationBarBottom p_owner, IntScreenContext p_context)
		{
			owner = p_owner;
			context = p_context;
		}

		public void Invoke(UIButton p_button)
		{
			owner.gotoScreen(context.screen);
		}
	}
	
	[Serializable]
	internal class StringScreenHandler
	{
		internal NavigationBarBottom owner;

		internal StringScreenContext context;

		public StringScreenHandler(NavigationBarBottom p_owner, StringScreenContext p_context)
		{
			owner = p_owner;
			context = p_context;
		}

		public void Invoke(UIButton p_button)
		{
			owner.m_game.handleMessage(0, context.screen);
		}
	}
	
	[Serializable]
	internal class HomeScreenHandler
	{
		internal HomeScreenContext context;

		internal NavigationBarBottom owner;

		public HomeScreenHandler(HomeScreenContext p_context, NavigationBarBottom p_owner)
		{
			context = p_context;
			owner = p_owner;
		}

		public void Invoke(UIButton p_button)
		{
			owner.m_game.handleMessage(0, context.screen);
		}
	}
}
