/*
 * Drifts a background container between four fixed offsets around an origin by steering a unit
 * heading toward each target in turn. Each step turns the heading by a capped angle and moves the
 * position along it. When the position comes within half a unit of the target, the next offset
 * pair is loaded. The position lives in m_startX and m_startY and is copied onto m_background
 * after every move, while m_targetIndex walks the offset list in pairs and wraps.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using MiniJSON;
using UnityEngine;

[Serializable]
public class MovingBackground : UIContainer
{
	[NonSerialized]
	private static double TURN_ANGLE = 0.0005f;
	
	[NonSerialized]
	private static double UPDATE_TIME = 0.00028500000531598926f;
	
	[NonSerialized]
	private static double MOVE_SPEED = 0.0010000000474974513f;
	
	private UnityScript.Lang.Array m_moveTargets;

	private int m_targetIndex;

	private float m_originX;

	private float m_originY;

	private UIContainer m_background;

	private float m_targetX;

	private float m_targetY;

	private float m_startX;

	private float m_startY;

	private float m_distX;

	private float m_distY;

	private float m_movingTime;

	private float MOVE_DIST;

	private float m_waitTime;

	private Vector2D m_heading;

	private Vector2D m_perpendicularAxis;

	private Vector2D m_target;

	private Vector2D m_targetDirection;

	private bool m_moving;

	public MovingBackground(bool p_init)
		: base(p_init)
	{
		// Four x,y offset pairs in units of MOVE_DIST; getNewTarget reads them two entries at a
		// time.
		m_moveTargets = new UnityScript.Lang.Array(new float[8] { -0.5f, -0.5f, 0.5f, 0.5f, 0.5f, -0.5f, -0.5f, 0.5f });
		MOVE_DIST = 25f;
		m_waitTime = 10.5f;
		m_moving = true;
		parseFile("UIData/NavBackground");
		this._setupLocal();
		// Shifts the container right by the fixed screen offset, divided by the screen X factor.
		x = x + UIElement.s_fixedX / UIElement.s_screenXFactor;
	}

	public virtual void start()
	{
		m_moving = true;
	}

	public virtual void stop()
	{
		m_moving = false;
	}

	public virtual void switchBackground()
	{
		UIImage uIImage = getView("background") as UIImage;
	}

	private void setFirstLocation()
	{
		m_startX = m_targetX;
		m_startY = m_targetY;
		m_background.x = m_targetX;
		m_background.y = m_targetY;
	}

	private void _setupLocal()
	{
	}

	public override void update()
	{
		base.update();
	}

	private void updateStep(double p_alpha)
	{
		this.updateHeading(p_alpha);
		// Step length is MOVE_SPEED times p_alpha along the unit heading; e.g. heading (1,0) with
		// p_alpha 1000 moves x by 1.0.
		double stepX = m_heading.x * MOVE_SPEED * p_alpha;
		double stepY = m_heading.y * MOVE_SPEED * p_alpha;
		m_startX = (float)((double)m_startX + stepX);
		m_startY = (float)((double)m_startY + stepY);
		m_background.x = m_startX;
		m_background.y = m_startY;
		// The target check runs after the move, so a step that lands in range switches target in
		// the same call.
		if (this.atTarget())
		{
			this.getNewTarget();
		}
	}

	private bool atTarget()
	{
		double dx = m_target.x - m_startX;
		double dy = m_target.y - m_startY;
		double f = Mathf.Sqrt((float)(dx * dx + dy * dy));
		// True when the straight-line distance to m_target is under 0.5.
		return (((double)f < 0.5) ? 1 : 0) != 0;
	}

	private void updateHeading(double p_alpha)
	{
		Vector2D targetDirection = m_targetDirection;
		m_targetDirection.x = m_target.x;
		m_targetDirection.y = m_target.y;
		m_targetDirection.x -= m_startX;
		m_targetDirection.y -= m_startY;
		m_targetDirection.normalize();
		m_heading.normalize();
		double p = m_heading.dotProduct(targetDirection);
		// Clamps the dot product into [-1,1] so that rounding just past the range cannot make Acos
		// return NaN.
		if (!(p >= -1.0))
		{
			p = -1.0;
		}
		if (!(p <= 1.0))
		{
			p = 1.0;
		}
		double f = Mathf.Acos((float)p);
		// Acos yields a non-negative angle, so this caps the turn at TURN_ANGLE before p_alpha
		// scales it; the direction of the turn comes from the sign() result instead.
		if (!(f <= TURN_ANGLE))
		{
			f = TURN_ANGLE;
		}
		else if (!(f >= 0.0 - TURN_ANGLE))
		{
			f = 0.0 - TURN_ANGLE;
		}
		f *= p_alpha;
		double turnSign = m_heading.sign(targetDirection);
		double cosTurn = Mathf.Cos((float)(f * turnSign));
		double sinTurn = Mathf.Sin((float)(f * turnSign));
		double headingX = m_heading.x;
		// Standard 2D rotation of the heading by the signed angle; the old x is kept in headingX
		// because x is overwritten before y is computed.
		m_heading.x = (float)(headingX * cosTurn - (double)m_heading.y * sinTurn);
		m_heading.y = (float)(headingX * sinTurn + (double)m_heading.y * cosTurn);
		m_heading.normalize();
		m_perpendicularAxis.copy(m_heading);
		m_perpendicularAxis.orthogonalize();
	}

	private void getNewTarget()
	{
		m_startX = m_background.x;
		m_startY = m_background.y;
		m_movingTime = Time.time;
		float pairX = RuntimeServices.UnboxSingle(m_moveTargets[m_targetIndex]);
		float pairY = RuntimeServices.UnboxSingle(m_moveTargets[m_targetIndex + 1]);
		// The screen target is the origin plus the offset times MOVE_DIST and the UI scale; e.g.
		// pair (-0.5, 0.5) gives origin x minus 12.5 times XFactor. m_target keeps the same offset
		// without the origin or the scale.
		m_targetX = m_originX + pairX * MOVE_DIST * UIElement.XFactor;
		m_targetY = m_originY + pairY * MOVE_DIST * UIElement.YFactor;
		m_target.x = pairX * MOVE_DIST;
		m_target.y = pairY * MOVE_DIST;
		m_distX = m_targetX - m_startX;
		m_distY = m_targetY - m_startY;
		// Wraps after the last pair: with 8 entries, index 6 loads the fourth pair, and 6 + 2 = 8
		// resets the index to 0.
		if (m_targetIndex + 2 >= m_moveTargets.length)
		{
			m_targetIndex = 0;
		}
		else
		{
			m_targetIndex += 2;
		}
	}
}
