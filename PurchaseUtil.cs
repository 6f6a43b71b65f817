using System;
using System.Collections;

/// <summary>
/// Starts a purchase paid with diamonds.
/// </summary>
[Serializable]
public class PurchaseUtil
{
	private Game m_game;

	public PurchaseUtil(Game p_game)
	{
		m_game = p_game;
	}

	/// <summary>
	/// Item 0 is the energy drink of the energy popup and goes to BUY_ENERGY; any other item is
	/// bought through BUY_ITEM with the request left in BaseService.apiData.
	/// </summary>
	public virtual void costDiamond(StoreItemVo p_item)
	{
		if (0 == p_item.storeItemId)
		{
			m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.BUY_ENERGY);
			return;
		}
		Hashtable apiData = BaseService.apiData;
		apiData.Clear();
		apiData["userId"] = m_game.user.userId;
		apiData["storeItemId"] = p_item.storeItemId;
		apiData["type"] = "client";
		m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.BUY_ITEM);
	}
}
