using UnityEngine;

/// <summary>
/// Plays on a player's model the clip his PlayerAnimation names: the clip in use runs, the others
/// stand still. A model without that clip keeps what it had.
/// </summary>
[System.Serializable]
public class AnimationController
{
	private Player m_player;
	private Animation m_animation;
	private string m_current;

	public AnimationController(Player p_player, Animation p_animation)
	{
		m_player = p_player;
		m_animation = p_animation;
	}

	public virtual void update()
	{
		if (null == m_animation)
		{
			return;
		}
		string name = m_player.animation.name;
		if (name == m_current)
		{
			return;
		}
		AnimationState next = m_animation[name];
		if (!next)
		{
			return;
		}
		if (null != m_current)
		{
			AnimationState old = m_animation[m_current];
			if (old)
			{
				old.speed = 0f;
			}
		}
		next.speed = 1f;
		m_current = name;
	}
}
