/*
 * Base for the match HUD panels: it only records whether the panel is hidden. Subclasses call
 * `hide`/`unhide` here and then run their own slide tweens.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class MatchHUD : UIWindow
{
    private bool m_hudHidden;

    /// <summary>
    /// The argument is not used.
    /// </summary>
    public MatchHUD(bool p_boolean)
    {
    }

    public virtual void hide()
    {
        m_hudHidden = true;
    }

    public virtual void unhide()
    {
        m_hudHidden = false;
    }

    public virtual bool hudHidden
    {
        get
        {
            return m_hudHidden;
        }
    }
}
