using System;
using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Fetches the items of one store category (BaseService.apiData["storeCategory"]) and keeps them
/// in s_storeData by category and in s_itemTable by item id. Goes to the state linked to
/// GET_STOREDATA; with no link it is a category switch, and the open store redraws its list.
/// </summary>
[System.Serializable]
public class GetStoreState : GameAPIState
{
	/// <summary>Category (int) to the Array of its StoreItemVo, as the server sent them.</summary>
	public static Hashtable s_storeData = new Hashtable();
	/// <summary>Store item id (string) to the item's Hashtable from the server.</summary>
	public static Hashtable s_itemTable = new Hashtable();

	private Game m_game;
	private int m_category;
	private bool m_finished;
	private bool m_done;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;
		m_done = false;

		// Same default as the store screen: the diamond category.
		if (null == BaseService.apiData["storeCategory"])
			BaseService.apiData["storeCategory"] = (int)UILayer.ScreenName.DiamondStoreScreen;
		int category = Convert.ToInt32(BaseService.apiData["storeCategory"]);
		m_category = category;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["category"] = category;
		ServiceLayer.getService().getStoreItemList(data, new ApiCallback<string>(delegate(string p_string) { onCallFinish(p_string, category); }));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (m_done) return;
		// The base update (which opens the loading screen) runs only while the call is out.
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		m_done = true;
		hideLoadScreen();

		string next = p_gameController.takeState(GameState.GET_STOREDATA);
		if (null != next)
		{
			p_gameController.changeState(next);
			return;
		}

		StoreScreen screen = m_game.getUI().findScreenByName("storeScreen") as StoreScreen;
		Array items = s_storeData[m_category] as Array;
		if (null != screen && null != items)
		{
			User user = m_game.user as User;
			Array filtered = filterOTOItems(items, user.OTO);
			user.filterItemRecord(filtered);
			filterUnlockOptions(filtered);
			screen.setStoreItems(filtered, m_category);
		}
	}

	private void onCallFinish(string p_string, int p_category)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			Hashtable response = jsonResponse["response"] as Hashtable;
			ArrayList list = response["storeItemVos"] as ArrayList;
			Array items = new Array();
			if (null == StoreScreen.s_imageList)
				StoreScreen.s_imageList = new Hashtable();
			for (int i = 0; i < list.Count; i++)
			{
				Hashtable itemHash = list[i] as Hashtable;
				StoreItemVo item = new StoreItemVo();
				item.deserialize(itemHash);
				items.push(item);

				string id = itemHash["storeItemId"].ToString();
				s_itemTable[id] = itemHash;
				// The store reads an icon for every item it draws, so an item without one gets an
				// empty path.
				StoreScreen.s_imageList[id] = null != itemHash["image"] ? itemHash["image"].ToString() : string.Empty;
			}
			s_storeData[p_category] = items;
		}
		m_finished = true;
	}

	/// <summary>
	/// Returns a new Array of the items the player can see with the one-time offers p_otos: an item
	/// that no offer names is kept; an item an offer names is kept, with that offer as its oto, while
	/// the offer has purchases of it left (unlimited or limit above 0), and left out once they are
	/// used up. p_items itself is not changed, apart from each item's oto.
	/// </summary>
	public static Array filterOTOItems(Array p_items, Array p_otos)
	{
		Array result = new Array();
		for (int i = 0; i < p_items.length; i++)
		{
			StoreItemVo item = p_items[i] as StoreItemVo;
			item.oto = null;
			bool offered = false;
			for (int j = 0; null != p_otos && j < p_otos.length && null == item.oto; j++)
			{
				OneTimeOfferVo offer = p_otos[j] as OneTimeOfferVo;
				for (int k = 0; k < offer.addedItemList.length; k++)
				{
					OtoAddedItemVo added = offer.addedItemList[k] as OtoAddedItemVo;
					if ((int)added.itemId != (int)item.storeItemId) continue;
					offered = true;
					if (added.unlimited || added.limit > 0)
					{
						item.oto = offer;
						break;
					}
				}
			}
			if (!offered || null != item.oto) result.push(item);
		}
		return result;
	}

	/// <summary>
	/// Removes from p_items the unlock options: the items another item of the list names as its
	/// unlockOptionId. They are bought through the locked item, not shown on their own.
	/// </summary>
	public static void filterUnlockOptions(Array p_items)
	{
		for (int i = p_items.length - 1; i >= 0; i--)
		{
			StoreItemVo option = p_items[i] as StoreItemVo;
			for (int j = 0; j < p_items.length; j++)
			{
				StoreItemVo item = p_items[j] as StoreItemVo;
				if ((int)item.unlockOptionId != 0 && (int)item.unlockOptionId == (int)option.storeItemId)
				{
					p_items.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The item of p_items whose storeItemId is p_unlockOptionId, or null.
	/// </summary>
	public static StoreItemVo findUnlockOption(Array p_items, int p_unlockOptionId)
	{
		for (int i = 0; i < p_items.length; i++)
		{
			StoreItemVo item = p_items[i] as StoreItemVo;
			if ((int)item.storeItemId == p_unlockOptionId) return item;
		}
		return null;
	}
}
