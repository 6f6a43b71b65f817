/*
 * Contract for player states run by a PlayerStateMachine: lifecycle calls, message handling,
 * choosing a new action, and a rules file name.
 */
using UnityEngine;
using Boo.Lang;

public interface PlayerState
{
    void enter(PlayerStateMachine p_stateMachine);
    void execute(PlayerStateMachine p_stateMachine, double p_alpha);
    void exit(PlayerStateMachine p_stateMachine);
    bool handleMessage(GameMessage p_msg, PlayerStateMachine p_stateMachine);
    void chooseNewAction(PlayerStateMachine p_stateMachine);
    string rulesFileName();
}
