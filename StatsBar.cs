/*
 * Shows a slide-in panel with one player's points, assists, rebounds, steals, blocks, name,
 * position and team logo during a match. Each update polls the ball. When the ball is falling and
 * no slide is under way, the ball owner's stats are written into the labels and a chain of tweens
 * starts: slide in, wait, slide out, then clear m_canSlide. That flag is the state shared between
 * update and the tween callbacks, so a new slide can start only after slideFinish has run. The
 * constructor loads the layout and fetches its views before any update fills them.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;

using UnityScript.Lang;
using System;

[System.Serializable]
public class StatsBar : UIContainer
{
	private	UILabel						m_points;
	private	UILabel						m_assists;
	private	UILabel						m_rebounds;
	private	UILabel						m_steals;
	private	UILabel						m_blocks;
	private	UILabel						m_name;
	private	UILabel						m_position;
	private	UIImage						m_logo;
	private	Game						m_game;
	private	Ball						m_ball;
	private	Player						m_currPlayer;
	private bool						m_active				= true;
	/// <summary>
	/// True from the moment a player's stats are loaded until slideFinish runs, which stops update
	/// from restarting the sequence mid-slide.
	/// </summary>
	private	bool						m_canSlide;
	private	float						m_time					= 20;
	private	float						m_elapsed;
	private	float						TOTAL_TIME				= 10;
	/// <summary>
	/// With TOTAL_TIME at 10, the constructor sets these three to 1.5, 8.5 and 10.
	/// </summary>
	private	float						SLIDE_IN_PERCENT;
	private	float						SLIDE_WAIT_PERCENT;
	private	float						SLIDE_OUT_PERCENT;
	
	public		StatsBar(Game p_game):base(true)
	{
		SLIDE_IN_PERCENT					= TOTAL_TIME * 0.15f;
		SLIDE_WAIT_PERCENT					= TOTAL_TIME * 0.85f;
		SLIDE_OUT_PERCENT					= TOTAL_TIME * 1;
		
		//  initialize stuff
		m_game								= p_game;
		m_ball								= m_game.getMatch().ball;
		
		parseFile("UIData/StatsBar");
		// Places the bar one bar-width past the right edge of the simulated screen, so it stays
		// off screen until slideIn moves it.
		x                                   = UIElement.simulatedScreenWidth + this.width;
		// _setup fetches child views by name, so it runs after parseFile has loaded the layout.
		_setup();
		
		refreshPosition();
	}
	
	public override void render()
	{
		base.render();
	}
	public override void update()
	{
		base.update();
		// If the owner is null, changeStats and slideIn both return early and m_canSlide stays
		// false, so the check repeats on the next update.
		if (m_ball.isFalling() && !m_canSlide)
		{
			changePlayer(m_ball.owner);
			this.slideIn();
		}
	}
	
	
	
	private	void		slideIn()
	{
		if (null == m_currPlayer) return; 
		m_canSlide							= true;
		// Moves x so the bar's right edge meets the simulated screen edge, shifted by the fixed
		// offset. For example, screen 960, width 300 and offset 0 give 660.
		tweenTo(1.25f, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.X},{"value", UIElement.simulatedScreenWidth - this.width + (UIElement.s_fixedX / UIElement.s_screenXFactor)}}}), new ActionCallable(slideWait), 2);
	}
	private	void		slideWait()
	{
		// This tween has no target properties, so it only waits before its callback calls
		// slideOut.
		tweenTo(0, 3, new UnityScript.Lang.Array(), new ActionCallable(slideOut), 0);
	}
	private	void		slideOut()
	{
		// Moves the bar back past the right edge, plus the same fixed offset used when sliding in.
		tweenTo(1.5f, 0, new UnityScript.Lang.Array(new object[]{new Hash{
			{"target",	TargetVar.X},{"value", UIElement.simulatedScreenWidth + (UIElement.s_fixedX / UIElement.s_screenXFactor)}}}), new ActionCallable(slideFinish), 2);
	}
	private	void		slideFinish()
	{
		// Reopens the guard so the next falling ball can bring the bar back.
		m_canSlide							= false;
	}
	
	public	override	void		fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
	}
	
	
	public	virtual		void		changePlayer(Player p_player)
	{
		m_currPlayer = p_player;
		changeStats();
	}
	public	virtual		object		active
	{
		// Takes a boxed value, as UnityScript callers pass it, and unboxes it to a bool.
		set	{m_active	= RuntimeServices.UnboxBoolean(value);}
	}
	
	public	override	void		dispose()
	{
		base.dispose();
		//  null everything                  
		m_points                            = null;
		m_assists                           = null;
		m_rebounds                          = null;
		m_steals                            = null;
		m_blocks                            = null;
		m_name                              = null;
		m_position                          = null;
		m_game                              = null;
		m_ball                              = null;
		m_currPlayer                        = null;
	}
	
	
	private	void		changeStats()
	{
		//  Null Check
		if (m_currPlayer == null) return;
		
		//  Local Vars      
		int spaceIndex   = m_currPlayer.playerName.IndexOf(" ") + 1;
		
		string m_firstInitial = m_currPlayer.playerName.Substring(0,1);
		string m_lastName = m_currPlayer.playerName.Substring(spaceIndex);
		
		m_points.text						= ""+ m_currPlayer.statistics.points;
		m_assists.text						= ""+ m_currPlayer.statistics.assists;
		// The rebound count shown is offensive plus defensive rebounds.
		m_rebounds.text						= ""+ (m_currPlayer.statistics.offensiveRebounds + m_currPlayer.statistics.defensiveRebounds);
		m_steals.text						= ""+ m_currPlayer.statistics.steals;
		m_blocks.text						= ""+ m_currPlayer.statistics.blocks;
		m_name.text							= m_lastName.ToLower();
				
		int pos                             = m_currPlayer.vo.expertPosition;
		// Codes 1 to 5 each pick one of the five localized position strings; any other value
		// leaves the previous position text in place.
		switch (pos)
		{
			case 1:
				m_position.text				= Localization.getString(Localization.TXT_POSITION_PG);
				break;
			case 2:
				m_position.text				= Localization.getString(Localization.TXT_POSITION_SG);
				break;
			case 3:
				m_position.text				= Localization.getString(Localization.TXT_POSITION_SF);
				break;
			case 4:
				m_position.text				= Localization.getString(Localization.TXT_POSITION_PF);
				break;
			case 5:
				m_position.text				= Localization.getString(Localization.TXT_POSITION_C);
				break;
		}
		
		// Builds the image path from the team's logo id; for example, id 7 gives "Logo/a7".
		string teamId						= "Logo/a"+ m_currPlayer.team.vo.logoId;
		m_logo.image						= teamId;
		
		// Restarts the timing values and marks a slide as under way.
		m_time                              = Time.time;
		m_elapsed                           = 0;
		m_canSlide                          = true;
	}
	
	
	private		void		_setup()
	{
		// The as casts give null if a named view is missing or has another type.
		m_points							= getView("pointsValue") as UILabel;
		m_assists							= getView("assistsValue") as UILabel;
		m_rebounds							= getView("reboundsValue") as UILabel;
		m_steals							= getView("stealsValue") as UILabel;
		m_blocks							= getView("blocksValue") as UILabel;
		m_name								= getView("playerName") as UILabel;
		m_position							= getView("playerPosition") as UILabel;
		m_logo								= getView("logo") as UIImage;
		// m_active starts from whether the match is in game.
		m_active							= m_game.getMatch().isInGame();
	}

}
