using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// A one-time offer of the user: the store items it sells (addedItemList, OtoAddedItemVos) and how
/// many of each are left.
/// </summary>
[Serializable]
public class OneTimeOfferVo
{
	private int m_otoId;
	private Array m_addedItemList;

	public OneTimeOfferVo()
	{
		m_addedItemList = new Array();
	}

	public virtual void deserialize(Hashtable p_vo)
	{
		m_otoId = Card.readInt(p_vo, "otoId", m_otoId);
		ArrayList items = p_vo["addedItemList"] as ArrayList;
		if (null != items)
		{
			m_addedItemList = new Array();
			for (int i = 0; i < items.Count; i++)
			{
				OtoAddedItemVo item = new OtoAddedItemVo();
				item.deserialize(items[i] as Hashtable);
				m_addedItemList.push(item);
			}
		}
	}

	public virtual int otoId
	{
		get { return m_otoId; }
	}

	public virtual Array addedItemList
	{
		get { return m_addedItemList; }
	}
}
