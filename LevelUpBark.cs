using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A "+N" that floats up and fades out over a second, then calls its callback with itself and
/// goes away.
/// </summary>
[Serializable]
public class LevelUpBark : UILabel
{
	[NonSerialized]
	public static float RISE = 40;

	protected int m_value;
	protected ICallable m_callback;

	public LevelUpBark()
	{
		m_width = 80;
		m_height = 30;
		m_size = 24;
		m_color = new Color(0.2f, 1f, 0.2f, 1f);
		m_alignment = TextAnchor.MiddleCenter;
	}

	public virtual int value
	{
		get { return m_value; }
		set
		{
			m_value = value;
			text = "+" + value;
		}
	}

	public virtual object callback
	{
		set { m_callback = UIElement.toCallable(value); }
	}

	public virtual void startAnimation()
	{
		alpha = 1;
		tweenTo(1f, 0, new UnityScript.Lang.Array(new object[] { new Hash { { "target", TargetVar.Y }, { "value", y - RISE } }, new Hash { { "target", TargetVar.alpha }, { "value", 0f } } }), new UICallable(new Action(finish)), 2);
	}

	private void finish()
	{
		if (null != m_callback)
		{
			m_callback.Call(new object[] { this });
		}
		dispose();
	}
}
