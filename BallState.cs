/*
 * Contract for ball states: enter, execute with an alpha value, exit.
 */
using UnityEngine;
using Boo.Lang;

public interface BallState
{
    void enter(BallStateMachine p_stateMachine);
    void execute(BallStateMachine p_stateMachine, double p_alpha);
    void exit(BallStateMachine p_stateMachine);
}
