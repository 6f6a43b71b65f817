/*
 * Base of all tutorial steps. A TutorialController asks triggered whether to start, then calls
 * enter, which overlays a tutorial screen and wires its close and visual buttons to mark
 * completion. execute runs each frame; once completed, it reports the guide to the server a single
 * time and tells the controller the guide is done. exit disposes the screen. screen, container,
 * label and showVisualBtn read the live tutorial screen, so they work only between enter and exit.
 */
using System;

[System.Serializable]
public class Guide {
	[NonSerialized]
	static public string NOACTION = "NO ACTION";
	[NonSerialized]
	static public string CURR_ACTION = NOACTION;

	private int m_id;
	private string m_completeIDs;
	private TutorialScreen m_tutorialScreen;
	protected bool m_completed;
	private bool m_updateToServer;

	protected bool m_usePopup;

	private bool m_preventClicks;

	protected bool m_completeNextFrame;

	public Guide(int p_id) {
		m_id = p_id;
		// With this constructor the completion ids are just the id as text, so id 7 gives "7".
		m_completeIDs = p_id.ToString();
	}

	public Guide(int p_id, string p_completeIDs) {
		m_id = p_id;
		m_completeIDs = p_completeIDs;
	}

	public virtual int id { get { return m_id; } }
	public virtual string completeIDs { get { return m_completeIDs; } }

	public virtual bool triggered(TutorialController p_controller) { return false; }

	public virtual void enter(TutorialController p_controller) {
		// Re-entering clears completion. m_updateToServer is never cleared, so an instance reports
		// to the server at most once.
		m_completed = false;
		var game = p_controller.game;
		m_tutorialScreen = game.getUI().showScreenOver(UIScreenFactory.TUTORIAL_SCREEN) as TutorialScreen;
		m_tutorialScreen.usePopup = m_usePopup;
		(m_tutorialScreen.getView("closeBtn") as UIButton).addClickCallback(onScreenClose);
		(m_tutorialScreen.getView("visualBtn") as VisualButton).addClickCallback(onScreenClose);
	}

	public virtual void execute(TutorialController p_controller, int p_time) {
		// Completion is acted on the call after it is set. m_completeNextFrame is promoted only
		// after this check, so a flag raised during call N completes on call N+1 and is reported
		// on call N+2.
		if(m_completed) {
			updateToServer(p_controller);
			p_controller.guideComplete();
		}
		if(m_completeNextFrame) {
			m_completed = true;
			m_completeNextFrame = false;
		}
	}

	public virtual void exit(TutorialController p_controller) {
		if(null != m_tutorialScreen) m_tutorialScreen.dispose();
		m_tutorialScreen = null;
	}

	protected virtual void onScreenClose(UIContainer p_button) {
		m_completed = true;
	}

	protected virtual void updateToServer(TutorialController p_controller) {
		if(false == m_updateToServer) {
			p_controller.updateToServer(this);
			m_updateToServer = true;
		}
	}

	protected virtual void showVisualBtn(bool p_visible) {
		// m_tutorialScreen is null before enter and after exit.
		m_tutorialScreen.showVisualBtn(p_visible);
	}

	protected virtual UIContainer screen { get { return m_tutorialScreen; } }
	protected virtual UIContainer container { get { return m_tutorialScreen.tipContainer; } }
	protected virtual UILabel label { get { return m_tutorialScreen.tipLabel; } }
	protected virtual bool completed { 
		get { return m_completed; }
		set { m_completed = value; }
	}

	protected virtual void preventClicks() {
		// Only one catcher is ever added per instance, since the flag is never reset.
		if(m_preventClicks) return;

		m_preventClicks = true;
		var clickCatcher = new UIButton();
		clickCatcher.name = "clickJacker";
		// The catcher spans the 960x640 layout and stretches, taking clicks anywhere on the
		// tutorial screen and passing them to the no-op doNothing.
		clickCatcher.width = 960;
		clickCatcher.height = 640;
		clickCatcher.stretch = true;
		clickCatcher.sound = null;
		clickCatcher.addClickCallback(doNothing);
		screen.addElement(clickCatcher);
		clickCatcher.x = 0;
		clickCatcher.y = 0;
		screen.refreshPosition();
	}

	protected virtual void doNothing(UIButton p_button) {

	}

	/// <summary>
	/// Covers p_container with an equal-size button and returns it, so the caller can attach its
	/// own click handler.
	/// </summary>
	protected virtual UIButton overrideClicks(UIContainer p_container) {
		var clickCatcher = new UIButton();
		clickCatcher.name = "boost overlay";
		clickCatcher.width = p_container.width;
		clickCatcher.height = p_container.height;
		p_container.addElement(clickCatcher);
		p_container.refreshPosition();
		return clickCatcher;
	}
}
