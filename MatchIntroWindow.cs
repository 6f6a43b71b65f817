/*
 * Loads no layout; its constructor at once tells the game to start either a PvP match or a regular
 * match, chosen by the current match's isPvp flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchIntroWindow : UIContainer
{
    private Game m_game;
    
    public MatchIntroWindow(Game p_game) : base(true) 
    {
        m_game = p_game;
        if (m_game.getMatch().isPvp)
            m_game.handleMessage(0,GameState.START_PVP);
        else
            m_game.handleMessage(0,GameState.START_MATCH);
    }
    
    private void _setup()
    {
    }
    
    public override void dispose()
    {
        m_game = null;
        
        base.dispose(true, true);
    }
}
