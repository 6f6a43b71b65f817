/*
 * Builds and drives the 3D view of one Player: load() creates a skinned body (PlayerBody3D), a
 * blob shadow, a red ball indicator and, for human teams only, one GestureArrow3D per player
 * gesture. After that, update() runs once per frame in a fixed order: animation, then position and
 * heading, then ball attachment, feedback text, the indicator, and visibility. Each step copies
 * state from the Player model onto Unity transforms and GameObjects. The Vector2D in m_cache is
 * reused by both updatePosition and getScreenLocation, so a returned screen location is only valid
 * until the next frame update. unload() tears everything down and nulls the references, so
 * update() must not be called after it.
 */
using System;

[System.Serializable]
public class Player3D : Chunk3D
{
    public bool isInClickRange = false;

	[System.NonSerialized]
	public static string BALL_POSITION_BONE_NAME = "Bip01_Prop1-node";
	[System.NonSerialized]
	public static string BALL_POSITION_FINGER_BONE_NAME = "Bip01_R_Finger0-node";
	[System.NonSerialized]
	public static string BALL_POSITION_FINGER_BONE2_NAME = "Bip01_L_Finger0-node";
	[System.NonSerialized]
	public static string SKELETON_CENTER_POSITION_JOINT_NAME = "Bip01_Pelvis-node";
	[System.NonSerialized]
	public static string SKELETON_POSITION_JOINT_NAME = "Bip01-node";

	/// <summary>
	/// Holds the ActionFeedbackView instances attached to this player, in display order;
	/// addFeedback keeps each view's index equal to its position here.
	/// </summary>
	private UnityScript.Lang.Array m_actionFeedbacks = null;
	private UnityEngine.GameObject m_playerView = null;
	private UnityEngine.Transform m_ballBone = null;
	private UnityEngine.Transform m_ballFingerBone = null;
	private UnityEngine.Transform m_ballFingerBone2 = null;
	private UnityEngine.Transform m_centerBone = null;
	private PlayerBody3D m_playerBody = null;
	/// <summary>
	/// Scratch vector shared by updatePosition and getScreenLocation; getScreenLocation returns
	/// this same instance, so callers should read it before the next update overwrites it.
	/// </summary>
	private Vector2D m_cache;
    private Player m_player = null;
    private Court3D m_court = null;
    private Ball3D m_ball = null;
    private UnityEngine.GameObject m_shadow = null;
    private UnityEngine.GameObject m_redIndicator = null;
    private GestureArrow3D[] m_gestureArrow = null;
    private UnityEngine.GameObject m_gesture = null;
    private Vector2D m_headingCache;
    private double m_crossFadeTime;
    private bool m_isDribbleTransition;
    private bool m_animationIsDribble;
    private AnimationController m_animationController = null;
    /// <summary>
    /// Selects the gesture arrow used by setGestureVisible and drawGesture; it must stay below the
    /// gesture count, because both index the array with it directly.
    /// </summary>
    private int m_gestureIndex;
    private UnityEngine.Transform m_shadowTransform = null;
    private UnityEngine.Transform m_playerTransform = null;
    private UnityEngine.Transform m_redIndicatorTransform = null;
    private UnityEngine.Vector3 m_rotation;
    private UnityEngine.Vector3 m_position;
    private double m_speedFactor = 1.0f;
	
    public Player3D(Root3D p_root3D, Player p_player) : base(p_root3D)
    {
        m_cache = new Vector2D();
        m_player = p_player;
        m_rotation = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
        m_position = new UnityEngine.Vector3(0.0f, 0.0f, 0.0f);
        m_headingCache = new Vector2D(0.0f, 0.0f);
        m_gestureIndex = 0;
    }
	
	/// <summary>
	/// Expects root3D's court3D and ball3D to exist already, because they are cached here and used
	/// every frame by updatePosition and updateAttachment.
	/// </summary>
	public override void load()
	{
		m_court = root3D.court3D;
		m_ball = root3D.ball3D;
		m_actionFeedbacks = new UnityScript.Lang.Array();
		m_playerBody = new PlayerBody3D(root3D, m_player);
		m_playerView = m_playerBody.gameObject;
		m_ballBone = m_playerBody.getBoneByName(BALL_POSITION_BONE_NAME);
		m_ballFingerBone = m_playerBody.getBoneByName(BALL_POSITION_FINGER_BONE_NAME);
		m_ballFingerBone2 = m_playerBody.getBoneByName(BALL_POSITION_FINGER_BONE2_NAME);
		m_centerBone = m_playerBody.getBoneByName(SKELETON_CENTER_POSITION_JOINT_NAME);
		m_shadow = root3D.createFromResource("Prefabs/BlobShadow");
		m_shadow.transform.parent = root3D.transform;
		
		int zAxis;
		UnityEngine.Vector3 indicatorScaleX;
		UnityEngine.Vector3 indicatorScaleZ;
		int yAxis;
		UnityEngine.Vector3 shadowScaleX;
		UnityEngine.Vector3 shadowScaleZ;
		
		// Flattens the shadow prefab to 6 on x and 3 on z, then makes the indicator 4 by 4; only x
		// and z are changed, so the prefab's y scale is kept.
		yAxis = 6;
		shadowScaleX = m_shadow.transform.localScale;
		shadowScaleX.x = yAxis;
		m_shadow.transform.localScale = shadowScaleX;
		zAxis = 3;
		shadowScaleZ = m_shadow.transform.localScale;
		shadowScaleZ.z = zAxis;
		m_shadow.transform.localScale = shadowScaleZ;
		m_redIndicator = root3D.createFromResource("Prefabs/RedIndicator");
		m_redIndicator.transform.parent = root3D.transform;
		yAxis = 4;
		indicatorScaleX = m_redIndicator.transform.localScale;
		indicatorScaleX.x = yAxis;
		m_redIndicator.transform.localScale = indicatorScaleX;
		zAxis = 4;
		indicatorScaleZ = m_redIndicator.transform.localScale;
		indicatorScaleZ.z = zAxis;
		m_redIndicator.transform.localScale = indicatorScaleZ;
		
		int length;
		GestureArrow gestureObject;
		int gestureIndex;
		
		length = m_player.getGestures().Length;
		gestureObject = null;
		// Gesture arrows are created only for human teams, so m_gestureArrow stays null for other
		// players and every gesture method checks for null first.
		if (m_player.team.isHuman)
		{
			m_gestureArrow = new GestureArrow3D[length];
			for (gestureIndex = 0; gestureIndex < length; gestureIndex += 1)
			{
				gestureObject = m_player.getGestures()[gestureIndex] as GestureArrow;
				m_gestureArrow[gestureIndex] = new GestureArrow3D(root3D, gestureObject);
			}
		}
		m_redIndicatorTransform = m_redIndicator.transform;
		m_playerTransform = m_playerView.transform;
		m_shadowTransform = m_shadow.transform;
		m_isDribbleTransition = false;

		System.Collections.IEnumerator enumerator;
		object animState;

		// Sets every animation state on the view to speed 0, so clips start frozen until something
		// changes their speed.
		enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(m_playerView.animation);
		while (enumerator.MoveNext())
		{
			animState = enumerator.Current;
			(animState as UnityEngine.AnimationState).speed = 0.0f;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animState);
		}
		root3D.addPlayer3D(this);
		m_animationController = new AnimationController(m_player, m_playerView.animation);
		m_speedFactor = GameSettings.instance().getProperty("DECISION_POINT_SPEED_FACTOR");
	}

	public override void unload()
	{
		m_playerBody.unload();

		m_playerBody = null;
		m_shadow.transform.parent = null;
		root3D.deleteObject(m_shadow);
		m_shadow = null;
		m_redIndicator.transform.parent = null;
		root3D.deleteObject(m_redIndicator);
		m_redIndicator = null;

		ActionFeedbackView actionFeedback;
		// The loop ends only if destroy() shrinks the list; removeFeedback is the method here that
		// removes an entry, otherwise index 0 would be the same view forever.
		while (m_actionFeedbacks.Count > 0)
		{
			actionFeedback = m_actionFeedbacks[0] as ActionFeedbackView;
			actionFeedback.destroy();
		}
		m_court = null;
		m_ball = null;
		m_ballBone = null;
		m_ballFingerBone = null;
		m_ballFingerBone2 = null;
		m_centerBone = null;
		m_cache = null;
		m_player = null;
		m_headingCache = null;
		m_shadowTransform = null;
		m_playerTransform = null;
		base.unload();
	}
	
	/// <summary>
	/// Animation runs before position and attachment so that the attachment checks see the
	/// dribble-transition flags for this frame, and visibility runs last.
	/// </summary>
	public virtual void update()
	{
		Player3D self_;
		
		self_ = this;
		self_.updateAnimation();
		self_.updatePosition();
		self_.updateAttachment();
		self_.updateFeedbackText();
		updateBallIndicator();
		self_.updateVisibility();
	}

	public virtual void updateBallIndicator()
	{
		Player3D self_;
		
		self_ = this;
		// Text and colour are written only when the renderer state differs from hasBall(), so the
		// TextMesh is touched once per change rather than every frame; AI teams get empty text.
		if (m_redIndicator.renderer.enabled != m_player.hasBall())
		{
			m_redIndicator.renderer.enabled = m_player.hasBall();
			UnityEngine.TextMesh textMesh;
			
			textMesh = m_redIndicator.GetComponentInChildren(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
			if (!m_player.team.isHuman)
			{
				textMesh.text = string.Empty;
			}
			else
			{
				textMesh.text = self_.getPositionName(m_player.position);
				if (!m_player.hasBall())
				{
					textMesh.color = ColorUtility.HexToRGB("0x646464");
				}
				else
				{
					textMesh.color = ColorUtility.HexToRGB("0x961C22");
				}
			}
		} 
	}
	
	/// <summary>
	/// Maps position indices 0 to 4 to localized labels (0 gives the PG string, 4 the C string);
	/// any other index returns null.
	/// </summary>
	private string getPositionName(int index)
	{			
		switch (index)
		{
			case (0):
				return Localization.getString("TXT_POSITION_PG");
			case (1):
				return Localization.getString("TXT_POSITION_SG");
			case (2):
				return Localization.getString("TXT_POSITION_SF");
			case (3):
				return Localization.getString("TXT_POSITION_PF");
			case (4):
				return Localization.getString("TXT_POSITION_C");
		}
		return null;
	}
	
	public virtual void refreshPlayerBody3D()
	{
		m_playerView.SetActive(true);
		m_playerBody.refreshPlayerBody3D();
	}
	
	public virtual void setGestureVisible(bool p_visible)
	{
		if (!ReferenceEquals(m_gestureArrow, null))
		{
			m_gestureArrow[m_gestureIndex].setVisible(p_visible);
			m_gestureArrow[m_gestureIndex].model.setVisible(p_visible);
		}
	}
	
	public virtual void applyGestureVisibility()
	{
		int length;
		int i;

		GestureArrow3D gestureArrow;

		if (!ReferenceEquals(m_gestureArrow, null))
		{
			length = m_gestureArrow.Length;

			for (i = 0; i < length; i += 1)
			{
				gestureArrow = m_gestureArrow[i];
				gestureArrow.updateVisibility();
			}
		}
	}
	
	/// <summary>
	/// Hides every arrow, clears its button and rewinds the index to 0, so the next drawGesture
	/// targets the first arrow again.
	/// </summary>
	public virtual void resetGestures()
	{
		int length;
		int i;
		GestureArrow3D gestureArrow;

		if (!ReferenceEquals(m_gestureArrow, null))
		{
			length = m_gestureArrow.Length;
			for (i = 0; i < length; i += 1)
			{
				gestureArrow = m_gestureArrow[i];
				gestureArrow.setVisible(false);
				gestureArrow.model.setButton(null);
				gestureArrow.model.setVisible(false);
			}
			m_gestureIndex = 0;
		}
	}
	
	/// <summary>
	/// Has no bound check, so each call must be matched by an existing arrow before drawGesture or
	/// setGestureVisible uses the new index.
	/// </summary>
	public virtual void incrementGesture()
	{
		m_gestureIndex += 1;
	}
	
	public virtual void drawGesture(Button p_button)
	{
		if (!ReferenceEquals(m_gestureArrow, null))
		{
			m_gestureArrow[m_gestureIndex].model.setButton(p_button);
		}
	}
	
	private void updatePosition()
	{
		// The court maps the 2D court position into m_cache, whose y becomes the 3D z; the body is
		// then raised by height times 10, so a height of 0.5 puts it at y 5.
		m_court.convertTo3DPosition(m_player.position2D, m_cache);
		m_position.x = m_cache.x;
		m_position.y = (float)(m_player.height * 10.0f);
		m_position.z = m_cache.y;
		m_playerTransform.localPosition = m_position;
		// The shadow and indicator reuse the same x and z but stay on the floor at y 0, so they
		// remain under a jumping player.
		m_position.y = 0.0f;
		m_shadowTransform.localPosition = m_position;
		m_redIndicatorTransform.localPosition = m_position;

		int i;
		
		if (!ReferenceEquals(m_gestureArrow, null))
		{
			for (i = 0; i < m_gestureArrow.Length; i += 1)
			{
				m_gestureArrow[i].updatePosition();
			}
		}

		Vector2D cache = null;

		cache = m_headingCache;
		m_player.getSmoothedHeading(cache);
		// Atan2(x, y) measures from the +z axis, and 57.29578 converts radians to degrees: a
		// heading of (0, 1) gives 0°, and (1, 0) gives 90°. Only the body and shadow turn; the
		// indicator keeps its orientation.
		m_rotation.y = UnityEngine.Mathf.Atan2(cache.x, cache.y) * 57.29578f;
		m_playerTransform.eulerAngles = m_rotation;
		m_shadowTransform.eulerAngles = m_rotation;
	}
	
	private void updateAnimation()
	{
		string animName;

		animName = m_player.animation.name;

		// The Unity AnimationState casts to true when the clip exists on the view. A clip that
		// exists but is not yet playing marks a change of animation, so the previous dribble flag
		// becomes the transition flag before the new state is stored.
		if ((bool)m_playerView.animation[animName] && !m_playerView.animation.IsPlaying(animName))
		{
			m_isDribbleTransition = m_animationIsDribble;
			m_animationIsDribble = m_player.isDribbleActive();
		}
		m_animationController.update();
	}
	
	private void updateAttachment()
	{
		bool isActive;
		
		isActive = true;
		// The ball follows the prop bone only while the player's animation attaches it and the
		// ball model says this player owns it; each branch below sets that same bone.
		if (m_player.animation.isAttached() && m_ball.ball.isOwnedBy(m_player))
		{
			if ((m_crossFadeTime < UnityEngine.Time.time || m_player.isShooting() == isActive || m_isDribbleTransition == isActive)
				&& !m_player.isStealing() && !m_player.isIntercepting() && !m_player.isPassing())
			{
				m_ball.setTransform(m_ballBone);
			}
			else if (m_player.isStealing() || m_player.isIntercepting())
			{
				m_ball.setTransform(m_ballBone);
			}
			else
			{
				m_ball.setTransform(m_ballBone);
			}
		}
		else if (m_ball.getTransform() == m_ballBone)
		{
			// The ball is detached only if it still hangs on this player's bone, so a ball already
			// moved to another player's bone is left alone.
			m_ball.setTransform(null);
		}
	}
	
	private void updateFeedbackText()
	{
		int i;
		ActionFeedbackView actionFeedback;

		for (i = 0; i < m_actionFeedbacks.length; i += 1)
		{
			actionFeedback = m_actionFeedbacks[i] as ActionFeedbackView;
			actionFeedback.update();
		}
	}
	
	private void updateVisibility()
	{
		// SetActive is called only when the view's active state differs from the model, and the
		// shadow and indicator are switched together with the body.
		if (!m_player.visible)
		{
			if (m_playerView.active)
			{
				m_playerView.SetActive(false);
				m_shadow.SetActive(false);
				m_redIndicator.SetActive(false);
			}
		}
		else if (!m_playerView.active)
		{
			m_playerView.SetActive(true);
			m_shadow.SetActive(true);
			m_redIndicator.SetActive(true);
		}
	}
	
	public virtual Player getPlayer()
	{
		return m_player;
	}
	
	public virtual Vector2D getScreenLocation()
	{
		UnityEngine.Camera camera;
		UnityEngine.Vector3 screenLocation;
		UnityEngine.Vector3 pos;
		
		camera = root3D.camera;
		// Projects a point 40 units below the pelvis bone.
		pos = m_centerBone.position;
		pos.y -= 40;
		screenLocation = camera.WorldToScreenPoint(pos);
		m_cache.x = screenLocation.x;
		// WorldToScreenPoint counts y up from the bottom, so subtracting from the screen height
		// gives a y counted down from the top.
		m_cache.y = camera.GetScreenHeight() - screenLocation.y;
		return m_cache;
	}

	public virtual UnityEngine.Camera getCamera()
	{
		return root3D.camera;
	}
	
	public virtual void addFeedback(ActionFeedbackModel p_model)
	{
		UnityEngine.GameObject damnScale;
		ActionFeedbackView actionFeedback;
		int i;
		
		damnScale = m_playerBody.gameObject;
		// The new view first gets the current count as its index. Every entry is then renumbered,
		// so the indices are 0 to n-1 in list order.
		actionFeedback = new ActionFeedbackView(damnScale, this, p_model, m_actionFeedbacks.length);
		m_actionFeedbacks.push(actionFeedback);
		
		for (i = 0; i < m_actionFeedbacks.length; i += 1)
		{
			actionFeedback = m_actionFeedbacks[i] as ActionFeedbackView;
			actionFeedback.setIndex(i);
		}
	}
	
	public virtual UnityEngine.Transform getTransform()
    {
        return m_playerTransform;
    }
	
	public virtual void removeFeedback(ActionFeedbackView p_view)
	{
		// The remaining views are not renumbered here, so their indices can have a gap until the
		// next addFeedback renumbers them.
		m_actionFeedbacks.Remove(p_view);
	}
}
