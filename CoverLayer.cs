/*
 * Places two colour bars of equal width at the left and right screen edges, sized from a fixed X
 * margin converted into UI units.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class CoverLayer : UIContainer
{
    private UIColorImage m_leftCover;
    private UIColorImage m_rightCover;
    private float m_width;

    public CoverLayer(bool p_init, float p_fixedX) : base(p_init)
    {
        // Converts pixels to UI units; example: 40 with factor 2 gives width 20.
        m_width = p_fixedX / UIElement.s_screenXFactor;

        parseFile("UIData/CoverLayer");
        _setupLocal();
    }

    private void _setupLocal()
    {
        m_leftCover = getView("leftCoverBg") as UIColorImage;
        m_leftCover.x = 0;
        m_leftCover.width = m_width;

        m_rightCover = getView("rightCoverBg") as UIColorImage;
        // Right edge in UI units minus the width; example: screen 960, factor 2, width 20 gives x
        // 460.
        m_rightCover.x = Screen.width / UIElement.s_screenXFactor - m_width;
        m_rightCover.width = m_width;
    }

    public override void update()
    {
        base.update();
    }
}
