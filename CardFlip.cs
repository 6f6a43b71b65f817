/*
 * A button that plays a horizontal flip: flip starts a shrink, update advances it each frame from
 * Time.time, and render applies the current scale around the rect's centre, restoring GUI.matrix
 * afterwards. The width scale falls from 1 to 0 over half of DURATION and then calls midFlip. It
 * then rises back to 1 over the other half and calls endFlip, and both callbacks receive this
 * button.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CardFlip : UIButton 
{
    /// <summary>
    /// Left at zero, this is the state once a flip ends.
    /// </summary>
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
    
    private ICallable m_midFlip;
    private ICallable m_endFlip;
    
    public CardFlip()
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
        
        if( m_flipping )
        { 
            m_currTime = Time.time - m_startTime;
            if( m_state == SHRINK )
                calculateShrink();
            else if( m_state == EXPAND )
                calculateExpand();
        }
    }
    
    private void calculateShrink()
    {
        float i = 0 ;
        // Half the duration is 0.25 s, so 0.1 s after the start gives 1 - 0.4 = 0.6.
        i = m_currTime / (DURATION*0.5f);
        i =  1-i ;
        
        if( i <= 0 )
        {
            i = 0 ;
            if( null != m_midFlip )
                m_midFlip.Call( new object[] { this } );
            
            // Restarting the clock makes the expand phase count its time from the midpoint.
            m_startTime = Time.time;
            m_state = EXPAND;
        }
         
        m_scaleVector.x = i+0.0001f ;
    }

    private void calculateExpand()
    {
        float i = 0 ;
        i = m_currTime / (DURATION*0.5f);
         
        if( i > 1 )
        {
            m_flipping = false;
            i = 1 ;
            if( null != m_endFlip )
                m_endFlip.Call( new object[] { this } );  
            
            m_state= IDLE;
        }

		// Keeps the first expand frame from having a zero width scale.
		if( i <= 0)
			i = 0.00001f;

        m_scaleVector.x = i ;
    }
    
    /// <summary>
    /// Calling this again mid-flip restarts the shrink from full width.
    /// </summary>
    public virtual void flip()
    {
        m_startTime = Time.time;
        m_scaleVector = Vector2.one;
        
        m_endTime = m_startTime + DURATION;
        m_flipping = true;
        m_state = SHRINK;
        
    }
    
    public virtual object midFlip {
        // Converts the assigned value to a Boo callable through the Boo runtime; it is later
        // called with this button as its only argument.
        set { m_midFlip = (ICallable) RuntimeServices.Coerce( value, typeof(ICallable) ); }
    }
    public virtual object endFlip {
        set { m_endFlip = (ICallable) RuntimeServices.Coerce( value, typeof(ICallable) ); }
    }
}
