/*
 * Shot-clock widget: a nine-frame image list with a centred number label inside it. `gotoStop`
 * picks both the frame and the label from one time value in seconds.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class MatchCounter : UIContainer
{
    private UIImageList m_countDown;
    
    private UILabel m_time;

    public MatchCounter()
        : base(true)
    {
        UIFontStyle style = new UIFontStyle("Fonts/COLLEGE", Color.white);
        style.fontSize = 22;
        style.bold = true;

        // Frames are ordered 8 down to 0, so index 0 shows the "8" image and index 8 the "0"
        // image.
        UnityScript.Lang.Array images = (UnityScript.Lang.Array)new string[]{
            "InGame/InGame_HUD_Btn_ShotClock_8",
            "InGame/InGame_HUD_Btn_ShotClock_7",
            "InGame/InGame_HUD_Btn_ShotClock_6",
            "InGame/InGame_HUD_Btn_ShotClock_5",
            "InGame/InGame_HUD_Btn_ShotClock_4",
            "InGame/InGame_HUD_Btn_ShotClock_3",
            "InGame/InGame_HUD_Btn_ShotClock_2",
            "InGame/InGame_HUD_Btn_ShotClock_1",
            "InGame/InGame_HUD_Btn_ShotClock_0"
        };

        m_countDown = new UIImageList(images);
        m_countDown.height = m_countDown.width = 65;
        addElement(m_countDown);

        m_time = new UILabel(true);
        m_countDown.addElement(m_time);
        // A one-unit nudge left; the label matches the 65×65 image so `MiddleCenter` centres the
        // digits.
        m_time.x = -1;
        m_time.y = 0;
        m_time.width = m_countDown.width;
        m_time.height = m_countDown.height;
        m_time.style = style;
        m_time.alignment = TextAnchor.MiddleCenter;
        m_time.text = "0";
    }

    public virtual void gotoStop(float p_time)
    {
        // The fractional second is split into eighths to pick a frame; example: 2.3 gives
        // floor(2.4) = 2, index 6, label "3". Exactly 3.0 gives index 8, label "3".
        m_countDown.gotoIndex(Mathf.CeilToInt(8 - Mathf.FloorToInt(p_time % 1f * 8)));
        m_time.text = string.Empty + Mathf.CeilToInt(p_time);
    }

    public override void dispose()
    {
        base.dispose(true, true);
        m_countDown = null;
        m_time = null;
    }
}
