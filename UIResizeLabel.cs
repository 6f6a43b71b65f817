using System;

/// <summary>
/// A label whose font shrinks, when a text is set, until the text fits on one line of its width.
/// </summary>
[Serializable]
public class UIResizeLabel : UILabel
{
	[NonSerialized]
	private static int MIN_SIZE = 8;

	protected int m_baseSize;

	public override string text
	{
		get { return base.text; }
		set
		{
			base.text = value;
			if (0 == m_baseSize)
			{
				m_baseSize = m_size;
			}
			m_size = m_baseSize;
			while (MIN_SIZE < m_size && 0 < m_width && m_width < textWidth(m_text, m_size))
			{
				m_size--;
			}
		}
	}

	public override int size
	{
		get { return base.size; }
		set
		{
			base.size = value;
			m_baseSize = value;
		}
	}
}
