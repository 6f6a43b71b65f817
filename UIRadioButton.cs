using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A button that stays marked while selected: it then shows its "selectedState" image (its over
/// image when the layout gives none). The screen sets selected in its click callback.
/// </summary>
[Serializable]
public class UIRadioButton : UIButton
{
	protected bool m_selected;
	protected Texture2D m_selectedTexture;
	protected Texture2D m_unselectedTexture;

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		Hashtable selectedState = p_obj["selectedState"] as Hashtable;
		m_selectedTexture = (null == selectedState) ? m_overTexture : Resources.Load(UIElement.assetPath() + selectedState["image"]) as Texture2D;
		m_unselectedTexture = m_normalTexture;
	}

	public virtual bool selected
	{
		get { return m_selected; }
		set
		{
			m_selected = value;
			m_normalTexture = value ? m_selectedTexture : m_unselectedTexture;
			setNormalState(m_normalTexture);
			setOverState(m_normalTexture);
		}
	}
}
