/*
 * Wraps a two-position slider as an on/off switch that reports changes through the on and off
 * callbacks given at construction. The initial position and image are set without calling either
 * callback. After that, each snap of the slider calls the matching callback, then re-snaps the
 * slider and sets the matching image.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using MiniJSON;
using UnityEngine;

[Serializable]
public class SlideButton : UIWindow
{
	[NonSerialized]
	public static int OFF_INDEX;
	
	[NonSerialized]
	public static int ON_INDEX = 1;
	
	private Game m_game;

	private UISliderBar m_slider;

	private ICallable m_onCallback;

	private ICallable m_offCallback;

	public SlideButton(Game p_game, bool p_isOff, string p_name, ICallable p_onCallback, ICallable p_offCallback)
	{
		parseFile("UIData/SlideButton");
		name = p_name;
		m_game = p_game;
		m_onCallback = p_onCallback;
		m_offCallback = p_offCallback;
		this._setup(p_isOff);
	}

	/// <summary>
	/// Wraps both delegates in CallableDelegate and defers to the main constructor.
	/// </summary>
	public SlideButton(Game p_game, bool p_isOff, string p_name, Delegate p_onCallback, Delegate p_offCallback)
		: this(p_game, p_isOff, p_name, new CallableDelegate(p_onCallback), new CallableDelegate(p_offCallback))
	{
	}

	private void _setup(bool p_isOff)
	{
		m_slider = getView("switchSlider") as UISliderBar;
		m_slider.addSnapCallback(new ClickCallable<UISliderBar>(changeAggression));
		m_slider.snapToDrawPoint((!p_isOff) ? ON_INDEX : OFF_INDEX);
		m_slider.image = ((!p_isOff) ? "HUD/V2/Switch_On" : "HUD/V2/Switch_Off");
		x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
		refreshPosition();
	}

	private void turnOn()
	{
		// The callback runs before the slider is re-snapped and its image updated.
		m_onCallback.Call(new object[0]);
		m_slider.snapToDrawPoint(ON_INDEX);
		m_slider.image = "HUD/V2/Switch_On";
	}

	private void turnOff()
	{
		m_offCallback.Call(new object[0]);
		m_slider.snapToDrawPoint(OFF_INDEX);
		m_slider.image = "HUD/V2/Switch_Off";
	}

	private void changeAggression(UISliderBar p_slider)
	{
		int currIndex = p_slider.currIndex;
		// Indices other than OFF_INDEX and ON_INDEX trigger nothing.
		if (currIndex == OFF_INDEX)
		{
			this.turnOff();
		}
		else if (currIndex == ON_INDEX)
		{
			this.turnOn();
		}
	}

	public override void dispose()
	{
		base.dispose();
		m_game = null;
	}
}
