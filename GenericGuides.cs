/*
 * Defines four tutorial guides. In each one, `triggered` polls game and UI state, and `enter`
 * builds the overlay: a localized label, and usually a `CircleIndicator` placed over a target
 * control by dividing that control's rect by the UI scale factor. Guides that send
 * `PAUSE_MATCH_STATE` in `enter` send `IN_MATCH_STATE` back in `exit`. Completion is set from
 * click callbacks that the guide attaches.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FirstReward : NoOverScreensOnLanding
{
	public FirstReward(int p_id) : base(p_id)
	{
	}
	
	public override bool triggered( TutorialController p_controller)
	{
		// Runs the `NoOverScreensOnLanding` check first, then fires only when the user's current
		// league round equals 3.
		if(!base.triggered(p_controller)) return false;
		var game = p_controller.game;
		var matchResultRound = 3;
		return matchResultRound == game.user.currentLeagueInfo.leagueRound;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		showVisualBtn(true);
		label.text = Localization.getString("TXT_GUIDE_11");
	}
}
	
[Serializable]
public class BoostsAvailable : Guide
{
	public BoostsAvailable(int p_id) : base(p_id)
	{
	}
	
	public override bool triggered( TutorialController p_controller)
	{
		Game game = p_controller.game;
		// Tournament matches never show this guide. Otherwise it needs the action tag layer on
		// screen, team level 3 or more, a time bar that is not full and at least one boost.
		if(game.getMatch().isTournament) return false;
		if(game.getUI().findScreenByName("actionTagLayer") != null
		   && game.user.teamVo.level >= 3)
		{
			Match match = game.getMatch();
			if(match.timeBar.fillPercent() < 1 && game.user.boosts > 0)
			{
				return true;
			}
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		// Clicks on the circle run `boostAll` on the real boost button and also mark the guide
		// complete through `boostPressed`.
		preventClicks();
		showVisualBtn(false);
		var circle = new CircleIndicator(true);
		var boostButtonRoot = p_controller.game.getUI().findScreenByName("boostButtonRoot") as BoostButton;
		var control = boostButtonRoot.getView("boostButton") as UIButton;
		centerOnButton(control, circle);
		screen.addElement(circle);
		label.text = Localization.getString("TXT_GUIDE_15");
		// With the close button hidden, the visible way out of the guide is pressing the boost
		// inside the circle.
		var closeButton = screen.getView("closeBtn") as UIButton;
		closeButton.visible = false;
		var overClick = overrideClicks(circle);
		overClick.addClickCallback(boostButtonRoot.boostAll);
		overClick.addClickCallback(boostPressed);
	}
	
	protected override void onScreenClose(UIContainer p_button)
	{
		base.onScreenClose(p_button);
		// Clears the completion flag after the base close handling, so closing the screen does not
		// count as completing the guide; only `boostPressed` sets it.
		m_completed = false;
	}
	
	private void boostPressed(UIButton p_button)
	{
		m_completed = true;
	}
	
	virtual public void centerOnButton(UIContainer p_button, CircleIndicator p_circle)
	{
		p_circle.preservePos = true;
		p_circle.setScale(0.9f);
		// Both axes are divided by the X factor to get unscaled UI units, then shifted to center
		// the 0.9-scaled circle. For example, rect.x 900 with factor 1.5 gives 600 - 90 = 510.
		p_circle.x = p_button.rect.x / UIElement.getXFactor() - 90;
		p_circle.y = p_button.rect.y / UIElement.getXFactor() - 60;
	}
	
	override public void exit(TutorialController p_controller)
	{
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
	
	private UIButton m_button;
}

[Serializable]
public class ClockReset : Guide
{
	public ClockReset(int p_id) : base(p_id)
	{
		
	}
	
	public override bool triggered( TutorialController p_controller)
	{
		Game game = p_controller.game;
		var ui = game.getUI();
		var s = ui.findScreenByName("SeasonScreen");
		// Fires only while the season screen is visible, the next game is at least 60 seconds away
		// and the user has a clock reset left.
		if(s != null
		   && s.visible
		   && (game.user.nextGame - DateTime.Now).TotalSeconds >= 60
		   && game.user.clockResets > 0
		   ) return true;
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		var s = p_controller.game.getUI().findScreenByName("SeasonScreen");
		UIButton b = null;
		if(s != null && s.visible)
		{
			b = s.getView("clockResetBtn") as UIButton;
			if(b != null) b.addClickCallback(onClockReset, true);
		}
		var circle = new CircleIndicator(true);
		circle.preservePos = true;
		screen.addElementFront(circle);
		label.text = Localization.getString("TXT_GUIDE_17");
		// The circle and label are added in any case; the circle is moved onto the reset button
		// only when the season screen was found.
		if(s == null) return;
		circle.x = b.rect.x / UIElement.getXFactor() - 120;
		circle.y = b.rect.y / UIElement.getXFactor() - 90;
	}
	
	private void onClockReset(UIButton p_button)
	{
		completed = true;
	}
}

[Serializable]
public class AggressionMeter : Guide
{
	/// <summary>
	/// Names of game controller states in which this guide must not fire; the constructor fills it
	/// with `END_PVP` alone.
	/// </summary>
	private ArrayList m_states;
	
	public AggressionMeter(int p_id) : base(p_id)
	{
		m_states = new ArrayList(new string[] {GameState.END_PVP});
	}
	
	public override bool triggered( TutorialController p_controller)
	{
		Game game = p_controller.game;
		var match = game.getMatch();
		var controller = game.gameController;
		var footRoot = game.getUI().findScreenByName("matchFoot");
		// Requires an existing match, a visible match foot whose HUD is not hidden, and user level
		// 10 or more. Any state listed in `m_states` then vetoes the trigger.
		if(footRoot != null && match != null 
		   && footRoot.visible && !(footRoot as MatchHUD).hudHidden
		   && game.user.level >= 10)
		{
			for (var i = 0; i < m_states.Count; i++)
			{
				var entry = m_states[i] as string;
				if(entry == controller.stateName) return false;
			}
			return true;
		}
		return false;
	}
	
	public override void enter(TutorialController p_controller)
	{
		base.enter(p_controller);
		p_controller.game.handleMessage(0, GameState.PAUSE_MATCH_STATE);
		UILayer ui = p_controller.game.getUI();
		UIContainer footRoot = ui.findScreenByName("matchFoot");
		UIContainer aggression = footRoot.getView("aggression");
		showVisualBtn(true);
		var circle = new CircleIndicator(true);
		circle.preservePos = true;
		circle.x = aggression.rect.x / UIElement.getXFactor() - 45;
		circle.y = aggression.rect.y / UIElement.getXFactor() - 85;
		screen.addElementFront(circle);
		label.text = Localization.getString("TXT_GUIDE_18");
	}
	
	override public void exit(TutorialController p_controller)
	{
		p_controller.game.handleMessage(0, GameState.IN_MATCH_STATE);
		base.exit(p_controller);
	}
}
