using UnityEngine;

/// <summary>
/// Draws an action tag of the tag layer (its colour from the success rate: above 70 green, above 30
/// yellow, else red) and turns a press on it into the human team's choice: the success is rolled
/// from the tag's rate and the decision resolved. The layer sets GUI.matrix to the tag's rotation
/// before each call, so the tag is laid out unrotated and the mouse is read in the same space.
/// </summary>
[System.Serializable]
public class ActionButton
{
	[System.NonSerialized]
	private static float TAG_WIDTH = 100;
	[System.NonSerialized]
	private static float TAG_HEIGHT = 72;
	/// <summary>The tag sits this far above the player's screen point (before rotation).</summary>
	[System.NonSerialized]
	private static float TAG_RAISE = 146;

	/// <summary>The tag pressed last, and the one pressed before it.</summary>
	[System.NonSerialized]
	public static Button s_currButton;
	[System.NonSerialized]
	public static Button s_prevButton;

	private Texture2D m_red;
	private Texture2D m_green;
	private Texture2D m_yellow;
	private Texture2D m_redDown;
	private Texture2D m_greenDown;
	private Texture2D m_yellowDown;
	private GUIStyle m_textStyle;

	public ActionButton()
	{
		string path = UIElement.assetPath() + "InGame/InGame_HUD_Btn_Action_";
		m_red = Resources.Load(path + "Red_Normal") as Texture2D;
		m_green = Resources.Load(path + "Green_Normal") as Texture2D;
		m_yellow = Resources.Load(path + "Yellow_Normal") as Texture2D;
		m_redDown = Resources.Load(path + "Red_Down") as Texture2D;
		m_greenDown = Resources.Load(path + "Green_Down") as Texture2D;
		m_yellowDown = Resources.Load(path + "Yellow_Down") as Texture2D;
		m_textStyle = new GUIStyle();
		m_textStyle.alignment = TextAnchor.MiddleCenter;
		m_textStyle.normal.textColor = Color.black;
		m_textStyle.fontStyle = FontStyle.Bold;
		m_textStyle.fontSize = (int)(17 * UIElement.YFactor);
	}

	/// <summary>
	/// Where the tag of a player whose screen point is p_location is drawn.
	/// </summary>
	public virtual Rect tagRect(Vector2D p_location, Button p_button)
	{
		return new Rect(p_location.x, p_location.y - TAG_RAISE * UIElement.YFactor, (float)(TAG_WIDTH * UIElement.XFactor * p_button.animationPercent), TAG_HEIGHT * UIElement.YFactor);
	}

	public virtual void render(Button p_button, int p_percent, Player p_player, Vector2D p_location, float p_angle)
	{
		Rect rect = tagRect(p_location, p_button);
		Texture2D texture;
		if (p_percent > 70)
		{
			texture = p_button.pressed ? m_greenDown : m_green;
		}
		else if (p_percent > 30)
		{
			texture = p_button.pressed ? m_yellowDown : m_yellow;
		}
		else
		{
			texture = p_button.pressed ? m_redDown : m_red;
		}
		GUI.DrawTexture(rect, texture);
		Rect top = new Rect(rect.x, rect.y, rect.width, rect.height * 0.5f);
		Rect bottom = new Rect(rect.x, rect.y + rect.height * 0.5f, rect.width, rect.height * 0.5f);
		GUI.Label(top, p_button.text.Replace("_", " "), m_textStyle);
		GUI.Label(bottom, p_percent + "%", m_textStyle);
	}

	/// <summary>
	/// A left press inside the tag while a decision is open chooses it. While the tutorial teaches
	/// an action, only that action's tag takes a press.
	/// </summary>
	public virtual void update(Button p_button, int p_percent, Player p_player, Vector2D p_location, float p_angle)
	{
		Event current = Event.current;
		if (null == current || EventType.MouseDown != current.type || 0 != current.button || p_button.pressed)
		{
			return;
		}
		if (!tagRect(p_location, p_button).Contains(current.mousePosition))
		{
			return;
		}
		Match match = p_player.match;
		if (!match.decisionOpen || match.humanTeam != p_player.team)
		{
			return;
		}
		bool guided = null != Guide.CURR_ACTION && Guide.NOACTION != Guide.CURR_ACTION;
		if (guided && p_button.text != Guide.CURR_ACTION)
		{
			return;
		}
		press(p_button, p_player);
	}

	private void press(Button p_button, Player p_player)
	{
		Match match = p_player.match;
		string text = p_button.text;
		s_prevButton = s_currButton;
		s_currButton = p_button;
		p_button.pressed = true;
		match.spawnActionFeedback(p_player, text, true, false);
		match.startInactivityClock();
		double successRate = p_button.successRate;
		bool success = ProbabilityCalculator.instance().successRoll("setActiveChoice (" + text + ")", successRate, 2);
		// The action the tutorial teaches always works.
		if (text == Guide.CURR_ACTION)
		{
			success = true;
			successRate = 10.0;
			s_prevButton = p_button;
		}
		Team team = p_player.team;
		if (Button.PASS == text)
		{
			team.receiver = p_player;
		}
		ActiveChoice choice = team.activeChoice;
		choice.name = text;
		choice.successRate = successRate;
		choice.success = success;
		choice.player = p_player;
		choice.used = false;
		choice.isGesture = choice.isGestureAction();
		ResultResolver.instance().resolveButtonAction(match);
	}

	public virtual void dispose()
	{
		m_red = null;
		m_green = null;
		m_yellow = null;
		m_redDown = null;
		m_greenDown = null;
		m_yellowDown = null;
	}
}
