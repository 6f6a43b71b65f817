/*
 * Shows two slide buttons that mute or unmute sound effects and music through the shared
 * SoundManager, and saves its config when the panel is disposed. Each button is built from the
 * current mute state and calls the matching turn-on or turn-off handler.
 */
using System;
using Boo.Lang;
using MiniJSON;

[Serializable]
public class SystemSettingPanel : UIContainer
{
	private Game m_game;
	
	public SystemSettingPanel (Game p_game) : base (true)
	{
		m_game = p_game;
		parseFile ("UIData/SystemSettingPanel");
		name = "systemSettingPanelPanel";
		setupLocal();
	}
	
	private void setupLocal ()
	{
		var soundContainer = (getView("soundContainer") as UIImage);
		var musicContainer = (getView("musicContainer") as UIImage);
		bool soundsMuted = SoundManager.getInstance().soundsMuted;
		bool musicMuted = SoundManager.getInstance().musicMuted;
		var sndBtn = new SlideButton(m_game, soundsMuted, 
			"soundSlideButton", turnOnSound, turnOffSound);
		var mscBtn = new SlideButton(m_game, musicMuted, 
			"musicSlideButton", turnOnMusic, turnOffMusic);
		soundContainer.addElement (sndBtn);
		musicContainer.addElement (mscBtn);
		sndBtn.refreshPosition();
		mscBtn.refreshPosition();
	}
	
	public virtual void turnOnSound()
	{
		SoundManager.getInstance().soundsMuted = false;
	}
	public virtual void turnOffSound()
	{
		SoundManager.getInstance().soundsMuted = true;
	}
	
	public virtual void turnOnMusic()
	{
		SoundManager.getInstance().musicMuted = false;
	}
	public virtual void turnOffMusic()
	{
		SoundManager.getInstance().musicMuted = true;
	}
	
	public override void dispose (bool p_bool)
	{
		base.dispose (p_bool);
		// Saving happens only here, so toggles made while the panel is open are written out when
		// it is torn down, as StrategyScreen does with dispose(true) when switching tabs.
		SoundManager.getInstance().saveConfig();
	}
}
