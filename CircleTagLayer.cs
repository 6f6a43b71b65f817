/*
 * Draws tap targets over training drill circles and a completion icon over finished ones. update()
 * and render() both call drawButtons, which walks the root's circles. A complete circle gets the
 * icon. Otherwise, when the circle's model asks for an action, it gets a button whose left
 * mouse-down sets the circle's state to CIRCLE_START.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CircleTagLayer : UIContainer
{
	private Game m_game;

	private Texture2D m_buttonTexture;

	private Texture2D m_completeTexture;

	public CircleTagLayer(Game p_game)
		: base(true)
	{
		m_game = p_game;
		UnityEngine.Object buttonAsset = Resources.Load("UIData/dummy");
		m_buttonTexture = (Texture2D)((buttonAsset is Texture2D) ? buttonAsset : null);
		UnityEngine.Object completeAsset = Resources.Load("Textures/Player/Training_HUD_Icon_Complete");
		m_completeTexture = (Texture2D)((completeAsset is Texture2D) ? completeAsset : null);
	}

	/// <summary>
	/// The input pass: a tap on a tag is seen here, as the repaint pass carries no mouse event.
	/// </summary>
	public override void update()
	{
		drawButtons();
		base.update();
	}

	public override void render()
	{
		drawButtons();
		base.render();
	}

	private void drawButtons()
	{
		string actionLabel = null;
		int trainingType = m_game.getMatch().trainingType;
		// Picks the drill action text by training type, with the drive text for any type other
		// than two- or three-point shooting.
		actionLabel = ((Match.TRAINING_2PSHOOT != trainingType) ? ((Match.TRAINING_3PSHOOT != trainingType) ? Localization.getString(Localization.TXT_DRILL_ACTION_DRIVE) : Localization.getString(Localization.TXT_DRILL_ACTION_3PSHOOT)) : Localization.getString(Localization.TXT_DRILL_ACTION_2PSHOOT));
		double scaleFactor = UIElement.factor();
		Circle3D[] circle3Ds = m_game.getRoot3D().circle3Ds;
		int circleCount = m_game.getRoot3D().circleCount;
		for (int i = 0; i < circleCount; i++)
		{
			Circle3D circle3D = circle3Ds[i];
			Vector2D screenLocation = circle3D.getScreenLocation();
			if (DrillCircle.CIRCLE_COMPLETE == circle3D.model.state)
			{
				// The completion icon, 64 by 81 scaled, sits 20 left of and 80 above the circle's
				// point, so it hangs over the circle.
				drawCompleteIndicator(new Rect((float)((double)screenLocation.x - 20.0 * (double)UIElement.XFactor), (float)((double)screenLocation.y - 80.0 * (double)UIElement.YFactor), (float)(64.0 * (double)UIElement.XFactor), (float)(81.0 * (double)UIElement.YFactor)));
			}
			else if (circle3D.model.showAction())
			{
				// The button, 80 by 60 scaled, is centered on the circle's point.
				drawFadeButton(new Rect((float)((double)screenLocation.x - 40.0 * (double)UIElement.XFactor), (float)((double)screenLocation.y - 30.0 * (double)UIElement.YFactor), (float)(80.0 * (double)UIElement.XFactor), (float)(60.0 * (double)UIElement.YFactor)), circle3D.model);
			}
		}
	}

	private void drawFadeButton(Rect p_rect, DrillCircle p_circle)
	{
		Event currentEvent = Event.current;
		Vector2 mousePosition = currentEvent.mousePosition;
		Rect p_position = new Rect(0f, 0f, p_rect.width, p_rect.height);
		GUI.BeginGroup(new Rect(p_rect.x, p_rect.y, p_rect.width + 6f + 28f * UIElement.XFactor, p_rect.height));
		// Only a left-button mouse-down inside the rect starts the circle; both branches draw the
		// same texture.
		if (p_rect.Contains(mousePosition) && currentEvent.button == 0 && currentEvent.isMouse && currentEvent.type == EventType.MouseDown)
		{
			GUI.DrawTexture(p_position, m_buttonTexture);
			p_circle.state = DrillCircle.CIRCLE_START;
		}
		else
		{
			GUI.DrawTexture(p_position, m_buttonTexture);
		}
		GUI.EndGroup();
	}

	private void drawCompleteIndicator(Rect p_rect)
	{
		GUI.DrawTexture(p_rect, m_completeTexture);
	}
}
