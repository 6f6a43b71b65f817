/*
 * Draws a colour image scaled about its centre, with the scale taken from the scale property on
 * each update. render applies the scale to GUI.matrix around the rect's centre and then restores
 * the previous matrix, so later GUI drawing is unaffected. flip zeroes the scale vector and
 * records the timing and state, but the next update writes m_scale back into both axes.
 */
using UnityEngine;
using System;

[Serializable]
public class CardFlash : UIColorImage 
{
    [NonSerialized] 
    private static int IDLE;

    [NonSerialized] 
    private static float DURATION = 0.5f;
    
    [NonSerialized] 
    private static int SHRINK = 1;
    
    [NonSerialized] 
    private static int EXPAND = 2;
    
    private int m_state;
    private float m_startTime;
    private float m_currTime;
    private float m_endTime;
    private bool m_flipping;
    
    private Vector2 m_scaleVector;
    private Vector2 m_vector;
    
    public CardFlash()
    {
        m_vector = new Vector2 ();
        m_scaleVector = Vector2.one;
    }
    
    public override void render ()
    {
        Matrix4x4 back = GUI.matrix;
        m_vector.x = rect.x + rect.width * 0.5f;
        m_vector.y = rect.y + rect.height * 0.5f;
        GUIUtility.ScaleAroundPivot(m_scaleVector, m_vector);

        base.render ();
        
        GUI.matrix = back;
    }
    
    public override void update ()
    {
        base.update ();
         
        m_scaleVector.x = m_scale;
        m_scaleVector.y = m_scale;
    }
    
    /// <summary>
    /// The setter only stores the value, which reaches the drawn scale at the next update.
    /// </summary>
    public override float scale { set {  
            m_scale = value ;
        } }
    
    public virtual void flip ()
    {
        m_startTime = Time.time;
        m_scaleVector = Vector2.zero;
        
        m_endTime = m_startTime + DURATION;
        m_flipping = true;
        m_state = SHRINK;
        
    }

}
