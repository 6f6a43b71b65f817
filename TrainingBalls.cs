/// <summary>
/// Drill counter: the balls left and the circles done; once the drill is over it offers the way
/// back to the landing screens.
/// </summary>
[System.Serializable]
public class TrainingBalls : UIContainer
{
	private Game m_game;
	private UILabel m_balls;
	private UILabel m_circles;
	private UIButton m_continue;

	public TrainingBalls(Game p_game) : base(true)
	{
		m_game = p_game;
		name = "trainingBalls";
		m_balls = addLabel(20, 80);
		m_circles = addLabel(20, 110);
	}

	private UILabel addLabel(float p_x, float p_y)
	{
		UILabel label = new UILabel(true);
		label.x = p_x;
		label.y = p_y;
		label.width = 200;
		label.height = 30;
		addElement(label);
		return label;
	}

	public override void update()
	{
		Match match = m_game.getMatch();
		m_balls.text = "BALLS " + match.drillBalls;
		// Counts the circles in the COMPLETE state, so with 2 of 5 done the label reads "2/5".
		int done = 0;
		for (int i = 0; i < match.circles.Count; i++)
		{
			if (DrillCircle.CIRCLE_COMPLETE == match.circles[i].state)
			{
				done++;
			}
		}
		m_circles.text = done + "/" + match.circles.Count;
		// The null check builds the back button only once, on the first frame the drill is over.
		if (null == m_continue && match.isDrillOver())
		{
			m_continue = new UIButton();
			// Centres the 200-wide button: half the layout width minus half its width.
			m_continue.x = UIElement.simulatedScreenWidth * 0.5f - 100;
			m_continue.y = 300;
			m_continue.width = 200;
			m_continue.height = 60;
			UILabel caption = new UILabel(true);
			caption.width = 200;
			caption.height = 60;
			caption.text = Localization.getString("TXT_BUTTON_BACK");
			m_continue.addElement(caption);
			m_continue.addClickCallback(new System.Action<UIButton>(toLanding));
			addElement(m_continue);
		}
		// Runs after the button is added, so the base pass, which updates the children, already
		// reaches the button on the frame it appears.
		base.update();
	}

	private void toLanding(UIButton p_button)
	{
		m_game.resumeGame();
	}

	public override void dispose()
	{
		// base.dispose disposes the labels and button as children first; the fields are cleared
		// only afterwards.
		base.dispose();
		m_game = null;
		m_balls = null;
		m_circles = null;
		m_continue = null;
	}
}
