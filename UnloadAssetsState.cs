/*
 * Releases unused assets. The first update starts Resources.UnloadUnusedAssets, and later updates
 * poll the returned AsyncOperation. Once it is done, the state changes to the successor linked to
 * UNLOADASSETS_STATE.
 */
using UnityEngine;

[System.Serializable]
public class UnloadAssetsState : GameState
{
    private AsyncOperation m_unloadOperation;

    public UnloadAssetsState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        // Cleared on entry so each visit starts a new unload instead of reusing a finished
        // operation.
        m_unloadOperation = null;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
        waitForUnload(p_gameController);
    }

    private object waitForUnload(GameController p_gameController)
    {
        // Starting the unload and checking isDone happen on separate updates, so at least two
        // updates pass before the state can change.
        if (null == m_unloadOperation)
        {
            m_unloadOperation = Resources.UnloadUnusedAssets();
        }
        else if (m_unloadOperation.isDone)
        {
            string newState = p_gameController.takeState(GameState.UNLOADASSETS_STATE);
            if (null != newState)
            {
                p_gameController.changeState(newState);
            }

        }

        return null;
    }
}
