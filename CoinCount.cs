/*
 * Shows an integer with comma grouping and can count up or down to a new value over time.
 * `tickToValue` records the start time and distance. Each `update` then eases the label from the
 * base value toward the target until the set duration passes, then snaps to the target.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CoinCount : UIContainer
{
    /// <summary>
    /// Seconds a full count takes; 1.8 unless `fullTweenTime` sets it.
    /// </summary>
    private float m_fullTweenTime;

    private bool m_tick;

    private UILabel m_label;

    /// <summary>
    /// Value the current count starts from; set by `value` or by finishing a count.
    /// </summary>
    private int m_baseValue;

    private int m_distValue;

    private int m_targetValue;

    private float m_time;

    /// <summary>
    /// False in every new instance, so both constructors always apply the 1.8 default.
    /// </summary>
    private bool _initialized;

    public CoinCount(UILabel p_label)
        : base(true)
    {
        if (!_initialized)
        {
            m_fullTweenTime = 1.8f;

            _initialized = true;
        }

        m_label = p_label;
    }

    public CoinCount()
        : base(true)
    {
        if (!_initialized)
        {
            m_fullTweenTime = 1.8f;

            _initialized = true;
        }

        m_label = new UILabel(true);
    }

    /// <summary>
    /// Sets the number at once without a tween; an active count keeps running from the new base.
    /// </summary>
    public virtual object value
    {
        set
        {
            m_baseValue = RuntimeServices.UnboxInt32(value);
            m_label.text = format(string.Empty + value);
        }
    }

    /// <summary>
    /// Walks digits right to left and puts a comma before every fourth; example: "1234567" becomes
    /// "1,234,567".
    /// </summary>
    public virtual string format(string p_value)
    {
        string formattedString = string.Empty;

        int pos = 0;
        for (int i = p_value.Length - 1; i >= 0; i--)
        {
            if (pos == 3)
            {
                pos = 0;
                formattedString = "," + formattedString;
            }

            formattedString = p_value[i] + formattedString;
            ++pos;
        }

        return formattedString;
    }

    public virtual void tickToValue(int p_value)
    {
        m_time = Time.time;
        m_targetValue = p_value;
        // Distance from the current base, so a lower target counts down.
        m_distValue = m_targetValue - m_baseValue;
        m_tick = true;
    }

    public override void update()
    {
        base.update();

        if (!m_tick)
            return;

        double dt = Time.time - m_time;
        float dp = (float)(dt / m_fullTweenTime);

        // Past the duration it snaps to the exact target and makes it the new base.
        if (!(dp <= 1f))
        {
            m_tick = false;
            m_label.text = format(string.Empty + m_targetValue);
            m_baseValue = m_targetValue;
            return;
        }

        // Squaring makes the count start slowly and speed up; example: base 100, target 1100, 0.9
        // s of 1.8 gives 0.25 and shows "350".
        dp *= dp;

        int currentValue = (int)(m_baseValue + m_distValue * dp);
        m_label.text = format(string.Empty + currentValue);
    }

    public virtual object fullTweenTime
    {
        set
        {
            m_fullTweenTime = RuntimeServices.UnboxSingle(value);
        }
    }
}
