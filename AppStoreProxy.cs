/*
 * Starts an in-game item purchase on one of several payment paths and later reports the outcome to
 * a callable supplied by the caller. purchaseItem picks the path from the channel. The "Huawei"
 * path builds a payment parameter table from the name and price tables and hands it to
 * HuaweiPayHelper, and the other path opens a full-screen web view on a server payment page. Each
 * path stores the callback, item number and user id in fields and sets a delegate on the game's
 * appPurchaseCallback. That delegate sends the native result to the matching onPurchaseFinished
 * method, which reads those fields, so a purchase started before the last one finishes replaces
 * the pending state.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AppStoreProxy {

	private Game m_game;
	// app store
	private int m_otoId = -1;

	/// <summary>
	/// Set by every purchase path and called by the finished handlers, so a handler must not run
	/// before a purchase has started.
	/// </summary>
	private ICallable m_call;
	private string m_itemId;
	private string m_userId;
	private string m_sku;
	/// <summary>
	/// All three tables are keyed by the item number as a string; each getter falls back to
	/// "ITEM_NOT_DEFINED" for an absent key.
	/// </summary>
	private Hashtable m_skuLookup, m_nameLookup, m_priceLookup;
	private string m_transactionId;

	/// <summary>
	/// "__Internal" binds these to native functions linked into the app binary itself rather than
	/// to a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void _loadStore();

	[DllImport ("__Internal")]
	public static extern bool _canMakePurchases();

	[DllImport ("__Internal")]
	public static extern void _requestProductData();

	[DllImport ("__Internal")]
	public static extern void _purchase(string id);

	/// <summary>
	/// The name and price tables hold the same key set, so for an item defined in one, both lookups
	/// find a value.
	/// </summary>
	public AppStoreProxy(Game p_game) {
		m_otoId = -1;
		m_game = p_game;

		// 物品名称
		m_nameLookup = new Hashtable() {
			{"1", "10瓶活力药水"},
			{"2", "30瓶活力药水"},
			{"3", "90瓶活力药水"},
			{"13","2000金币"},
			{"14","10000金币"},
			{"15", "60000金币"},
			{"16", "180000金币"},
			{"17", "400000金币"},			
			{"8", "3个时间重置包"},
			{"9", "10个时间重置包"},
			{"10", "40个时间重置包"},
			{"11", "新手大礼包"},
			{"12", "精英大礼包"},
			{"18", "全明星大礼包"},
			{"19", "新手大礼包"},
			{"20", "精英大礼包"},
			{"21", "全明星大礼包"},
			{"27", "能量上限提升1"},
			{"28", "能量上限提升2"},
			{"29", "能量上限提升3"},
			{"30", "能量上限提升4"},
			{"31", "能量上限提升5"} 
		};

		// 物品价格
		m_priceLookup = new Hashtable() {
			{"1", "6.00"},
			{"2", "12.00"},
			{"3", "30.00"},
			{"13", "6.00"},
			{"14", "25.00"},
			{"15", "128.00"},
			{"16", "328.00"},
			{"17", "648.00"},
			{"8","6.00"},
			{"9","18.00"},
			{"10","68.00"},
			{"11","18.00"}, 
			{"12","45.00"},
			{"18","158.00"},
			{"19","18.00"}, 
			{"20","45.00"},
			{"21","158.00"},
			{"27","6.00"},
			{"28","6.00"},
			{"29","12.00"},
			{"30","12.00"},
			{"31","30.00"}
		};

	}
	
	private string getSKUbyItemNumber(string itemNumber)
	{
		// The Hashtable indexer yields null for a missing key, and `as string` yields null for a
		// non-string value, so both cases fall back to the sentinel.
		string sku = m_skuLookup[itemNumber] as string; 

		return null != sku ? sku : "ITEM_NOT_DEFINED";
	}  

	private string getNamebyItemNumber(string itemNumber)
	{
		string name = m_nameLookup[itemNumber] as string;
		
		return null != name ? name : "ITEM_NOT_DEFINED";
	}  

	private string getPricebyItemNumber(string itemNumber)
	{
		string price = m_priceLookup[itemNumber] as string;
		
		return null != price ? price : "ITEM_NOT_DEFINED";
	}  

	/// <summary>
	/// Records p_otoId before taking the same route as the three-argument overload.
	/// </summary>
	public virtual void purchaseItem(string itemNumber, ICallable p_callback,string userId, int p_otoId) {
		m_otoId = p_otoId;
		purchaseItem(itemNumber, p_callback, userId);
	}

	public virtual void purchaseItem(string itemNumber, ICallable p_callback, string userId) {
		// This is an exact, case-sensitive match; every other channel value takes the web-view
		// path.
		if (Environment.getChannel() == "Huawei")
			purchaseItemForHuawei(itemNumber, p_callback, userId);
		else
			purchaseItemForAndroid (itemNumber, p_callback, userId);
	}

	private void purchaseItemForHuawei(string itemNumber, ICallable callback, string userId)
	{
		string itemName = getNamebyItemNumber(itemNumber);
		string price = getPricebyItemNumber(itemNumber);

		Debug.Log("Start to purchase item: " + itemNumber + " from Huawei.");
		m_call = callback;
		m_itemId = itemNumber;
		m_userId = userId;
		Hashtable param = new Hashtable ();
		// The amount is the price string from the table, e.g. item "2" sends "12.00".
		param ["amount"] = price;
		param ["productName"] = itemName;
		param ["productDesc"] = itemName;
		// Joins the user id, item number and current tick count, e.g. user "42" and item "2" give
		// "bask-h-42-2-" followed by the ticks, so repeat purchases of one item get different ids.
		param ["requestId"] = "bask-h-"+userId+"-"+itemNumber+"-"+DateTime.Now.Ticks;
		param ["notifyUrl"] = Environment.getHost () + GameServerPath.HUAWEI_NOTIFY;
		// This is set before the pay call so that the result is routed here. It needs at least
		// three arguments, and non-string arguments become null through `as`.
		m_game.appPurchaseCallback = new CallableDelegate(delegate(object[] args) { onPurchaseFinishedForHuawei(args[0] as string, args[1] as string, args[2] as string); return null; }); 
		HuaweiPayHelper.callHuaweiPay (param);
	}
	
	private void purchaseItemForIOS(string itemNumber, ICallable callback, string userId)
	{
		m_sku = getSKUbyItemNumber(itemNumber);

		Debug.Log("Start to purchase item: " + m_sku + " from App store.");
		m_call = callback;
		m_itemId = itemNumber;
		m_userId = userId;
		m_transactionId = string.Empty;
		m_game.appPurchaseCallback = new CallableDelegate(delegate(object[] args) { onPurchaseFinishedForIOS(args[0] as string); return null; }); 
		_purchase(m_sku);
	}
	
	private void purchaseItemForAndroid(string itemNumber, ICallable callback, string userId)
	{
		Debug.Log("Start to purchase item: " + itemNumber + " from Ali store.");
		m_call = callback;
		m_itemId = itemNumber;
		m_userId = userId;
		m_game.appPurchaseCallback = new CallableDelegate(delegate(object[] args) { onPurchaseFinishedForAndroid(args[0] as string, args[1] as string, args[2] as string); return null; }); 
		// For example, user "42" and item "2" give host + CREATE_PAYMENT + "?userId=42&itemId=2";
		// the values are concatenated without encoding.
		string url = Environment.getHost() + GameServerPath.CREATE_PAYMENT + "?userId=" + m_userId + "&itemId=" + m_itemId;
		WebViewHelper.InitWithFullScreen(url);
	}
	
	public virtual void onPurchaseFinishedForIOS(string receipt) {
		// A null or empty receipt counts as failure. The callback gets [item number, success flag,
		// receipt].
		if (receipt == string.Empty || receipt == null) {
			Debug.Log("Error in onAppPurchasedFinished");
			m_call.Call(new object[] { m_itemId, false, receipt });
		} else {
			m_call.Call(new object[] { m_itemId, true, receipt });
		}	
	}

	/// <summary>
	/// Success depends only on outradeNo. The argument shape, [outradeNo, tradeNo, sign, flag, item
	/// number], differs from the iOS one, so the callback must match the path used.
	/// </summary>
	public virtual void onPurchaseFinishedForAndroid(string outradeNo, string tradeNo, string sign) {
		if (outradeNo == string.Empty || outradeNo == null) {
			Debug.Log("Error in onAppPurchasedFinished");
			m_call.Call(new object[] { outradeNo, tradeNo, sign, false, m_itemId });
		} else {
			m_call.Call(new object[] { outradeNo, tradeNo, sign, true, m_itemId });
		}
	}

	/// <summary>
	/// Success depends only on sign, and the arguments have the same five-slot shape as the Android
	/// handler.
	/// </summary>
	public virtual void onPurchaseFinishedForHuawei(string @params, string requestId, string sign) {
		if (sign == string.Empty || sign == null) {
			Debug.Log("Error in onHuaweiPurchasedFinished");
			m_call.Call(new object[] { @params, requestId, sign, false, m_itemId });
		} else {
			m_call.Call(new object[] { @params, requestId, sign, true, m_itemId });
		}
	}
}
