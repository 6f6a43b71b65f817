using UnityEngine;

/// <summary>
/// A feedback text floating over a player: it rises while it comes in, holds, fades out, and
/// removes itself once its model is finished. Texts over one player stack by index.
/// </summary>
[System.Serializable]
public class ActionFeedbackView
{
	/// <summary>Scene units above the player's origin, and between stacked texts.</summary>
	[System.NonSerialized]
	private static float BASE_HEIGHT = 90f;
	[System.NonSerialized]
	private static float STACK_SPACING = 15f;
	[System.NonSerialized]
	private static float RISE = 20f;

	private GameObject m_object;
	private TextMesh m_text;
	private Player3D m_player3D;
	private ActionFeedbackModel m_model;
	private int m_index;

	public ActionFeedbackView(GameObject p_parent, Player3D p_player3D, ActionFeedbackModel p_model, int p_index)
	{
		m_player3D = p_player3D;
		m_model = p_model;
		m_object = new GameObject("ActionFeedback");
		m_object.transform.parent = p_parent.transform;
		m_text = m_object.AddComponent<TextMesh>();
		m_text.text = p_model.text;
		m_text.color = p_model.color;
		setIndex(p_index);
		update();
	}

	public virtual void setIndex(int p_index)
	{
		m_index = p_index;
		m_model.stackIndex = p_index;
	}

	public virtual void update()
	{
		if (m_model.finished)
		{
			destroy();
			return;
		}
		float rise = RISE;
		Color color = m_model.color;
		if (ActionFeedbackModel.IN_TRANSITION == m_model.animationName)
		{
			rise = (float)(RISE * m_model.animationPercentage);
			color.a = (float)m_model.animationPercentage;
		}
		else if (ActionFeedbackModel.OUT_TRANSITION == m_model.animationName)
		{
			color.a = (float)(1 - m_model.animationPercentage);
		}
		else if (ActionFeedbackModel.WAIT_ANIMATION == m_model.animationName)
		{
			color.a = 0f;
		}
		m_text.color = color;
		m_object.transform.localPosition = new Vector3(0f, BASE_HEIGHT + m_index * STACK_SPACING + rise, 0f);
	}

	/// <summary>
	/// Takes the text out of the scene and out of its player's list.
	/// </summary>
	public virtual void destroy()
	{
		if (null != m_object)
		{
			m_object.transform.parent = null;
			m_object.SetActive(false);
			m_object = null;
		}
		m_player3D.removeFeedback(this);
	}
}
