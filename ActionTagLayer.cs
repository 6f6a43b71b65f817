/*
 * Draws the action tags that hover over each human-controlled player during a match, and turns a
 * tap on a tag into the team's chosen action. Each frame, update() decides whether play is in
 * bullet time and runs updateButtons as an input pass. render() then runs it again as the drawing
 * pass, or calls the match's skip() when the control flag toggled by the skip button is on. Tags
 * sit at the player's screen position and are pushed vertically into view. In bullet time they are
 * also rotated around the player until they clear tags already placed, using a pool of marked
 * points that every updateButtons call resets.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class ActionTagLayer : MatchHUD
{
	[System.NonSerialized]
	private static double TAG_WIDTH = 100;

	[System.NonSerialized]
	private static double TAG_HEIGHT = 72;

	[NonSerialized]
	private static double TAG_SPACING = 64;

	[NonSerialized]
	private static double TAG_X = 80;

	/// <summary>
	/// Initial size of the marked-location pool; the last slot is also reused as scratch by isOccupied, so
	/// the pool grows when more than TAG_MAX - 1 tags are marked in a pass.
	/// </summary>
	[NonSerialized]
	private static int TAG_MAX = 8;

	public Game m_game;

	public bool m_currentFunction;

	public int m_time;

	/// <summary>
	/// True while the match time bar is below full, or in single training; recomputed at the start
	/// of each update() and read by render(), updateButtons and drawFadeButton.
	/// </summary>
	public bool m_bulletTime;

	public ActionButton m_actionButton;

	public GUIStyle m_percentageStyleOver;

	public GUIStyle m_percentageStyleNormal;

	public GUIStyle m_actionStyleOver;

	public GUIStyle m_actionStyleNormal;

	public Texture2D m_redTexture;

	public Texture2D m_greenTexture;

	public Texture2D m_yellowTexture;

	public Texture2D m_redOver;

	public Texture2D m_greenOver;

	public Texture2D m_yellowOver;

	public Texture2D m_base1;

	public Texture2D m_base2;

	public Texture2D m_base3;

	private UIButton m_skipButton;

	private UILabel m_skipLabel;

	/// <summary>
	/// Number of pool entries filled by markLocation in the current updateButtons pass; only these
	/// count as placed tags when checking for a clash.
	/// </summary>
	private int m_currentMarkedLocations;

	private Vector2D m_vectorCache;

	/// <summary>
	/// Zero vector copied as the starting pivot for each tag; as Vector2 is a struct, writes to
	/// that copy leave this field unchanged.
	/// </summary>
	private Vector2 m_vector2Cache;

	public System.Collections.Generic.List<Vector2D> m_buttonLocations;

	public ActionTagLayer(Game p_game)
		: base(true)
	{
		m_game = p_game;
		m_actionButton = new ActionButton();
		m_percentageStyleOver = createStyle(TextAnchor.MiddleCenter, Color.black);
		m_actionStyleOver = createStyle(TextAnchor.MiddleCenter, Color.black);
		m_percentageStyleNormal = createStyle(TextAnchor.MiddleCenter, Color.black);
		m_actionStyleNormal = createStyle(TextAnchor.MiddleCenter, Color.black);
		UnityEngine.Object redNormalAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Red_Normal"));
		// Each texture is null if its asset is missing or is not a Texture2D.
		m_redTexture = (Texture2D)((redNormalAsset is Texture2D) ? redNormalAsset : null);
		UnityEngine.Object greenNormalAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Green_Normal"));
		m_greenTexture = (Texture2D)((greenNormalAsset is Texture2D) ? greenNormalAsset : null);
		UnityEngine.Object yellowNormalAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Yellow_Normal"));
		m_yellowTexture = (Texture2D)((yellowNormalAsset is Texture2D) ? yellowNormalAsset : null);
		UnityEngine.Object redDownAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Red_Down"));
		m_redOver = (Texture2D)((redDownAsset is Texture2D) ? redDownAsset : null);
		UnityEngine.Object greenDownAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Green_Down"));
		m_greenOver = (Texture2D)((greenDownAsset is Texture2D) ? greenDownAsset : null);
		UnityEngine.Object yellowDownAsset = Resources.Load(RuntimeServices.op_Addition(UIElement.assetPath(), "InGame/InGame_HUD_Btn_Action_Yellow_Down"));
		m_yellowOver = (Texture2D)((yellowDownAsset is Texture2D) ? yellowDownAsset : null);
		// _init runs after parseFile and looks up the skipButton and skipLabel views by name.
		parseFile("UIData/ActionLayer");
		name = "actionTagLayer";
		_init();
		m_vectorCache = new Vector2D();
		m_vector2Cache = default(Vector2);
	}

	private void _init()
	{
		UIView view = getView("skipButton");
		m_skipButton = (UIButton)((view is UIButton) ? view : null);
		UIView view2 = getView("skipLabel");
		m_skipLabel = (UILabel)((view2 is UILabel) ? view2 : null);
		Match match = m_game.getMatch();
		// Every new layer starts with the control flag off, so the first tap of the skip button
		// turns it on.
		match.isPControl = false;
		// Users below the LOCK_AUTO VIP level get a hidden, inert skip button; callbacks are wiped
		// in both branches, so the button ends with at most one skipAction handler.
		if (m_game.user.vipLv < GameSettings.LOCK_AUTO)
		{
			m_skipButton.visible = false;
			m_skipButton.wipeCallbacks();
		}
		else
		{
			m_skipButton.visible = true;
			m_skipButton.wipeCallbacks();
			m_skipButton.addClickCallback(skipAction);
		}
		m_buttonLocations = new System.Collections.Generic.List<Vector2D>();
		for (int i = 0; i < TAG_MAX; i++)
		{
			m_buttonLocations.Add(new Vector2D());
		}
		m_currentMarkedLocations = 0;
		// Shifts the layer right by the fixed offset in unscaled units; unhide tweens back to this
		// same x.
		base.x += UIElement.s_fixedX / UIElement.s_screenXFactor;
	}

	private void skipAction(UIButton p_button)
	{
		// While the flag is on, render() calls the match's skip() in bullet time instead of
		// drawing tags, and the label shows the cancel text.
		if (m_game.getMatch().isPControl)
		{
			m_game.getMatch().isPControl = false;
			m_skipLabel.text = Localization.getString("TXT_LABEL_PCCONTROL");
			m_game.getUI().slideOutBoostAndMatchFooter();
		}
		else
		{
			m_game.getMatch().isPControl = true;
			m_skipLabel.text = Localization.getString("TXT_LABEL_CANCELCONTROL");
			m_game.getUI().slideInBoostAndMatchFooter();
		}
	}

	public virtual GUIStyle createStyle(TextAnchor p_alignment, Color p_color)
	{
		GUIStyle gUIStyle = new GUIStyle();
		gUIStyle.alignment = p_alignment;
		gUIStyle.normal.textColor = p_color;
		UnityEngine.Object fontAsset = Resources.Load("Fonts/USCORERGH17");
		gUIStyle.font = (Font)((fontAsset is Font) ? fontAsset : null);
		gUIStyle.fontStyle = FontStyle.Bold;
		// Font size scales with YFactor and is truncated: at a YFactor of 1.5, 17 becomes 25.
		gUIStyle.fontSize = (int)((float)17 * UIElement.YFactor);
		return gUIStyle;
	}

	public override void update()
	{
		// Set before base.update and updateButtons, so both read this frame's value.
		m_bulletTime = m_game.getMatch().timeBar.fillPercent() < 1f || m_game.getMatch().isSingleTraining();
		base.update();
		// Passing false makes updateButtons call ActionButton.update for each tag rather than
		// render.
		updateButtons(false);
	}

	public override void render()
	{
		if (m_bulletTime)
		{
			// With the control flag on, no tags are drawn; skip() is called on every bullet-time
			// render instead.
			if (m_game.getMatch().isPControl)
			{
				m_game.getMatch().skip();
			}
			else
			{
				updateButtons(true);
				if (m_game.user.vipLv >= GameSettings.LOCK_AUTO)
				{
					m_skipButton.visible = true;
				}
			}
		}
		if (base.visible)
		{
			base.render();
		}
	}

	/// <summary>
	/// Handles one tag per visible button of each human player, with gesture actions drawn on the
	/// player instead. The marked count resets here, so getSafeRotation only avoids tags from this
	/// same pass. The match's resetBoost is called once, after all players.
	/// </summary>
	public virtual void updateButtons(bool p_doRender)
	{
		Matrix4x4 matrix = default(Matrix4x4);
		double scaleFactor = UIElement.factor();
		Player3D[] player3Ds = m_game.getRoot3D().player3Ds;
		int playerCount = m_game.getRoot3D().playerCount;
		m_currentMarkedLocations = 0;
		for (int i = 0; i < playerCount; i++)
		{
			Player3D player3D = player3Ds[i];
			Player player = player3D.getPlayer();
			if (!player.team.isHuman)
			{
				continue;
			}
			Button[] buttons = player.buttons;
			int visibleButtonCount = 0;
			// True when the first button is a visible real action rather than a pass or empty
			// text; it picks the hold tag's angle and the defensive offset below.
			bool hasFirstAction = (((buttons[0].visible ? 1 : 0) != 0 && buttons[0].text != Button.PASS && buttons[0].text != Button.NO_TEXT) ? 1 : 0) != 0;
			// Gestures are reset per player before the buttons are walked, and
			// applyGestureVisibility settles them after the inner loop.
			player3D.resetGestures();
			for (int j = 0; j < Extensions.get_length(buttons); j++)
			{
				Button button = buttons[j];
				if (!button.visible)
				{
					continue;
				}
				Vector2D screenLocation = player3D.getScreenLocation();
				Vector2 pivot = m_vector2Cache;
				pivot.x = screenLocation.x;
				// The pivot sits a quarter tag height below the player's point, while the tag
				// corner moves half a tag left and a quarter up. With factors of 1 and a player at
				// (400, 300), the pivot is (400, 318) and the corner (350, 282).
				pivot.y = (float)((double)screenLocation.y + ActionTagLayer.TAG_HEIGHT * 0.25 * (double)UIElement.YFactor);
				screenLocation.x = (float)((double)screenLocation.x - ActionTagLayer.TAG_WIDTH * 0.5 * (double)UIElement.XFactor);
				screenLocation.y = (float)((double)screenLocation.y - ActionTagLayer.TAG_HEIGHT * 0.25 * (double)UIElement.YFactor);
				// boostPercent grows by ten per boostNum for each visible button, on the update
				// and render passes alike.
				button.boostPercent += m_game.getMatch().boostNum * 10;
				m_game.getMatch().boostPercentage = button.boostPercent;
				// successRate is a fraction: 0.734 gives 73. Results over 100, and every DUNK,
				// show as 100.
				int successPercent = Mathf.RoundToInt((float)(button.successRate * 100));
				if (successPercent > 100 || button.text == "DUNK")
				{
					successPercent = 100;
				}
				if (successPercent > 0 && successPercent < 1)
				{
					successPercent = 1;
				}
				// Each button's angle steps by 35 degrees per index, then is flipped for the
				// offense. On offense, button 2 gets 70. On defense with no first action, button 1
				// gets -35 + 35 = 0. A three-pointer starts at -35, and a hold at 35 or 0, before
				// that flip.
				float tagAngle = -(j * 35);
				if (button.text == Button.SHOOT_THREE)
				{
					tagAngle = -35f;
				}
				if (button.text == Button.HOLD)
				{
					tagAngle = ((!hasFirstAction) ? 0f : 35f);
				}
				if (player.team.onOffense())
				{
					tagAngle *= -1f;
				}
				else if (!hasFirstAction)
				{
					tagAngle += 35f;
				}
				visibleButtonCount++;
				clampToScreen(screenLocation, pivot, player3D);
				// The pivot's y is recomputed from the clamped corner, half a tag height below it,
				// so rotation follows the clamped position.
				pivot.y = (float)((double)screenLocation.y + ActionTagLayer.TAG_HEIGHT * 0.5 * (double)UIElement.YFactor);
				// In bullet time every tag animates, even if its button is not flagged to.
				bool canAnimate = button.canAnimate || m_bulletTime;
				string buttonText = button.text;
				bool isRotated = false;
				// These actions become gestures on the player and skip the tag, its marking and
				// its drawing. In single training they fall through and are handled as ordinary
				// tags.
				if (buttonText == Button.DRIVE || buttonText == Button.FAKE_SHOT || buttonText == Button.ALLEYOOP || buttonText == Button.POST || buttonText == Button.FAST_BREAK || buttonText == Button.DOUBLE_UP || buttonText == Button.KICKOUT || buttonText == Button.DOUBLE_UP || buttonText == Button.GIVE_AND_GO || buttonText == Button.CHEAT || buttonText == Button.PICK)
				{
					if (!m_game.getMatch().isSingleTraining())
					{
						player3D.drawGesture(button);
						player3D.setGestureVisible(canAnimate);
						player3D.incrementGesture();
						continue;
					}
				}
				if (canAnimate)
				{
					if (m_bulletTime)
					{
						// Only in bullet time is the angle pushed aside to clear marked tags;
						// otherwise the button's own angle is used with no collision check.
						tagAngle = (float)getSafeRotation(pivot, tagAngle, screenLocation);
					}
					else
					{
						tagAngle = (float)button.angle;
					}
					if ((double)tagAngle != 0.0)
					{
						// The GUI matrix is saved only when rotating and restored after this tag,
						// so later tags and the base layer draw unrotated.
						matrix = GUI.matrix;
						isRotated = true;
						GUIUtility.RotateAroundPivot(tagAngle, pivot);
					}
					// Marking happens in the update pass too, so both passes see the same placed
					// tags.
					markLocation(screenLocation, tagAngle, pivot);
					bool guidedActionActive = Guide.CURR_ACTION != null && Guide.CURR_ACTION != Guide.NOACTION;
					bool isGuidedAction = Guide.CURR_ACTION == button.text;
					if (p_doRender)
					{
						// While a guide action is set, only the button whose text matches it is
						// drawn; the update pass ignores the guide.
						if (!guidedActionActive || (guidedActionActive && isGuidedAction))
						{
							m_actionButton.render(button, successPercent, player, screenLocation, tagAngle);
						}
					}
					else
					{
						m_actionButton.update(button, successPercent, player, screenLocation, tagAngle);
					}
				}
				if (isRotated)
				{
					GUI.matrix = matrix;
				}
			}
			player3D.applyGestureVisibility();
		}
		m_game.getMatch().resetBoost();
	}

	/// <summary>
	/// Searches outward from the given angle: even tries step 35 degrees further from zero, and odd
	/// tries mirror the sign. From 0 the tries run 35, -35, -70, 70, 105 until isOccupied reports
	/// the spot free. A free starting angle is returned unchanged.
	/// </summary>
	private double getSafeRotation(Vector2 p_pivot, float p_rotation, Vector2D p_location)
	{
		for (int i = 0; isOccupied(p_pivot, p_rotation, p_location); i++)
		{
			if (i % 2 == 0)
			{
				if (!((double)p_rotation >= 0.0))
				{
					p_rotation -= 35f;
				}
				else
				{
					p_rotation += 35f;
				}
			}
			else
			{
				p_rotation *= -1f;
			}
		}
		return p_rotation;
	}

	/// <summary>
	/// Builds, in the scratch slot, the point the tag would have at this angle, and reports a clash
	/// if any tag marked this pass lies within 68 percent of a tag width of it. With factors of 1,
	/// that point starts 50 right of and 110 above the corner before rotation, and the clash
	/// distance is 68, compared squared as 4624.
	/// </summary>
	private bool isOccupied(Vector2 p_pivot, float p_rotation, Vector2D p_location)
	{
		Vector2D probe = m_buttonLocations[m_buttonLocations.Count - 1];
		probe.copy(p_location);
		// Uses the same offset as markLocation, so the probe and the marks measure the same point
		// of a tag.
		probe.y = (float)((double)probe.y + (-135.0 * (double)UIElement.YFactor + ActionTagLayer.TAG_WIDTH * 0.25 * (double)UIElement.YFactor));
		probe.x = (float)((double)probe.x + ActionTagLayer.TAG_WIDTH * 0.5 * (double)UIElement.XFactor);
		probe.x -= p_pivot.x;
		probe.y -= p_pivot.y;
		probe.rotate((float)((double)p_rotation * (Math.PI / 180.0)));
		probe.x += p_pivot.x;
		probe.y += p_pivot.y;
		double clashDistance = ActionTagLayer.TAG_WIDTH * (double)UIElement.XFactor * 0.68f;
		clashDistance *= clashDistance;
		for (int i = 0; i < m_currentMarkedLocations; i++)
		{
			Vector2D markedLocation = m_buttonLocations[i];
			if (markedLocation.distanceSquaredTo(probe) < clashDistance)
			{
				return true;
			}
		}
		return false;
	}

	private void markLocation(Vector2D p_location, float p_angle, Vector2 p_pivot)
	{
		Vector2D markedLocation = null;
		// Takes the next pool slot, growing the pool ahead of the scratch slot when it is full.
		if (m_currentMarkedLocations >= m_buttonLocations.Count - 1)
		{
			m_buttonLocations.Insert(m_currentMarkedLocations, new Vector2D());
		}
		markedLocation = m_buttonLocations[m_currentMarkedLocations++];
		markedLocation.copy(p_location);
		markedLocation.y = (float)((double)markedLocation.y + (-135.0 * (double)UIElement.YFactor + ActionTagLayer.TAG_WIDTH * 0.25 * (double)UIElement.YFactor));
		markedLocation.x = (float)((double)markedLocation.x + ActionTagLayer.TAG_WIDTH * 0.5 * (double)UIElement.XFactor);
		// A zero angle skips the rotation, which would leave the point where it is anyway.
		if ((double)p_angle != 0.0)
		{
			markedLocation.x -= p_pivot.x;
			markedLocation.y -= p_pivot.y;
			markedLocation.rotate((float)((double)p_angle * (Math.PI / 180.0)));
			markedLocation.x += p_pivot.x;
			markedLocation.y += p_pivot.y;
		}
	}

	/// <summary>
	/// Moves only the corner's y into view. The top margin is two tag heights on the right half of
	/// the screen and three on the left. The bottom margin is two tag heights from 40 percent of
	/// the width rightward, and one to the left of that. With a YFactor of 1 on a 720-high screen,
	/// a right-side corner at y 700 moves to 576. The bottom test uses the distance taken before
	/// any top clamp.
	/// </summary>
	private void clampToScreen(Vector2D p_location, Vector2 p_vector, Player3D p_player)
	{
		Camera camera = null;
		camera = p_player.getCamera();
		float screenHeight = camera.GetScreenHeight();
		float screenWidth = camera.GetScreenWidth();
		float distanceFromBottom = screenHeight - p_location.y;
		if ((double)p_location.x >= (double)screenWidth * 0.5)
		{
			if ((double)p_location.y < ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor * 2.0)
			{
				p_location.y = (float)(ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor * 2.0);
			}
		}
		else if ((double)p_location.y < ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor * 3.0)
		{
			p_location.y = (float)(ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor * 3.0);
		}
		if ((double)p_location.x >= (double)screenWidth * 0.4)
		{
			if ((double)distanceFromBottom < ActionTagLayer.TAG_HEIGHT * 2.0 * (double)UIElement.YFactor)
			{
				p_location.y = (float)((double)screenHeight - ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor * 2.0);
			}
		}
		else if ((double)distanceFromBottom < ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor)
		{
			p_location.y = (float)((double)screenHeight - ActionTagLayer.TAG_HEIGHT * (double)UIElement.YFactor);
		}
	}

	/// <summary>
	/// Draws a tag clipped by a group whose width scales with animationPercent, so the tag is
	/// revealed from the left as that value grows. A left mouse-down inside the rect shows the
	/// pressed texture and commits the choice. Otherwise the color follows the percent: above 70
	/// green, above 30 yellow, else red, so 50 is yellow and 30 is red.
	/// </summary>
	public virtual void drawFadeButton(string p_text, int p_percent, Rect p_rect, double p_scale, Button p_button, Player p_player)
	{
		// A tag that is neither animating nor in bullet time draws nothing and can't be pressed.
		if (!p_button.canAnimate && !m_bulletTime)
		{
			return;
		}
		Event currentEvent = Event.current;
		Vector2 mousePosition = currentEvent.mousePosition;
		Rect p_position = new Rect(0f, 0f, p_rect.width, p_rect.height);
		p_button.boostPercent += m_game.getMatch().boostNum * 10;
		m_game.getMatch().boostPercentage = p_button.boostPercent;
		GUI.BeginGroup(new Rect(p_rect.x, p_rect.y, (p_rect.width + 6 + 28 * UIElement.XFactor) * p_button.animationPercent, p_rect.height));
		if (p_rect.Contains(mousePosition) && currentEvent.button == 0 && currentEvent.isMouse && currentEvent.type == EventType.MouseDown)
		{
			GUI.DrawTexture(p_position, m_greenOver);
			p_position.y = (float)(-7.0 * p_scale);
			GUI.Label(p_position, p_text, m_actionStyleOver);
			p_position.y += 25f * UIElement.XFactor;
			string percentText = RuntimeServices.op_Addition(p_percent.ToString(), "%");
			GUI.Label(p_position, percentText, m_percentageStyleOver);
			p_button.pressed = true;
			// The choice is committed before the match's inactivity clock is started.
			setActiveChoice(p_player, p_button);
			p_player.match.startInactivityClock();
		}
		else
		{
			if (p_percent > 70)
			{
				GUI.DrawTexture(p_position, m_greenTexture);
			}
			else if (p_percent > 30)
			{
				GUI.DrawTexture(p_position, m_yellowTexture);
			}
			else
			{
				GUI.DrawTexture(p_position, m_redTexture);
			}
			p_position.y = (float)(-3.0 * p_scale);
			GUI.Label(p_position, p_text, m_actionStyleNormal);
			p_position.y += 25f * UIElement.XFactor;
			string percentText = RuntimeServices.op_Addition(p_percent.ToString(), "%");
			GUI.Label(p_position, percentText, m_percentageStyleNormal);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Rolls success once from the button's rate, then writes the name, rate, roll, player and an
	/// unused state into the team's activeChoice before ResultResolver resolves it. isGesture is
	/// computed after the other fields are set. A PASS also makes this player the team's receiver.
	/// </summary>
	public virtual void setActiveChoice(Player p_player, Button p_button)
	{
		ProbabilityCalculator probabilityCalculator = null;
		ActiveChoice activeChoice = null;
		double successRate = p_button.successRate;
		probabilityCalculator = ProbabilityCalculator.instance();
		bool success = probabilityCalculator.successRoll(RuntimeServices.op_Addition(RuntimeServices.op_Addition("setActiveChoice (", p_button.text), ")"), successRate, 2);
		if (p_button.text == Button.PASS)
		{
			p_player.team.receiver = p_player;
		}
		Team team = null;
		team = p_player.team;
		activeChoice = team.activeChoice;
		activeChoice.name = p_button.text;
		activeChoice.successRate = successRate;
		activeChoice.success = success;
		activeChoice.player = p_player;
		activeChoice.used = false;
		activeChoice.isGesture = activeChoice.isGestureAction();
		ResultResolver.instance().resolveButtonAction(p_player.match);
	}

	public override void hide()
	{
		base.hide();
		// Slides off to the right over half a second, to the scaled screen width plus the fixed
		// offset.
		tweenTo(0.5f, 0f, new Hash[1]
		{
			new Hash
			{
				{
					"target",
					TargetVar.X
				},
				{
					"value",
					(UIElement.simulatedScreenWidth + UIElement.s_fixedX / UIElement.s_screenXFactor) * UIElement.XFactor
				}
			}
		}, null, 1);
	}

	public override void unhide()
	{
		base.unhide();
		tweenTo(0.5f, 0f, new Hash[1]
		{
			new Hash
			{
				{
					"target",
					TargetVar.X
				},
				{
					"value",
					UIElement.s_fixedX / UIElement.s_screenXFactor
				}
			}
		}, null, 2);
	}

	public override void dispose()
	{
		base.dispose();
		// The action button is disposed only if set; both dispose overloads leave the field null.
		if (!RuntimeServices.EqualityOperator(null, m_actionButton))
		{
			m_actionButton.dispose();
		}
		m_actionButton = null;
	}

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_actionButton.dispose();
		m_actionButton = null;
	}
}
