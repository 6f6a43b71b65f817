/*
 * Builds and drives the in-game store screen: a tab strip of categories above a swipeable grid of
 * store items, with a description label and a single purchase button. Choosing a tab disables the
 * tabs, writes the category id into the shared BaseService.apiData table and posts a store-data
 * request. setStoreItems then takes the filtered item list, redraws the grid, selects a default
 * item and turns the tabs back on. Coin and diamond prices go through a confirmation popup and a
 * balance check, and real-money prices go through a channel-specific platform purchase. Both paths
 * end by filling apiData and posting a BUY_ITEM message, and the panel button stays disabled while
 * a request is pending.
 */
using System;
using System.Collections;
using UnityEngine;
//APP_START
using UnityScript.Lang;
//APP_END

	[System.Serializable]
	public class StoreScreen : UIEADBarWindow
	{
		//------------------------------------------------------
		[NonSerialized]
		public static float TRANSITION_TIME = 0.5f;
		/// <summary>
		/// Tab labels, drawn by drawCategroyElement in this order; position i here lines up with
		/// CATEGORY_ICONS[i] and CATEGORY_ID[i].
		/// </summary>
		[NonSerialized]
		private static UnityScript.Lang.Array CATEGORY_NAME = (UnityScript.Lang.Array)(System.Array)new string[] {"Diamonds", "Cards", "Resources", "VIP"};
		[NonSerialized]
		private static string[] CATEGORY_ICONS = new string[] {"HUD/V2/Diamond", "Store/Store_Icon_Cards", "Store/Store_Icon_Boosts", "Store/Store_Icon_Boosts"};
		/// <summary>
		/// Maps a tab index to the store category id sent to the server. For example, tab 2
		/// ("Resources") sends 11, and setCategory does the reverse lookup.
		/// </summary>
		[NonSerialized]
		private static int[] CATEGORY_ID = new int[] {10, 12, 11, 13};
		/// <summary>
		/// Indexed by the user's VIP level to fill the "Y" placeholder in the description of item
		/// 128; it covers levels 0 through 8.
		/// </summary>
		[NonSerialized]
		private static string[] VIP_BUY_MAX_ENERGY_TIMES = new string[] {"0","0","0","0","1","2","3","4","5"};
		/// <summary>
		/// Same as the table above but for item 129, also indexed by VIP level 0 through 8.
		/// </summary>
		[NonSerialized]
		private static string[] VIP_BUY_MAX_CARD_SAPCE_TIMES = new string[] {"0","0","0","1","2","3","4","5","6"};
		/// <summary>
		/// Maps an item id string to an image path; when it is set, drawPageElement uses it to pick
		/// the card image and its size.
		/// </summary>
		[NonSerialized]
		public static Hashtable s_imageList;
		/// <summary>
		/// Coin amounts keyed by store item id, read only on the diamond purchase path to warn when
		/// the purchase would push coins past the wallet maximum.
		/// </summary>
		[NonSerialized]
		private static Hashtable ITEM_COINS = new Boo.Lang.Hash {
			{108, 2000},
			{109, 10000},
			{110, 60000},
			{111, 200000},
			{112, 400000}
		};
		//------------------------------------------------------
// APP_START
		private UILabel m_numCoins;
		private UILabel m_pageNum;
		private LoadingScreen m_loadScreen;
		private UIPageTable m_categoryTable;
		private UISwipeList m_pageTable;
		private UIRadioButton m_category;
		/// <summary>
		/// Current category id; it is overwritten from CATEGORY_ID on a tab click and from the
		/// argument of setStoreItems.
		/// </summary>
		private int	m_categoryInt;
		/// <summary>
		/// Grid button currently highlighted; its name ends in "set,index" and that suffix is used
		/// to find the matching selected and lighting images.
		/// </summary>
		private UIButton m_item;
		/// <summary>
		/// Data behind m_item; onPurchaseItem copies it into m_itemData, which the rest of the
		/// purchase flow reads.
		/// </summary>
		private StoreItemVo m_selectedItem;
		private UIImage m_panel;
		private UILabel m_description;
		private StoreItemVo m_itemData;
		/// <summary>
		/// Screen that opened the store; backCallback reads it and dispose resets it to Unknown.
		/// </summary>
		[NonSerialized]
		public static FromScreen s_fromScreen = FromScreen.Unknown;
// APP_END

		private int m_defaultClick = 0;

		/// <summary>
		/// Parses the layout first, because every getView call below depends on it; _setupLocal
		/// must run before _setupItemList because setStoreItems uses the tables it creates.
		/// </summary>
		public StoreScreen(Game p_game) : base(p_game)
		{
			parseFile("UIData/StoreMain");
			name = "storeScreen";
			_setupLocal();
			_setupItemList();
			_spawnDummy();	//To avoid the first-frame freezing
			addReturnCallback(new MethodCallable(new Action<UIButton>(backCallback)));
		}

		/// <summary>
		/// Returns to the enhance screen when the store was opened from there, fading out and
		/// disposing this screen; any other origin goes to the landing screen.
		/// </summary>
		private void backCallback(UIButton p_button)
		{
			// APP_START
			if(s_fromScreen == FromScreen.EnhancePlayerScreenV2){
				fadeOut(new MethodCallable(new Action(dispose)));
				m_game.getUI().showScreen(UIScreenType.EnhancePlayerScreenV2);
			}else{
				toLanding();
			}
			
			// APP_END
		}

		/// <summary>
		/// Spawns the dummy to avoid the first-frame freezing
		/// </summary>
		private void _spawnDummy()
		{
			// The animation is added invisible with alpha 0 and disposed straight away, so only
			// its construction and first add take place here.
			StoreRevealAnimation storeDummy = new StoreRevealAnimation(m_game);
			storeDummy.visible = false;
			storeDummy.alpha = 0;
			addElement(storeDummy);
			storeDummy.dispose(false);
		}
		
		// APP_START
		public virtual void setCategory(int p_id)
		{
			// Changes only the tab visuals; it does not send a data request. An id that is not in
			// CATEGORY_ID falls back to tab 0.
			if (m_category != null) unselectCategory(m_category);
			
			int index = 0;
			for (int i = 0; i < CATEGORY_ID.Length; i++) if (CATEGORY_ID[i] == p_id) {
				index = i;
				break;
			}
			
			// For example, setCategory(11) finds index 2 and selects "categoryBtn.2".
			m_category = m_categoryTable.getView("categoryBtn."+index) as UIRadioButton;
			selectCategory(m_category);
		}
		// APP_END
		
		private void _setupItemList(int p_category)
		{
			// The item list passes through four steps before it is drawn: the raw category list,
			// OTO offers filtered against the user's OTO data, the user's own item-record filter,
			// then the unlock-option filter.
			UnityScript.Lang.Array items = GetStoreState.s_storeData[p_category] as UnityScript.Lang.Array;
			UnityScript.Lang.Array filteredItems = GetStoreState.filterOTOItems(items, (m_game.user as User).OTO);
			(m_game.user as User).filterItemRecord(filteredItems);
			GetStoreState.filterUnlockOptions(filteredItems);
			setStoreItems(filteredItems, p_category);
		}
		
		// APP_START
		private void _setupItemList()
		{
			// Convert.ToInt32 returns 0 when the apiData entry is null, so a missing category
			// loads category 0.
			m_categoryInt = Convert.ToInt32(BaseService.apiData["storeCategory"]);
			_setupItemList(m_categoryInt);	
		}

		public virtual void setStoreItems(UnityScript.Lang.Array p_items, int p_category)
		{
			// Works on the same list object it is given, so the grid and the caller see the
			// trimmed list.
			filterEnergyItems(p_items);
			
			// The swipe list is reset and redrawn with the new data, and drawPageElement runs for
			// each cell.
			m_pageTable.reset();
			m_pageTable.data = p_items;
			m_pageTable.draw();
			m_categoryInt = p_category;
			
			// Defaults to the first cell; the earlier button is kept only when its cell still
			// holds the same StoreItemVo object as the earlier selection.
			UIButton button = m_pageTable.getView("itemRoot.0,0") as UIButton;
			if (null != m_item)
			{
				int index = m_pageTable.getIndex(m_item);
				StoreItemVo data = m_pageTable.getDataByIndex(index) as StoreItemVo;
				
				if (data == m_selectedItem) button = m_item;
			}
			
			// Selecting an item here updates the description and the panel button.
			// enableCategories then turns the tabs back on after onCategroyClicked disabled them.
			onStoreItemClicked(button);
			enableCategories();
		}

		// 当绑定config时看到无限燃料后只出现了30分钟的燃料，所以将其他时间燃料过滤掉
		private void filterEnergyItems(UnityScript.Lang.Array p_items) {
			// Keeps the first item whose id is in the range 27 to 31 and removes every later one.
			// For example, ids [27, 5, 29, 31] become [27, 5].
			bool isExisted = false;
			for (int i = 0; i < p_items.Count; i++) {
				StoreItemVo item = (StoreItemVo)p_items[i];
				if (item.storeItemId >= 27 && item.storeItemId <= 31) {
					if (isExisted) {
						p_items.Remove(item);
						// Steps back one place because Remove shifts the later elements down into
						// the current index.
						i--;
					} else {
						isExisted = true;
					}
				}
			}
		}

		/// <summary>
		/// Wires the currency counters, the tab table and the item grid, and attaches click
		/// handlers to every grid cell once. It ends by highlighting tab 0.
		/// </summary>
		private void _setupLocal()
		{
			// Currencies
			m_coins = new CoinCount(getView("coins") as UILabel);
			m_diamonds = new CoinCount(getView("diamonds") as UILabel);
			addElement(m_coins);
			addElement(m_diamonds);
			
			Wallet wallet = (m_game.user as User).wallet;
			// The counters start at the current wallet values; refreshBottom later animates them
			// between old and new values.
			if (null != m_diamonds) m_diamonds.value = wallet.diamond;
			if (null != m_coins) m_coins.value = wallet.igc;
			
			//Category list
			m_categoryTable = getView("categoryTable") as UIPageTable;
			m_categoryTable.data = CATEGORY_NAME;
			m_categoryTable.callback = new MethodCallable(new Action<object, int>(drawCategroyElement));
			m_categoryTable.draw();
			enableCategories();
			
			m_pageTable = getView("pageTable") as UISwipeList;
			// Drawn with an empty list at this point so the cell views exist before click
			// callbacks are attached to them.
			m_pageTable.data = new UnityScript.Lang.Array();
			m_pageTable.callback = new MethodCallable(new Action<object, int, int>(drawPageElement));
			m_pageTable.draw();
			
			UIButton itemButton = null;
			// Cells are named "itemRoot.i,j", where i is the hit target (set) and j is the item
			// within it.
			for (int i = 0; i < m_pageTable.numHitTargets; i++) {
				for (int j = 0; j < m_pageTable.numItems; j++) {
					itemButton = m_pageTable.getView("itemRoot."+i+","+j) as UIButton;
					itemButton.addClickCallback(new MethodCallable(new Action<UIButton>(onStoreItemClicked)));
				}
			}
			
			m_numCoins = getView("numCoins") as UILabel;
			m_description = getView("itemDescription") as UILabel;
			(getView("panelButton") as UIButton).addClickCallback(new MethodCallable(new Action<UIButton>(onPurchaseItem)));
			
			m_category = m_categoryTable.getView("categoryBtn.0") as UIRadioButton;
			selectCategory(m_category);
		}
		// APP_END

		private void disableCategories() {
			// wipeCallbacks removes the tabs' click handlers, so taps are ignored until
			// enableCategories adds them again.
			for(int i = 0; i < m_categoryTable.numElements; i++) {
				UIButton button = m_categoryTable.getView("categoryBtn."+i) as UIButton;
				button.wipeCallbacks();
			}
		}
		
		private void enableCategories() {
			for(int i = 0; i < m_categoryTable.numElements; i++) {
				UIButton button = m_categoryTable.getView("categoryBtn."+i) as UIButton;
				button.addClickCallback(new MethodCallable(new Action<UIRadioButton>(onCategroyClicked)));
			}
		}
		
		private void onCategroyClicked(UIRadioButton p_button)
		{
			// A click on the tab that is already active does nothing, so it sends no new request.
			if (m_category == p_button) return;
			
			if (null != m_category) unselectCategory(m_category);
			
			m_category = p_button;
			if (null != m_category) {
			    // APP_START
				string name;
				if (null != m_item) {
					// The last three characters are the "set,index" suffix, for example "0,2" from
					// "itemRoot.0,2", which assumes both numbers have one digit.
					name = m_item.name.Substring(m_item.name.Length-3);
					UIImage select = m_pageTable.getView("selected."+name) as UIImage;
					select.visible = false;
					
					m_item = null;
					m_selectedItem = null;
				}
			    // APP_END
				
				selectCategory(m_category);
				// The tabs stay disabled until setStoreItems runs with the returned data.
				disableCategories();
				
			    // APP_START
				name = m_category.name.Substring(m_category.name.Length-1);
				int index = UnityBuiltins.parseInt(name);
				// The request reads the category from apiData, so the id has to be stored before
				// the message is posted.
				BaseService.apiData["storeCategory"] = CATEGORY_ID[index];
				m_game.handleMessage(Game.USER_ACTION, GameState.GET_STOREDATA);
				
				m_categoryInt = CATEGORY_ID[index];
			    // APP_END
			}
		}
		
		/// <summary>
		/// Sets the radio state and turns the matching label white; unselectCategory turns it grey.
		/// </summary>
		private void selectCategory(UIRadioButton p_button)
		{
			p_button.selected = true;
			string name = p_button.name.Substring(p_button.name.Length-1);
			UILabel label = m_categoryTable.getView("categoryLabel."+name) as UILabel;
			label.color = ColorUtility.HexToRGB("0xFFFFFF");
		}
		
		private void unselectCategory(UIRadioButton p_button)
		{
			p_button.selected = false;
			string name = p_button.name.Substring(p_button.name.Length-1);
			UILabel label = m_categoryTable.getView("categoryLabel."+name) as UILabel;
			label.color = ColorUtility.HexToRGB("0x666666");
		}
		
		/// <summary>
		/// Moves the highlight from the previous cell to the clicked one, writes the localized
		/// description and sets whether the purchase button is enabled. An empty cell (no data) is
		/// ignored.
		/// </summary>
		private void onStoreItemClicked(UIButton p_button)
		{
			// APP_START
			int index = m_pageTable.getIndex(p_button);
			StoreItemVo data = m_pageTable.getDataByIndex(index) as StoreItemVo;
			if (null == data) return;
			// APP_END
			
			string name;
			UIImage select;
			UIImage lighting;
			if (null != m_item) {
				name = m_item.name.Substring(m_item.name.Length-3);
				select = m_pageTable.getView("selected."+name) as UIImage;
				select.visible = false;
				lighting = m_pageTable.getView("lightingImage."+name) as UIImage;
				lighting.visible = false;
				
				// Cleared here and set again below, so a failed lookup never leaves the previous
				// item selected.
				m_selectedItem = null;
			}
			
			m_item = p_button;
			if (null != m_item)
			{
				name = m_item.name.Substring(m_item.name.Length-3);
				select = m_pageTable.getView("selected."+name) as UIImage;
				select.visible = true;
				lighting = m_pageTable.getView("lightingImage."+name) as UIImage;
				lighting.visible = true;
				
				m_selectedItem = data;
			}
			
			if (null != m_item)
			{
				string itemIndex = "" + data.storeItemId;
				
				string desc = Localization.getString("TXT_STORE_DESC_"+itemIndex);
// APP_START
				int level = m_game.user.vipLv;
				// Some descriptions carry placeholders that are filled from the VIP level. For
				// example, at VIP 5, item 128 gets X=5 and Y=VIP_BUY_MAX_ENERGY_TIMES[5], which is
				// "2".
				if (itemIndex == "128")
				{
					desc = desc.Replace("X", "" + level);
					desc = desc.Replace("Y", VIP_BUY_MAX_ENERGY_TIMES[level]);
				}
				else if (itemIndex == "129")
				{
					desc = desc.Replace("X", "" + level);
					desc = desc.Replace("Y", VIP_BUY_MAX_CARD_SAPCE_TIMES[level]);
				}
				else if (itemIndex == "123")
				{
					desc = desc.Replace("X", "" + level);
				}
				else if (itemIndex == "132")
				{
					desc = desc.Replace("X", "" + level);
				}
				m_description.text = desc;
			}
			
			int unlockLevel = data.unlockLevel;
			bool unlocked = (m_game.user as User).level >= unlockLevel;
			// For a locked item that has an unlock option, the cached list for the current
			// category is trimmed by filterEnergyItems, taking the category from apiData when it
			// is set.
			if (!unlocked && (int)data.unlockOptionId != 0) {
				int category;
				if (null != BaseService.apiData["storeCategory"]) category = UnityBuiltins.parseInt(BaseService.apiData["storeCategory"].ToString());
				else category = m_categoryInt;
				
				UnityScript.Lang.Array items = GetStoreState.s_storeData[category] as UnityScript.Lang.Array;
				if (null != items) filterEnergyItems(items);
			}
			
			(getView("panelButton") as UIButton).enabled = unlocked || data.unlockOptionId != 0;
// APP_END
		}

		/// <summary>
		/// Hides the selection and lighting images in every cell of the grid.
		/// </summary>
		private void _setAllUnSelected() {
			for (int i = 0; i < m_pageTable.numHitTargets; i++) {
				for (int j = 0; j < m_pageTable.numItems; j++) {
					UIImage select = m_pageTable.getView("selected."+ i+","+j) as UIImage;
					select.visible = false;
					UIImage lighting = m_pageTable.getView("lightingImage."+ i+","+j) as UIImage;
					lighting.visible = false;
				}
			}
		}
		
// APP_START
		private void toCardControl() {
			m_game.handleMessage(Game.USER_ACTION, GameState.GOTO_CARDCONTROL);
		}

		/// <summary>
		/// Decides the purchase path from the selected item's currency type: 1 for coins, 3 for
		/// diamonds (both confirmed through a popup) and 2 for real money.
		/// </summary>
		private void onPurchaseItem(UIButton p_button)
		{
			// APP_END
			ConfirmPopup popup = null;
			
			// APP_START
			if (m_categoryInt == 3 || m_categoryInt == 4) {
				// In categories 3 and 4, a full card storage stops the purchase and offers to go
				// to card management.
				if ((m_game.user as User).storageCount >= (m_game.user as User).maxStorage) {
					popup = m_game.getUI().showScreenOver(TransitionType.CONFIRM_POPUP) as ConfirmPopup;
					popup.setText(Localization.getString("TXT_LABEL_TIPS"), Localization.getString("TXT_LABLE_FULLCARD"));
					popup.setButtonText(Localization.getString("TXT_BUTTON_GODESK"), Localization.getString("TXT_BUTTON_CANCEL"));
					popup.addCallback(new MethodCallable(new Action(toCardControl)));
					return;
				}
			}

			// The item is copied here because the confirmation popup calls back openPopup later,
			// which reads m_itemData.
			m_itemData = m_selectedItem;
			string type = "" + m_itemData.currencyType;
			int unlockLevel = m_itemData.unlockLevel;
				//Coin or Diamond
				if (type == "1" || type == "3")
				{
					popup = m_game.getUI().showScreenOver(TransitionType.CONFIRM_POPUP) as ConfirmPopup;
					string showText = "";
					if (type == "1") {
						showText = Localization.getString("TXT_LABEL_PURCHASECONFIRM1") + m_itemData.cost
									+Localization.getString("TXT_LABEL_PURCHASECONFIRM2")+Localization.getString("TXT_STORE_NAME_"+m_itemData.storeItemId)
									+Localization.getString("TXT_LABEL_PURCHASECONFIRM4");
						// The free-item note is added only when the item is flagged oneFree and
						// the cards activity is not running.
						if (m_itemData.oneFree && !(m_game.user as User).isInActivity(ActivityData.TYPE_CARDS_BOCO_X3)) {
							showText += Localization.getString("TXT_LABEL_ONEFREETIPS");
						}
					} else {
						showText = Localization.getString("TXT_LABEL_PURCHASECONFIRM1") + m_itemData.cost
									+Localization.getString("TXT_LABEL_PURCHASECONFIRM3")+Localization.getString("TXT_STORE_NAME_"+m_itemData.storeItemId)
									+Localization.getString("TXT_LABEL_PURCHASECONFIRM4");
						if (m_itemData.oneFree && !(m_game.user as User).isInActivity(ActivityData.TYPE_COIN_BOCO_X3)) {
							showText += Localization.getString("TXT_LABEL_ONEFREETIPS");
						}
						
						int itemId = (int)m_itemData.storeItemId;
						// Example: with 995000 coins, a 1000000 cap and item 110 (60000, or 120000
						// when doubled by the activity), the total goes past the cap, so the
						// max-gold warning is added.
						if (null != ITEM_COINS[itemId]) {
							int limit = Convert.ToInt32(ITEM_COINS[itemId]);
							if (m_itemData.oneFree && (m_game.user as User).isInActivity(ActivityData.TYPE_COIN_BOCO_X3)) {
								limit *= 2;
							}
							if ((m_game.user as User).wallet.igc + limit > (m_game.user as User).wallet.maxCoins) {
								showText += Localization.getString("TXT_POPUP_MAXGOLD2");
							}
						}
					}
					
					popup.setText(Localization.getString("TXT_LABEL_PURCHASECONFIRM"),showText);				
					popup.addCallback(new MethodCallable(new Action(openPopup)));
				}
				// RMB
				else if (type == "2")
				{
					// When real-money purchase is turned off, only an info popup is shown and
					// nothing is sent.
					if (!Environment.RMB_PURCHASE) {
						InfoPopup infoPopup = m_game.getUI().showScreenOver(TransitionType.INFO_POPUP_NO_ICON) as InfoPopup;
						infoPopup.showIcon(false);
						infoPopup.setContent(Localization.getString("TXT_POPUP_CANNOTBUY"));
					} else {
						onRealItemPurchased(m_itemData);
					}
				}
			// APP_END
		}

		/// <summary>
		/// Puts a loading overlay on the UI over-layer and disables the purchase button until
		/// closeLoadingSpinner runs.
		/// </summary>
		private void showLoadingSpinner()
		{
			UILayer layer = m_game.getUI();
			m_loadScreen = new LoadingScreen();
			layer.overLayer.addElement(m_loadScreen);

			UIButton panelButton = getView("panelButton") as UIButton;
			if (null != panelButton) panelButton.enabled = false;
		}

		private void disableButton()
		{
			UIButton panelButton = getView("panelButton") as UIButton;
			if (null != panelButton) panelButton.enabled = false;
		}

	// APP_START
	public virtual void onFinishBuy()
	{
		enableButton();
	}
	
	/// <summary>
	/// For items 113, 114, 115, 128 and 129, a success shows an info popup with the one-free title
	/// text.
	/// </summary>
	public virtual void popupSuccess()
	{
		long _id = m_itemData.storeItemId;
		if (_id == 113 || _id == 114 || _id == 115 || _id == 128 || _id == 129) {
			InfoPopup infoPopup = m_game.getUI().showScreenOver(TransitionType.INFO_POPUP_NO_ICON) as InfoPopup;
			string content = Localization.getString("TXT_LABEL_ONEFREETITLE");
			
			infoPopup.setContent(content);
		}
	}

	public virtual void enableButton()
	{
		UIButton panelButton = getView("panelButton") as UIButton;
		if (null != panelButton) panelButton.enabled = true;
	}
	
	/// <summary>
	/// Safe to call more than once: the spinner is disposed only while it exists, and the button is
	/// always enabled again.
	/// </summary>
	public virtual void closeLoadingSpinner()
	{
		if (null != m_loadScreen)
		{
			m_loadScreen.dispose();
			m_loadScreen = null;
		}
		
		UIButton panelButton = getView("panelButton") as UIButton;
		if (null != panelButton) panelButton.enabled = true;
	}

		/// 真实购买搞定了
		private void onRealItemPurchased(StoreItemVo p_data) {
			this.showLoadingSpinner();
			Hashtable services = BaseService.apiData;
			string userId = "" + (m_game.user as BaseUser).userId;
			string storeItemId = "" + p_data.storeItemId;
			
			StoreItemVo itemData = p_data;
			int itemId = (int)p_data.storeItemId;
			int otoId = -1;
			// otoId stays -1 when the item has no one-time offer; otherwise it goes both into
			// apiData and into the purchase call.
			if (null != itemData.oto)
			{
				OneTimeOfferVo otoData = itemData.oto as OneTimeOfferVo;
				services["otoId"] = otoData.otoId;
				otoId = (int)otoData.otoId;

				for (int i = 0; i < otoData.addedItemList.length; i++)
				{
					OtoAddedItemVo itemData2 = otoData.addedItemList[i] as OtoAddedItemVo;
					if (itemId == itemData2.itemId && !itemData2.unlimited) {
						// When the limit is used up, the spinner is closed but the button is
						// disabled again, so that offer cannot be bought again.
						if (itemData2.limit <= 0) {
							closeLoadingSpinner();
							UIButton panelButton = getView("panelButton") as UIButton;
							if (null != panelButton) panelButton.enabled = false;
							return;
						}
						// The shared offer object is decremented before the purchase result
						// arrives.
						--itemData2.limit;
					}
				}
			}
			
			if (Environment.getChannel() == "Huawei") {
				ServiceLayer.getService().purchaseItem(storeItemId, new MethodCallable(new Action<string, string, string, bool, string>(onPurchaseFinishedForHuawei)), userId, otoId);
			} else {
				ServiceLayer.getService().purchaseItem(storeItemId, new MethodCallable(new Action<string, string, string, bool, string>(onPurchaseFinishedForAndroid)), userId, otoId);
			}
		}
// APP_END

		private void openPopup()
		{
			// Runs when the confirmation is accepted; the button stays disabled until buyItem
			// fails its balance check or a later enableButton call.
			disableButton();
			
			buyItem(m_itemData);
		}
		
		/// <summary>
		/// On success, apiData is cleared and refilled with the trade fields and type "server"
		/// before BUY_ITEM is posted, and the item count is raised locally. The spinner closes in
		/// both cases.
		/// </summary>
		private void onPurchaseFinishedForAndroid(string outradeNo, string tradeNo, string sign, bool isSuccess, string itemId) {
			if (isSuccess) {
				Debug.Log(" ====================== Purchase finished ====================== ");
				Hashtable apiData = BaseService.apiData;
				apiData.Clear();
				apiData["userId"] = (m_game.user as User).userId;
				apiData["out_trade_no"] = outradeNo;
				apiData["trade_no"] = tradeNo;
				apiData["sign"] = sign;
				apiData["storeItemId"] = itemId;
				apiData["type"] = "server";
				m_game.handleMessage(Game.USER_ACTION, GameState.BUY_ITEM);
				
				// 存储物件
				(m_game.user as User).incrementItemList(UnityBuiltins.parseInt(itemId));
			} else {
				Debug.Log(" ====================== Purchase failed ====================== ");
			}
			closeLoadingSpinner();
		}

		// 去除SKD，暂时不用的方法
		private void onPurchaseFinishedForIOS(string itemId, bool isSuccess, string receipt) {
			if (isSuccess) {
				Debug.Log(" ====================== Purchase finished ====================== ");
				Hashtable apiData = BaseService.apiData;
				apiData.Clear();
				apiData["userId"] = (m_game.user as User).userId;
				apiData["storeItemId"] = itemId;
				apiData["type"] = "server";
				apiData["receipt"] = receipt;
				m_game.handleMessage(Game.USER_ACTION, GameState.BUY_ITEM);
				
				// 存储物件
				(m_game.user as User).incrementItemList(UnityBuiltins.parseInt(itemId));
			} else {
				Debug.Log(" ====================== Purchase failed ====================== ");
			}
			closeLoadingSpinner();
		}
		
		// APP_START
		private void onPurchaseFinishedForHuawei(string @params, string requestId, string sign, bool isSuccess, string itemId) {
			if (isSuccess) {
				Debug.Log(" ====================== Purchase finished ====================== ");
				Hashtable apiData = BaseService.apiData;
				apiData.Clear();
				apiData["userId"] = (m_game.user as User).userId;
				apiData["params"] = @params;
				apiData["requestId"] = requestId;
				apiData["sign"] = sign;
				apiData["storeItemId"] = itemId;
				apiData["type"] = "server";
				m_game.handleMessage(Game.USER_ACTION, GameState.BUY_ITEM);
				
				// 存储物件
				(m_game.user as User).incrementItemList(UnityBuiltins.parseInt(itemId));
			} else {
				Debug.Log(" ====================== Purchase failed ====================== ");
			}
			closeLoadingSpinner();
		}
		
		
		/// <summary>
		/// Compares the integer cost with the matching balance: coins for currency type 1, diamonds
		/// for any other type. For example, cost 50 against 40 diamonds posts ERROR_NODIAMONDS and
		/// re-enables the button.
		/// </summary>
		private void buyItem(StoreItemVo p_data)
		{
			StoreItemVo itemData = p_data;
			int cost = (int)itemData.cost;
			
			if(itemData.currencyType == 1){ 
				// Purchase with coins
				int userCoins = (m_game.user as User).wallet.igc;
				if(cost > userCoins){
					m_game.handleMessage(Game.USER_ACTION, GameState.ERROR_NOCOINS);
					enableButton();
				}else{
					purchaseItemByDiamondOrCoin(itemData);
				}
			}else{ 
				// Purchase with diamonds
				int userDiamonds = (m_game.user as User).wallet.diamond;
				if(cost > userDiamonds){
					m_game.handleMessage(Game.USER_ACTION, GameState.ERROR_NODIAMONDS);
					enableButton();
				}else{
					purchaseItemByDiamondOrCoin(itemData);
				}
			}
		}

		/// <summary>
		/// Clears the shared apiData first, so no keys left over from an earlier request go out
		/// with this one.
		/// </summary>
		private void purchaseItemByDiamondOrCoin(StoreItemVo p_data)
		{
			StoreItemVo itemData = p_data;
			int itemId = (int)itemData.storeItemId;

			Hashtable services = BaseService.apiData;
			services.Clear();
			// APP_START
			services["userId"] = (m_game.user as User).userId;
			services["storeItemId"] = itemId;
			services["type"] = "client";
			// APP_END

			if (null != itemData.oto)
			{
				OneTimeOfferVo otoData = itemData.oto as OneTimeOfferVo;
				services["otoId"] = otoData.otoId;

				for (int i = 0; i < otoData.addedItemList.length; i++)
				{
					OtoAddedItemVo itemData2 = otoData.addedItemList[i] as OtoAddedItemVo;
					// Limited OTO entries for this item are decremented locally; unlimited ones
					// are left unchanged.
					if (itemId == itemData2.itemId && !itemData2.unlimited) --itemData2.limit;
				}
			}
			m_game.handleMessage(Game.USER_ACTION, GameState.BUY_ITEM);
		}
		
		private void drawCategroyElement(object p_data, int p_index)
		{
			UILabel label = m_categoryTable.getView("categoryLabel."+p_index) as UILabel;
			// The category name is upper-cased to form the key, so "Diamonds" becomes
			// "TXT_STORE_DIAMONDS".
			label.text = Localization.getString("TXT_STORE_"+p_data.ToString().ToUpper());	//Quick hack to get strings from Array
		}

		// APP_START
		private void drawPageElement(object p_data, int p_set, int p_index)
		// APP_END
		{
			// APP_START
			string name = "" + p_set + "," + p_index;
			// APP_END
			UILabel label = m_pageTable.getView("cost."+ name) as UILabel;
			// Every view of a cell is looked up by a prefix plus the "set,index" suffix built
			// above.
			UILabel name2 = m_pageTable.getView("name."+ name) as UILabel;
			UIImage icon = m_pageTable.getView("coinIcon."+name) as UIImage;
			UIImage card = m_pageTable.getView("cardIcon."+name) as UIImage;
			UIButton @lock = m_pageTable.getView("lock."+name) as UIButton;
			UILabel lockLevel = m_pageTable.getView("lockLevel."+name) as UILabel;
			UIContainer lockContainer = m_pageTable.getView("lockPositioner."+name) as UIContainer;
			UIImage selected = m_pageTable.getView("selected."+name) as UIImage;
			UIImage lighting = m_pageTable.getView("lightingImage."+name) as UIImage;
			UIImage saleImage = m_pageTable.getView("sale."+name) as UIImage;
			UIImage costCrossImage = m_pageTable.getView("salePrice."+name) as UIImage;
			UILabel salePrice = m_pageTable.getView("salePriceLabel."+name) as UILabel;
			UIImage moreCoins = m_pageTable.getView("moreCoins."+name) as UIImage;
			UIImage oneFree = m_pageTable.getView("oneFree."+name) as UIImage;
			
			StoreItemVo data = p_data as StoreItemVo;
			string itemCostText = "" + (p_data as StoreItemVo).cost;
			string itemOrgCostText = "" + data.orgCost;
			float itemCost = data.cost;
			string itemId = "" + data.storeItemId;
			string costType = "" + data.currencyType;
			
			int unlockLevel = data.unlockLevel;
			// APP_START
			selected.visible = false;
			lighting.visible = false;
			// There are three lock states: unlocked hides the lock; locked with no unlock option
			// shows the level centred with the price icon hidden; locked with an option shows the
			// level and that option's price.
			if ((m_game.user as User).level >= unlockLevel)
			{
				@lock.visible = false;
				icon.visible = true;
			}
			else if ((int)data.unlockOptionId == 0)
			{
				@lock.visible = true;
				@lock.dock = "CYS";
				icon.visible = false;
				lockContainer.dock = "C";
				lockLevel.text = Localization.getString("TXT_LABEL_LEVEL") + ": " + unlockLevel;
			}else{
				StoreItemVo levelLockOption;
				int catetory;
				if (null != BaseService.apiData["storeCategory"]) catetory = UnityBuiltins.parseInt(BaseService.apiData["storeCategory"].ToString());
				else catetory = m_categoryInt;
				
				UnityScript.Lang.Array items = GetStoreState.s_storeData[catetory] as UnityScript.Lang.Array;
				if (null != items) {
					levelLockOption = GetStoreState.findUnlockOption(items, (int)data.unlockOptionId);
					if (null != levelLockOption) {
						@lock.visible = true;
						icon.visible = true;
						@lock.y = icon.y;
						lockContainer.dock = "T";
						lockLevel.text = Localization.getString("TXT_LABEL_LEVEL") + ": " + unlockLevel + "\n" + "¥" + levelLockOption.cost + ".00";
					}
				}
			}
			// APP_END

			// Icon and content images for item
 			if(costType == "1"){ // numcoins
 				// The x, y and height values place the price label and icon for each currency
 				// type; real money has no icon and centres the label with a "元" suffix.
 				icon.image = "HUD/V2/Money";
			    icon.height = 33;
 				label.text = "" + itemCostText;
 				label.x = 20;
				label.y = 230;
 			}else if(costType == "2"){ // costnum
 				icon.image = "";
 				label.text = "" + itemCostText + " 元";
 				label.x = 100;
				label.y = 230;
 				label.dock = "CX";
 			}else if(costType == "3"){ // diamond
 				icon.image = "HUD/V2/Diamond";
 				
 				icon.height = 28;
 				label.text = "" + itemCostText;
 				label.x = 20;
				label.y = 228;
 			}
			
			if(s_imageList != null){
				// APP_START
				string iconImage = s_imageList[itemId].ToString();
				// Sets the card image size from its path; any path not listed here gets 184 by
				// 189.
				if (iconImage == "Store/V2/shop_icon_diamond") {
					card.width = 188;
					card.height = 141;
				} else if (iconImage == "Store/V2/shop_icon_diamond2") {
					card.width = 168;
					card.height = 126;
				} else if (iconImage == "Store/V2/shop_icon_diamond3") {
					card.width = 173;
					card.height = 130;
				} else if (iconImage == "Store/V2/shop_icon_diamond4") {
					card.width = 188;
					card.height = 141;
				} else if (iconImage == "Store/Card_Back_LG") {
					card.width = 100;
					card.height = 133;
				} else if (iconImage == "Store/V2/shop_icon_coin") {
					card.width = 125;
					card.height = 94;
				} else if (iconImage == "Store/V2/shop_icon_coin2" || iconImage == "Store/V2/shop_icon_coin3" || iconImage == "Store/V2/shop_icon_coin4") {
					card.width = 188;
					card.height = 141;
				} else if (iconImage == "Store/V2/shop_icon_strength" || iconImage == "Store/V2/shop_icon_card") {
					card.width = 188;
					card.height = 141;
				} else {
					card.width = 184;
					card.height = 189;
				}
				card.image = iconImage;
				card.dock = "C";
				// APP_END
			}
			
			name2.text = Localization.getString("TXT_STORE_NAME_"+itemId);
			
			bool OTO = (null != data.oto);
			saleImage.visible = OTO;
			costCrossImage.visible = OTO;
			moreCoins.visible = false;
			// Items 13 to 17 always show the sale and more-coins badges, whether or not they have
			// an OTO.
			if (13 == data.storeItemId ||
				14 == data.storeItemId ||
				15 == data.storeItemId ||
				16 == data.storeItemId ||
				17 == data.storeItemId) {
				saleImage.visible = true;
				moreCoins.visible = true;
			}
			
			// APP_START
			if (OTO) {
				// For an OTO, the main label shows the original cost and the sale label shows the
				// current cost, with "¥" and ".00" added unless the price is in coins.
				label.text = (("1" != costType)?"¥":"") + itemOrgCostText + (("1" != costType)?".00":"");
				salePrice.text = (("1" != costType)?"¥":"") + itemCostText + (("1" != costType)?".00":"");
			}
			// APP_END
			
			// APP_START
			data.oneFree = false;
			oneFree.visible = false;
			if (((data.currencyType == 1 && (m_game.user as User).isInActivity(ActivityData.TYPE_CARDS_BOCO_X3)) ||
				(data.currencyType == 3 && (m_game.user as User).isInActivity(ActivityData.TYPE_COIN_BOCO_X3)))) {
				if (data.storeItemId != 123 && data.storeItemId != 128 && data.storeItemId != 129 
						 && data.storeItemId != 116 && data.storeItemId != 117 && data.storeItemId != 118 && data.storeItemId != 132) {
					data.oneFree = true;
					oneFree.visible = true;
				}
			}
			// APP_END
		}

		public override void dispose()
		{
			// The view references are released and s_fromScreen is reset, so the next time the
			// store opens it returns to landing by default.
			m_numCoins = null;
			m_pageNum = null;
			m_pageTable = null;
			m_categoryTable = null;
			m_category = null;
			m_item = null;
			m_panel = null;
			m_description = null;
			// APP_START			
			s_fromScreen = FromScreen.Unknown;
			// APP_END
			base.dispose(true, true);
		}

		/// <summary>
		/// Sets the counters back to the old values, then animates them up to the current wallet
		/// totals.
		/// </summary>
		public virtual void refreshBottom(int p_oldCoin, int p_oldDiamond)
		{
			Wallet wallet = (m_game.user as User).wallet;
			if (null != m_diamonds) {
				m_diamonds.value = p_oldDiamond;
				m_diamonds.tickToValue(wallet.diamond);
			}
			if (null != m_coins) {
				m_coins.value = p_oldCoin;
				m_coins.tickToValue(wallet.igc);
			}
		}

		/// <summary>
		/// Shows or hides the currency icon in every cell.
		/// </summary>
		private void _setCostVisible(bool p_visible) {
			for (int i = 0; i < m_pageTable.numHitTargets; i++) {
				for (int j = 0; j < m_pageTable.numItems; j++) {
					UIImage icon = m_pageTable.getView("coinIcon."+ i+","+j) as UIImage;
					icon.visible = p_visible;
				}
			}
		}
		
		/// <summary>
		/// m_defaultClick is the first item of the current page of three. Example with 7 items: 0
		/// blocks moving right, 6 blocks moving left, and 3 allows both.
		/// </summary>
		private void _cannotSwipe() {
			if (m_defaultClick == 0) {
				Debug.Log("Can not move to the right");
				m_pageTable.canMoveRight = false;
			} else {
				m_pageTable.canMoveRight = true;
			}
			
			if (m_defaultClick < m_pageTable.data.length && m_defaultClick >= m_pageTable.data.length - 3) {
				Debug.Log("Can not move to the left");
				m_pageTable.canMoveLeft = false;
			} else {
				m_pageTable.canMoveLeft = true;
			}
		} 
		
		/// <summary>
		/// LEFT moves forward one page of three and reverts if that passes the last index; RIGHT
		/// moves back one page and stops at 0. Example with 7 items: 0, 3, 6, then 9 is reverted to
		/// 6.
		/// </summary>
		private void _calculatePos(MoveDirection p_moveDirection) {
			Debug.Log("p_moveDirection:" + p_moveDirection);
			if (p_moveDirection == MoveDirection.LEFT) {
				m_defaultClick += 3;
				if (m_defaultClick > m_pageTable.data.length - 1) m_defaultClick -= 3;
			} else if (p_moveDirection == MoveDirection.RIGHT) {
				m_defaultClick -= 3;
				if (m_defaultClick < 0) m_defaultClick = 0;
			}
			Debug.Log(m_defaultClick);
			
			if (m_pageTable.canSwitchLight()) _clickDefault(m_pageTable.getView("itemRoot."+m_defaultClick+","+0) as UIButton);
		}
		
		/// <summary>
		/// Uses m_defaultClick as the data index and ignores the button. The description is shown
		/// without VIP placeholders filled in.
		/// </summary>
		private void _clickDefault(UIButton p_button)
		{
			// APP_START
			int index = m_defaultClick;
			StoreItemVo data = m_pageTable.getDataByIndex(index) as StoreItemVo;
			if (null == data) return;
			// APP_END
			
			m_selectedItem = data;
			string itemIndex = "" + data.storeItemId;
			string desc = Localization.getString("TXT_STORE_DESC_"+itemIndex);
			m_description.text = desc;
			
			int unlockLevel = data.unlockLevel;
			bool unlocked = (m_game.user as User).level >= unlockLevel;
			if (!unlocked && (int)data.unlockOptionId != 0) {
				int category;
				if (null != BaseService.apiData["storeCategory"]) category = UnityBuiltins.parseInt(BaseService.apiData["storeCategory"].ToString());
				else category = m_categoryInt;
				
				UnityScript.Lang.Array items = GetStoreState.s_storeData[category] as UnityScript.Lang.Array;
				if (null != items) filterEnergyItems(items);
			}
			
			(getView("panelButton") as UIButton).enabled = unlocked || data.unlockOptionId != 0;
		}
		
		/// <summary>
		/// Shows only the page-indicator light whose number matches and hides the other two.
		/// </summary>
		private void _switchTheLight(int p_turnOnNum) {
			UIImage light;
			for (int i=0;i<3;i++){
				light = getView("lightImage" + i) as UIImage;
				if (i == p_turnOnNum){
					light.visible = true;
				}else {
					light.visible = false;
				}
			}
		}
		
		// APP_START
		public virtual StoreItemVo itemData {
			get { return m_itemData; }
			set { m_itemData = value; }
		}
		// APP_END

		private sealed class MethodCallable : Boo.Lang.ICallable
		{
			/// <summary>
			/// Holds the delegate that Call passes on to UICallable, so a method can be handed to
			/// APIs that take a Boo ICallable.
			/// </summary>
			private readonly Delegate m_method;

			public MethodCallable(Delegate p_method)
			{
				m_method = p_method;
			}

			public object Call(object[] p_args)
			{
				// The method gets as many of the call's arguments as it takes, as Boo's callables do.
				return new UICallable(m_method).Call(p_args);
			}
		}

	}
