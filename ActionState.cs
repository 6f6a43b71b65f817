/*
 * Contract for action states run by an ActionStateMachine: enter, execute with an alpha value,
 * exit, and message handling.
 */
using UnityEngine;
using Boo.Lang;

public interface ActionState
{
    void enter(ActionStateMachine p_stateMachine);
    void execute(ActionStateMachine p_stateMachine, double p_alpha);
    void exit(ActionStateMachine p_stateMachine);
    bool handleMessage(GameMessage p_msg, ActionStateMachine p_stateMachine);
    object isInteruptable { get; }
}
