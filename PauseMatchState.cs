/*
 * Declares a pause state with no overrides of GameState's behaviour.
 */
using UnityEngine;

[System.Serializable]
public class PauseMatchState : GameState
{
    public PauseMatchState()
    {
    }
}
