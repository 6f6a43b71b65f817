/*
 * Builds the game's whole UI tree out of child containers: an under layer holding a moving
 * background, a current layer for screens, an over layer for bars and gesture input, an error
 * layer and a cover layer. Each install helper creates its layer only when its field is null. The
 * install*UI and fade*MatchUI methods first call disposeCurrentUI and then reinstall layers in a
 * fixed order, so the order of addElement calls sets the child order. Screens come from
 * UIScreenFactory by int id, are shifted right by s_fixedX / s_screenXFactor, and are added to the
 * current or over layer; lookups scan those layers by child name. Many methods use m_currentLayer
 * or m_overLayer directly, so a preconfiguration method must run first.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

using UnityScript.Lang;
using System;
using System.Collections.Generic;

[System.Serializable]
//	Handles the management of UI at the highest level
//	Combines all UI under it
public class UILayer : UIContainer
{
	/// <summary>
	/// Screen ids (UIScreenFactory) by screen; the two store ones are store categories.
	/// </summary>
	public enum ScreenName
	{
		/// <summary>
		/// These are plain int values, and several equal UIScreenFactory ids: CreateTeamScreen 3 is
		/// CREATE_TEAM and StoreScreen 29 is STORE_SCREEN, so casting one to int gives an id that
		/// showScreen accepts. CoinStoreScreen and StadiumScreen share 11, which getScreen maps to
		/// a StadiumScreen.
		/// </summary>
		CreateTeamScreen = 3,
		ErrorPopup = 7,
		DiamondStoreScreen = 10,
		CoinStoreScreen = 11,
		StadiumScreen = 11,
		SeasonScreen = 12,
		PVPStartScreen = 13,
		ManageTeamScreen = 15,
		MatchRewardScreen = 21,
		LetterScreen = 24,
		RankingScreen = 26,
		StrategyScreen = 27,
		StoreScreen = 29,
		WorldScreen = 35,
		PVPSearchScreen = 36,
		PersonalInfoScreen = 39,
		CompareTeamScreen = 43,
		SellScreen = 51,
		PlayerInfoScreen = 52,
		EquipmentScreen = 54,
		TrainPlayerScreen = 56,
		EvolvePlayerScreen = 57,
		FansInfoScreen = 59,
		GoldCupScreen = 61
	}

	/// <summary>
	/// Last seen device orientation as an int. It starts at 0, so the first update with a nonzero
	/// orientation also triggers a resize.
	/// </summary>
	private		int							m_orientation;
	private		Game						m_game;
	
	private		UIContainer					m_underLayer;
	private		UIContainer					m_currentLayer; //  current layer contains screens that are only used once.
	private		UIContainer					m_overLayer;  //  This is typically just for the nav bars
	private		UIContainer					m_errorLayer;
	/// <summary>
	/// Holds the popups made by addErrorPopup. It is created in the constructor because that method
	/// pushes into it without a check.
	/// </summary>
	private		UnityScript.Lang.Array				m_errorPopups;
	
	
	private		MovingBackground			m_background;
	private		CoverLayer					m_cover;
	
	public		UILayer(Game p_game):base(true)
	{
		name								= "uilayer";

		m_game								= p_game;
		
		m_errorPopups						= new UnityScript.Lang.Array();
		
		name								= "uilayer";
	}
	
	/// <summary>
	/// Adds the background to the under layer before init and before the under layer joins this
	/// container.
	/// </summary>
	private void		installUnderLayer()
	{
		if (null == m_underLayer)
		{
			 m_underLayer					= new UIContainer(true);
			 m_background					= new MovingBackground(true);
			m_underLayer.addElement(m_background);
			 m_underLayer.init();
			addElement(m_underLayer);
			 m_underLayer.name				= "underLayer";
		}
	}
	
	private	void 		installCurrentLayer()
	{
		if (null == m_currentLayer)		
		{
			 m_currentLayer					= new UIContainer(true);
			 m_currentLayer.init();
			addElement(m_currentLayer);
			 m_currentLayer.name			= "middle layer";
		}
	}
	
	/// <summary>
	/// Unlike the other layers, the cover is not given an init call here. Each preconfiguration
	/// that installs it does so after the other layers.
	/// </summary>
	private void		installCoverLayer()
	{
		if (null == m_cover)
		{
			 m_cover						= new CoverLayer(true, UIElement.s_fixedX);
			addElement(m_cover);
		}
	}
	
	private	void		installOverLayer()
	{
		if (null == m_overLayer)
		{
			 m_overLayer					= new UIContainer(true);
			 m_overLayer.init();
			addElement(m_overLayer);
			 m_overLayer.name				= "over layer";
		}
	}
	
	/// <summary>
	/// In the shown code, only the errorLayer getter calls this, so the layer exists only once
	/// something asks for it.
	/// </summary>
	private	void		installErrorLayer()
	{
		if (null == m_errorLayer)
		{
			 m_errorLayer					= new UIContainer(true);
			 m_errorLayer.init();
			addElement(m_errorLayer);
		}
	}
	
	
	
	//  Screen preconfiguration
	
	public	virtual		void		installLoadingUI()
	{
		// After this method, only the current and cover layers exist; the under and over layers
		// stay null.
		disposeCurrentUI();
		this.installCurrentLayer();
		showScreen(UIScreenFactory.SPLASH);
		installCoverLayer();
	}
	
	public	virtual		void		installLandingUI()
	{
		disposeCurrentUI();
		installUnderLayer();
		installCurrentLayer();
		installOverLayer();
		
		// A first login without createTeamWhenFirstLogin set goes to team creation. Otherwise a
		// StadiumScreen is built directly, its two notices are shown, and it gets the same x shift
		// that showScreen applies.
		if(m_game.user.isFirstLogin() && !((User)m_game.user).createTeamWhenFirstLogin)
		{
			showScreen(UIScreenFactory.CREATE_TEAM);
		}
		else
		{
			//  Create and position the screen
			StadiumScreen st                = new StadiumScreen(m_game);
			st.showMessageNotice();
			st.showAssistantNotice();
			st.x                            += UIElement.s_fixedX / UIElement.s_screenXFactor;
			
			m_currentLayer.addElement(st);
		}
		
		installCoverLayer();
	}
	
	public	virtual	void	installNavibar()
	{
		bool hasNav                         = false;
		// Scans the whole over layer for a child named "navigationBarBottom" and adds a bar only
		// if none is found. The over layer must already be installed.
		for (int i = 0; i < m_overLayer.numChildren; i++)
		{
			UIContainer temp				= m_overLayer.getChildAt(i);
			if (temp.name == "navigationBarBottom")
			{
				hasNav						= true;
			}
		}
		if (!hasNav)
		{
			NavigationBarBottom nav			= new NavigationBarBottom(m_game);
			nav.x							+= UIElement.s_fixedX / UIElement.s_screenXFactor;
			m_overLayer.addElement(nav);
		}
	}

	//  Screen preconfiguration

	public	virtual		void		installCreateTeamUI()
	{
		disposeCurrentUI();
		installUnderLayer();
		installCurrentLayer();
		installOverLayer();
		installCoverLayer();
		
		showScreen(UIScreenFactory.CREATE_TEAM);
	}

	public	virtual		void		fadeInMatchUI()
	{
		disposeCurrentUI();
		installUnderLayer();
		installCurrentLayer();
		installOverLayer();
		
		float tFadeIn                   = 0.25f;
		// Tweens the under layer from its current alpha to 0 over 0.25, fading the background
		// away. No cover layer is installed on this path.
		m_underLayer.tweenTo(tFadeIn, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.alpha},{"value", 0f}}}), null, 0);
	}
		
		
	public	virtual		void		fadeOutMatchUI()
	{
		disposeCurrentUI();
		installUnderLayer();
		installCurrentLayer();
		installOverLayer();
		
		float tFadeIn                   = 0.25f;
		// Alpha is forced to 0 first, so the tween always runs from fully transparent up to 1.
		m_underLayer.alpha				= 0;
		m_underLayer.tweenTo(tFadeIn, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.alpha},{"value", 1f}}}), null, 0);
		
		installCoverLayer();
	}


	public	virtual		void		disposeCurrentUI()
	{
		// Each piece is disposed and its field nulled, so the next install call builds a fresh
		// one. The background is disposed before the under layer that holds it.
		if (null != m_background)
		{
			m_background.dispose();
			m_background					= null;
		}
		if (null != m_cover)
		{	
			m_cover.dispose();
			m_cover							= null;
		}
		if (null != m_underLayer)
		{	
			m_underLayer.dispose();
			m_underLayer					= null;
		}
		if (null != m_currentLayer)
		{
			m_currentLayer.dispose();
			m_currentLayer					= null;
		}
		if (null != m_overLayer)
		{
			m_overLayer.dispose();
			m_overLayer						= null;
		}
		if (null != m_errorLayer)
		{
			m_errorLayer.dispose();
			m_errorLayer					= null;
		}
	}
	
	public	virtual		void		wipeCurrent()
	{
		int len							= m_currentLayer.numChildren;
		// Walks from the last child down, so the indexes still to visit stay valid even if
		// disposing a child removes it from the layer.
		for (int i = len - 1; i >= 0; i--)
		{
			m_currentLayer.getChildAt(i).dispose();
		}
	}
	
	public	virtual		void		wipeOver()
	{
		for (int i = m_overLayer.numChildren - 1; i >= 0; i--)
		{
			m_overLayer.getChildAt(i).dispose();
		}
	}
	
	
	public virtual object		hideUpper
	{
		set
		{
			// This property has only a setter. A truthy value hides the layer and a false one
			// shows it; a null layer is ignored.
			if (null != m_overLayer) m_overLayer.visible				= !RuntimeServices.ToBool(value);
		}
	}
	
	public virtual object		hideCurrent
	{
		set
		{
			if (null != m_currentLayer) m_currentLayer.visible			= !RuntimeServices.ToBool(value);
		}
	}

	private void		hideAndWipe()
	{
		wipeCurrent();
		// Leaves the layer transparent. showScreen copies this alpha to new screens, so they stay
		// invisible until fadeIn or resetAlpha runs.
		m_currentLayer.alpha			= 0;
	}
	
	//  Screen instantiation
	
	public	virtual		UIContainer showScreen(int p_class)
	{   
		//  acquire the screen
		UIContainer window				= UIScreenFactory.getScreen(p_class, m_game);
		// A new screen takes the current layer's alpha, so a screen shown while the layer is faded
		// matches it.
		window.setChildAlpha(m_currentLayer.alpha);
		window.x						+= UIElement.s_fixedX / UIElement.s_screenXFactor;
        
        //  add to current layer
		m_currentLayer.addElement(window);
		
		return window;
	}
	
	//  Screen instantiation
	
	public	virtual		UIContainer showScreenOver(int p_class)
	{
		// Unlike showScreen, this method copies no alpha from the over layer.
		UIContainer window				= UIScreenFactory.getScreen(p_class, m_game);
		window.x						+= UIElement.s_fixedX / UIElement.s_screenXFactor;
		m_overLayer.addElement(window);
		
		return window;
	}
	
	public	virtual		void		showTrainingUI()
	{
		//  add all sorts of views for training here
		
		m_currentLayer.addElement(new ActionTagLayer(m_game));
		// Single training adds the circle tags and training balls; any other training gets the
		// match training header instead. init runs once, after all children are added.
		if(m_game.getMatch().isSingleTraining())
		{
			m_currentLayer.addElement(new CircleTagLayer(m_game));
			m_currentLayer.addElement(new TrainingBalls(m_game));
		}
		else
		{
			m_currentLayer.addElement(new MatchTrainingHeader(m_game));
		}
		m_currentLayer.addElement(new BoostButton(m_game));
		m_currentLayer.addElement(new MatchOption(m_game));
		m_currentLayer.init();
	}
	public	virtual		void		showMatchUI()
	{
		float pos                       = UIElement.s_fixedX / UIElement.s_screenXFactor;
		// The gesture layer goes to the over layer and everything else joins the current layer.
		// Only the boost button gets the fixed x shift.
		m_overLayer.addElement(new GestureLayer(m_game));
		m_currentLayer.addElement(new MatchHeader(m_game));
		m_currentLayer.addElement(new MatchOption(m_game));
		m_currentLayer.addElement(new StatsBar(m_game));
		m_currentLayer.addElement(new ActionTagLayer(m_game));
		m_currentLayer.addElement(new MatchFooter(m_game));
		BoostButton boostButton         = new BoostButton(m_game);
		boostButton.x                   += pos;
		m_currentLayer.addElement(boostButton);
		m_currentLayer.init();
	}
	
	    
	public virtual	void		slideOutBoostAndMatchFooter()
	{
		if (null == m_currentLayer) return;
		// Finds the footer and boost button by child name and calls unhide on each; the slideIn
		// method below calls hide on them instead.
		for (int i = 0; i < m_currentLayer.numChildren; i++)
		{
			UIContainer comp            = m_currentLayer.getChildAt(i);
			if (comp.name == "matchFoot")
			{
				(comp as MatchFooter).unhide();
			}
			if(comp.name == "boostButtonRoot")
			{
				(comp as BoostButton).unhide();
			}
		}
	}
	public virtual	void		slideInBoostAndMatchFooter()
	{
		if (null == m_currentLayer) return;
		for (int i = 0; i < m_currentLayer.numChildren; i++)
		{
			UIContainer comp            = m_currentLayer.getChildAt(i);
			if (comp.name == "matchFoot")
			{
				(comp as MatchFooter).hide();
			}
			if(comp.name == "boostButtonRoot")
			{
				(comp as BoostButton).hide();
			}
		}
	}
	 
	public	virtual		void		showMatchIntroWindow()
	{
		showScreen(UIScreenFactory.MATCH_INTRO_WINDOW);
		installCoverLayer();
	}
	public	virtual		void		showMatchHalfTimeWindow()
	{
		showScreen(UIScreenFactory.MATCH_HALF_WINDOW);
	}
	public	virtual		void		showMatchEndWindow()
	{
		showScreen(UIScreenFactory.MATCH_END_WINDOW);
	}
	
	public	virtual		void		showMatchOptionWindow()
	{
		// Shows the option window only if no current-layer child already has that name, so
		// repeated calls add at most one.
		if(null == findScreenByName("MatchOptionWindow"))
			showScreen(UIScreenFactory.MATCH_OPTION_WINDOW);
	}
	
	
	/***********************************
            ERROR STUFF
    ***********************************/
	
	public	virtual		ErrorPopup	addErrorPopup(string p_title, string p_message)
	{
		// Popups join the current layer, not the error layer, and are also kept in m_errorPopups.
		ErrorPopup temp                 = new ErrorPopup(m_game, p_title, p_message);
		m_currentLayer.addElement(temp);
		m_errorPopups.push(temp);
		return temp;
	}
	public	virtual		void		removeErrorPopup(ErrorPopup p_popup)
	{
		// Only removes the popup from the list; it stays in the layer and is not disposed.
		m_errorPopups.Remove(p_popup);
	}
	
	
	//  screen management

	public	virtual		UIContainer			findScreenByName(string p_name)
	{
		if(null == m_currentLayer)
		{
			return null;
		}
		else
		{
			int len                         = m_currentLayer.numChildren;
			// Returns the first child with that name. It returns null if none matches or the layer
			// is absent.
			for (int i = 0; i < len; i++)
			{
				UIContainer screen          = m_currentLayer.getChildAt(i) as UIContainer;
				if (screen.name == p_name) return screen;
			}
			
			return null;
		}
	}

	public	virtual		UIContainer			findOverScreenByName(string p_name)
	{
		if(null == m_overLayer)
		{
			return null;
		}
		else
		{
			int len                         = m_overLayer.numChildren;
			for (int i = 0; i < len; i++)
			{
				UIContainer screen          = m_overLayer.getChildAt(i) as UIContainer;
				if (screen.name == p_name) return screen;
			}
			
			return null;
		}
	}

	public	virtual	UIContainer				currentLayer
	{
		get{return m_currentLayer;}
	}
	
	public	virtual	UIContainer	overLayer
	{
		// Unlike the currentLayer getter, this one installs the over layer on demand.
		get{if (null == m_overLayer) this.installOverLayer();return m_overLayer;}
	}
	
	public	virtual	UIContainer	errorLayer
	{
		get{if (null == m_errorLayer) this.installErrorLayer();return m_errorLayer;}
	}
	
	public	virtual		UIContainer	DEBUGLAYER
	{
		get{return m_currentLayer;}
	}
	
	public override void		update()
	{
		 base.update();
		 // Compares on every update and calls handleResize only when the orientation value
		 // changes.
		 if (m_orientation != (int)Input.deviceOrientation)
		 {
		 	m_orientation				= (int)Input.deviceOrientation;
		 	UIElement.handleResize();
		 }
	}
	
	
	
	public		virtual		NavigationBarBottom		getNavBar2()
	{
		NavigationBarBottom temp		= null;
		if (null == m_overLayer)
		{
			return temp;
		}
		else
		{
			
			// The loop has no break, so if several children match, the last one wins. If none
			// matches, a new bar is added and returned; the method returns null only when the over
			// layer is missing.
			for (int i = 0; i < m_overLayer.numChildren; i++)
			{
				UIContainer foot		= m_overLayer.getChildAt(i);
				if (foot.name == "navigationBarBottom") temp = foot as NavigationBarBottom;
			}
			
			if (null == temp)
			{
				temp						= new NavigationBarBottom(m_game);
				temp.x						+= UIElement.s_fixedX / UIElement.s_screenXFactor;
				m_overLayer.addElement(temp);
			}
			
			return temp;
		}
	}
	
		
	public		virtual		void	fadeOut()
	{
		float tFadeSpeed			= 0.25f;
		if (null != m_currentLayer)
		{
			m_currentLayer.alpha	= 1;
			// Forces alpha to 1 and tweens it to 0 over 0.25. Then hideAndWipe disposes the
			// layer's children and keeps alpha at 0.
			m_currentLayer.tweenTo(tFadeSpeed, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.alpha},{"value", 0f}}}), new ActionCallable(hideAndWipe), 0);
			
		}
	}
	
	public		virtual		void	fadeIn()
	{	
		float tFadeSpeed			= 0.25f;
		if (null != m_currentLayer)
		{	
			m_currentLayer.alpha	= 0;	
			m_currentLayer.tweenTo(tFadeSpeed, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.alpha},{"value", 1f}}}), null, 0);
		}
	}
	
	public		virtual		void	resetAlpha()
	{
		// There is no null check here, so the current layer must already be installed.
		m_currentLayer.alpha		= 1;
	}
	
	
	public		virtual		void	hideMatchUI()
	{
		// Names of the match HUD children. A name that is missing, or whose child is not a
		// MatchHUD, is skipped.
		string[] arr				= new string[] {"matchHead", "matchFoot", "matchOption", "boostButtonRoot", "actionTagLayer"};
		for (int i = 0; i < arr.Length; i++)
		{
			MatchHUD temp			= findScreenByName(arr[i]) as MatchHUD;
			if(null != temp)
			{
				temp.hide();
			}
		}
	}
	
	public		virtual		void	unhideMatchUI()
	{
		string[] arr				= new string[] {"matchHead", "matchFoot", "matchOption", "boostButtonRoot", "actionTagLayer"};
		for (int i = 0; i < arr.Length; i++)
		{
			MatchHUD temp			= findScreenByName(arr[i]) as MatchHUD;
			
			//  special case, need to hide cpu footer and boost button
			if(arr[i] == "matchFoot" || arr[i] == "boostButtonRoot")
			{
				// The footer and boost button come back only when isPControl is false; the other
				// HUD parts are always unhidden.
				if(null != temp && !m_game.getMatch().isPControl)
				{
					temp.unhide();
				}
			}
			else
			{
				if(null != temp)
				{
					temp.unhide();
				}
			}
		}
	}

}
