/*
 * Runs a four-tab assistant window: an achievement list, an activity list, VIP progress and a
 * scout-search card game, all read from m_game.user.assistant. The constructor parses the layout,
 * builds every tab once and shows the scout tab; the tab buttons then only switch which pane is
 * visible. Claiming rewards, redeeming codes, searching, signing and dropping each follow the same
 * pattern: check locally, show a loading spinner, call ServiceLayer, then decode the JSON reply in
 * a matching callback that updates the wallet, deck, tables and popups. update() drives the
 * per-frame countdown, the auto-flip timer and the card slide-in. The flags m_isSlideCard and
 * m_isNeedSearch stop the user leaving the scout tab while a search result is still unrevealed.
 */
using UnityScript.Lang;

/// <summary>
/// The class is serializable and extends UIEADBarWindow. It inherits m_game and the
/// m_coins/m_diamonds counters it fills here, since none of these are declared in this class.
/// </summary>
[System.Serializable]
public class AssistantScreen : UIEADBarWindow {
    
    /// <summary>
    /// Swipe list of achievement rows, drawn row by row through drawAchievementlement.
    /// onReceiveReward and onShare look up row data from it by index.
    /// </summary>
    private UISwipeListVertical m_achievementTaskListTable;
    
    /// <summary>
    /// Swipe list of activity rows, drawn through drawActivitylement. Its rows can also hold a
    /// redemption code input.
    /// </summary>
    private UISwipeListVertical m_activityTaskListTable;
    
    /// <summary>
    /// Container for the scout-search pane. It is the pane left visible when construction ends.
    /// </summary>
    private UIContainer m_scoutSearchRoot;
    
    /// <summary>
    /// Container for the VIP pane, filled once by drawViplement.
    /// </summary>
    private UIContainer m_vipTaskRoot;
    
    /// <summary>
    /// Tab button for achievements. Its skin is switched to hover to mark it as the selected tab.
    /// </summary>
    private UIButton m_achievementButton;
    
    /// <summary>
    /// Tab button for activities.
    /// </summary>
    private UIButton m_activityButton;
    
    /// <summary>
    /// Tab button for VIP.
    /// </summary>
    private UIButton m_vipButton;
    
    /// <summary>
    /// Tab button for scout search, which is the selected tab at start.
    /// </summary>
    private UIButton m_scoutSearchButton;
    
    /// <summary>
    /// The spinner shown while a request is in flight. It is null when no spinner is shown, and
    /// closeLoadingSpinner disposes it and clears it.
    /// </summary>
    private LoadingScreen m_loadScreen;
    
    /// <summary>
    /// Row index of the last pressed receive button. It is kept across the async call so
    /// onCallReceiveFinish marks the same row. It starts at -1.
    /// </summary>
    private int m_clickIndex;
    
    /// <summary>
    /// Which tab is shown: 1 achievements, 2 activities, 3 VIP. The tab handlers set it, and
    /// onReceiveReward and onCallReceiveFinish use it to pick the table, so only 1 and 2 lead to a
    /// table.
    /// </summary>
    private int m_receiveRewardType;
    
    /// <summary>
    /// Currency the sign cost was checked against in onSigning: 1 for coins, 2 for diamonds.
    /// onCallSignFinish reads it to decide which balance to overwrite.
    /// </summary>
    private int m_searchType;
    
    /// <summary>
    /// True while the three cards slide upward after a successful search. update moves
    /// cardImageRoot until it passes y 0, then wires the flip callbacks and clears this flag.
    /// </summary>
    private bool m_isCardSlide;
    
    /// <summary>
    /// Cache of the search result players. showStats2 rebuilds it on every call.
    /// </summary>
    private UnityScript.Lang.Array m_playerVos;
    
    /// <summary>
    /// True once the search cards are revealed (or a pending result is redrawn). Signing and
    /// dropping need it, and it also lets the user leave the scout tab.
    /// </summary>
    private bool m_isSlideCard;
    
    /// <summary>
    /// Cleared by a successful search and set again by a successful sign or drop. When both this
    /// and m_isSlideCard are false, switching tabs and leaving are refused with a popup.
    /// </summary>
    private bool m_isNeedSearch;
    
    /// <summary>
    /// Set when another tab is opened. onShowScoutSearch only redraws the scout pane when it is
    /// set, so pressing the scout tab while the scout pane is already shown does nothing.
    /// </summary>
    private bool m_isDouble;
    
    /// <summary>
    /// Number of update calls counted while m_isAutoFlip is true. At 250 the first card is flipped
    /// automatically and the count returns to 0.
    /// </summary>
    private int m_autoFlipCount;
    
    /// <summary>
    /// Enables the auto-flip counter. Flipping a card by hand clears it, and each new search or
    /// finished sign/drop turns it back on.
    /// </summary>
    private bool m_isAutoFlip;
    
    /// <summary>
    /// VIP level treated as the top level in drawViplement's progress text.
    /// </summary>
    private int m_vipMaxLevel;
    
    /// <summary>
    /// The order of steps is fixed. Fields get defaults, parseFile loads the layout (every getView
    /// call needs it), then tabs and panes are built, and only then are listeners added, because
    /// _addListener uses the buttons that _setupLocal assigns.
    /// </summary>
    public AssistantScreen(Game p_game) : 
            base(p_game) {
        this.m_clickIndex = -1;
        this.m_receiveRewardType = 1;
        this.m_searchType = 1;
        this.m_playerVos = new UnityScript.Lang.Array();
        this.m_isNeedSearch = true;
        this.m_isAutoFlip = true;
        this.m_vipMaxLevel = 8;
        this.parseFile("UIData/AssistantScreen");
        this.name = "AssistantScreen";
        this.setTabFlag();
        this._setupLocal();
        this._addListener();
    }
    
    /// <summary>
    /// Puts all four tab buttons in the unselected skin. Callers then set one button back to the
    /// hover skin, which is how the selected tab is shown.
    /// </summary>
    private void _setTabUnSelected() {
        m_achievementButton.normalState = "Mission/V2/Mission_tab_unhover";
        m_achievementButton.overState = "Mission/V2/Mission_tab_hover";
        m_achievementButton.downState = "Mission/V2/Mission_tab_hover";
        m_activityButton.normalState = "Mission/V2/Mission_tab_unhover";
        m_activityButton.overState = "Mission/V2/Mission_tab_hover";
        m_activityButton.downState = "Mission/V2/Mission_tab_hover";
        m_vipButton.normalState = "Mission/V2/Mission_tab_unhover";
        m_vipButton.overState = "Mission/V2/Mission_tab_hover";
        m_vipButton.downState = "Mission/V2/Mission_tab_hover";
        m_scoutSearchButton.normalState = "Mission/V2/Mission_tab_unhover";
        m_scoutSearchButton.overState = "Mission/V2/Mission_tab_hover";
        m_scoutSearchButton.downState = "Mission/V2/Mission_tab_hover";
    }
    
    /// <summary>
    /// Shows the "new" badges on the achievement and activity tabs from the assistant's flags. It
    /// is public virtual, so it can be called again to refresh them.
    /// </summary>
    public virtual void setTabFlag() {
        UIImage newAchievementSign = (UIImage)this.getView("newAchievement");
        UIImage newActivitySign = (UIImage)this.getView("newActivity");
        newAchievementSign.visible = m_game.user.assistant.newAchievement;
        newActivitySign.visible = m_game.user.assistant.newActivity;
    }
    
    /// <summary>
    /// Builds everything once: the currency counters, the tab buttons, both task lists, the scout
    /// pane and the VIP pane. It ends with only the scout pane visible and the scout tab selected.
    /// </summary>
    private void _setupLocal() {
        // The counters wrap the layout's coin and diamond labels. They are added as elements and
        // start at the wallet's current values; _refreshBottom later animates them.
        this.m_coins = new CoinCount(((UILabel)(this.getView("coins"))));
        this.m_diamonds = new CoinCount(((UILabel)(this.getView("diamonds"))));
        this.addElement(this.m_coins);
        this.addElement(this.m_diamonds);
        Wallet wal = ((User)(m_game.user)).wallet;
        if (this.m_diamonds != null) {
            this.m_diamonds.value = wal.diamond;
        }
        if (this.m_coins != null) {
            this.m_coins.value = wal.igc;
        }
        this.m_achievementButton = ((UIButton)(this.getView("achievementButton")));
        this.m_activityButton = ((UIButton)(this.getView("activityButton")));
        this.m_vipButton = ((UIButton)(this.getView("vipButton")));
        this.m_scoutSearchButton = ((UIButton)(this.getView("scoutSearchButton")));
        // Reset all tabs, then mark scout search as the selected tab, matching the pane made
        // visible at the end of this method.
        this._setTabUnSelected();
        this.m_scoutSearchButton.normalState = "Mission/V2/Mission_tab_hover";
        this.m_scoutSearchButton.overState = "Mission/V2/Mission_tab_hover";
        this.m_scoutSearchButton.downState = "Mission/V2/Mission_tab_hover";
        UnityScript.Lang.Array achievementData = m_game.user.assistant.achievementVos;
        UnityScript.Lang.Array activityData = m_game.user.assistant.activityVos;
        this.m_achievementTaskListTable = ((UISwipeListVertical)(this.getView("achievementTaskListTable")));
        this.m_activityTaskListTable = ((UISwipeListVertical)(this.getView("activityTaskListTable")));
        this.m_scoutSearchRoot = ((UIContainer)(this.getView("scoutSearchRoot")));
        this.m_vipTaskRoot = ((UIContainer)(this.getView("vipTaskRoot")));
        // Data and the draw callback must be assigned before draw(). The list calls
        // drawAchievementlement once per visible row with its set and index.
        this.m_achievementTaskListTable.data = achievementData;
        this.m_achievementTaskListTable.callback = new DrawCallback(this.drawAchievementlement);
        this.m_achievementTaskListTable.draw();
        // Every share button cell is addressed as "shareButton.i,j", with i from 0 to
        // numHitTargets-1 and j from 0 to numItems-1. For example, 2 targets by 3 items wires six
        // buttons.
        for (int i = 0; i < this.m_achievementTaskListTable.numHitTargets; i++) {
            for (int j = 0; j < this.m_achievementTaskListTable.numItems; j++) {
                UIButton shareButton = ((UIButton)(this.m_achievementTaskListTable.getView((("shareButton." + i) 
                                + ("," + j)))));
                // Wiping first keeps a single onShare handler even if this wiring runs on a button
                // that already has callbacks.
                shareButton.wipeCallbacks();
                shareButton.addClickCallback(new ButtonCallback(this.onShare));
            }
        }
        this.m_activityTaskListTable.data = activityData;
        this.m_activityTaskListTable.callback = new DrawCallback(this.drawActivitylement);
        this.m_activityTaskListTable.draw();
        // Both scout and VIP panes are drawn up front. The tab handlers later only toggle
        // visibility and never redraw them.
        this.drawScoutSearch();
        this.drawViplement();
        this._setAllModuleUnsee();
        this.m_scoutSearchRoot.visible = true;
    }
    
    /// <summary>
    /// Fills one achievement row. cacheString "set,index" is appended to every view name, so set 0
    /// and index 2 addresses "taskNameLabel.0,2". Status 1 shows a progress bar, 2 shows a receive
    /// button wired to onReceiveReward, and 3 shows a gray button with no callbacks. The level
    /// images and the diamond reward come after that, and the optional showProcess key has the last
    /// word on the bar.
    /// </summary>
    private void drawAchievementlement(object p_data, int p_set, int p_index) {
        // Defaults to 0 when the row has no status key. The level adjustment below only applies
        // for status 1.
        int status = default(int);
        string cacheString = (string.Empty 
                    + (p_set + ("," + p_index)));
        System.Collections.Hashtable data = ((System.Collections.Hashtable)(p_data));
        if (data.ContainsKey(("achievementName" as object))) {
            UILabel taskNameLabel = ((UILabel)(this.m_achievementTaskListTable.getView(("taskNameLabel." + cacheString))));
            taskNameLabel.text = ((string)(data[("achievementName" as object)]));
        }
        if (data.ContainsKey(("times" as object)) && data.ContainsKey(("requiredTimes" as object))) {
            UILabel rateLabel = ((UILabel)(this.m_achievementTaskListTable.getView(("rateLabel." + cacheString))));
            rateLabel.text = (data[("times" as object)] + ("/" + data[("requiredTimes" as object)]));
        }
        if (data.ContainsKey(("description" as object))) {
            UILabel descLabel = ((UILabel)(this.m_achievementTaskListTable.getView(("descLabel." + cacheString))));
            descLabel.text = ((string)(data[("description" as object)]));
        }
        UIButton actionButton = ((UIButton)(this.m_achievementTaskListTable.getView(("actionButton." + cacheString))));
        UILabel actionLabel = ((UILabel)(this.m_achievementTaskListTable.getView(("actionLabel." + cacheString))));
        UIImage rateBar = ((UIImage)(this.m_achievementTaskListTable.getView(("rateBar." + cacheString))));
        UIImage rateFill = ((UIImage)(this.m_achievementTaskListTable.getView(("rateFill." + cacheString))));
        // Both are hidden first, so a status other than 1, 2 or 3 (or no status) leaves neither
        // the button nor the bar visible.
        actionButton.visible = false;
        rateBar.visible = false;
        // The fill width at 100 percent. The fill is scaled from it below.
        int rateFillWidth = 163;
        if (data.ContainsKey(("status" as object))) {
            status = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(data[("status" as object)]);
            float percent;
            if (status == 1) {
                if (data.ContainsKey(("times" as object)) && data.ContainsKey(("requiredTimes" as object))) {
                    // Both counts are parsed and divided as floats. For example, times 3 and
                    // requiredTimes 4 gives 0.75, so the fill is 163 × 0.75 = 122.25 wide.
                    percent = UnityBuiltins.parseInt(((data[("times" as object)] as object)).ToString()) * 1f 
                                / (UnityBuiltins.parseInt(((data[("requiredTimes" as object)] as object)).ToString()) * 1f);
                    // The ratio is capped at 1, so times 5 of 3 still gives the full 163 width and
                    // never overflows the bar.
                    percent = ((percent <= 1f) ? percent : 1f);
                    rateFill.width = (rateFillWidth * percent);
                    actionButton.visible = false;
                    rateBar.visible = true;
                }
            }
            else if (status == 2) {
                actionButton.visible = true;
                rateBar.visible = false;
                actionLabel.text = Localization.getString("TXT_ASSISTANT_RECEIVE");
                // Nudges the label vertically for the receive state. The gray state below uses -2.
                actionLabel.y = -3f;
                actionButton.wipeCallbacks();
                actionButton.addClickCallback(new ButtonCallback(this.onReceiveReward));
            }
            else if (status == 3) {
                actionButton.visible = true;
                rateBar.visible = false;
                actionButton.normalState = "HUD/V2/Home_btn_gray_normal";
                actionButton.overState = "HUD/V2/Home_btn_gray_normal";
                actionButton.downState = "HUD/V2/Home_btn_gray_normal";
                // The gray button keeps no handlers, so pressing a claimed reward does nothing.
                actionButton.wipeCallbacks();
                actionLabel.text = Localization.getString("TXT_GIFT_OBTAINED");
                actionLabel.y = -2f;
            }
        }
        UIImage level1Image = ((UIImage)(this.m_achievementTaskListTable.getView(("level1Image." + cacheString))));
        UIImage level2Image = ((UIImage)(this.m_achievementTaskListTable.getView(("level2Image." + cacheString))));
        UIImage level3Image = ((UIImage)(this.m_achievementTaskListTable.getView(("level3Image." + cacheString))));
        // Shows 0 to 3 level images. For status 1 the level is reduced by one before display, so
        // level 2 in progress shows one image while level 2 claimable shows two. Levels outside 0
        // to 3 leave the images as they were.
        if (data.ContainsKey(("level" as object)) && data[("level" as object)] != null) {
            int level = (UnityBuiltins.parseInt(((data[("level" as object)] as object)).ToString()));
            if (status == 1) {
                level = (level - 1);
            }
            if (level == 0) {
                level1Image.visible = false;
                level2Image.visible = false;
                level3Image.visible = false;
            }
            else if (level == 1) {
                level1Image.visible = true;
                level2Image.visible = false;
                level3Image.visible = false;
            }
            else if (level == 2) {
                level1Image.visible = true;
                level2Image.visible = true;
                level3Image.visible = false;
            }
            else if (level == 3) {
                level1Image.visible = true;
                level2Image.visible = true;
                level3Image.visible = true;
            }
        }
        // The row must carry a rewardVo table. Only its diamond amount is shown, as "x" plus the
        // value.
        System.Collections.Hashtable rewardVo = ((System.Collections.Hashtable)(data[("rewardVo" as object)]));
        if (rewardVo.ContainsKey(("diamond" as object))) {
            UILabel diamondNumLabel = ((UILabel)(this.m_achievementTaskListTable.getView(("diamondNumLabel." + cacheString))));
            diamondNumLabel.text = ("x" + rewardVo[("diamond" as object)]);
        }
        // Runs last, so it overrides the bar visibility set by status: 0 hides the bar and any
        // other value shows it, even for status 2 or 3.
        if (data.ContainsKey(("showProcess" as object))) {
            int showProcessstate = (UnityBuiltins.parseInt(((data[("showProcess" as object)] as object)).ToString()));
            if ((showProcessstate == 0)) {
                ((UIImage)(this.m_achievementTaskListTable.getView(("rateBar." + cacheString)))).visible = false;
            }
            else {
                ((UIImage)(this.m_achievementTaskListTable.getView(("rateBar." + cacheString)))).visible = true;
            }
        }
    }
    
    /// <summary>
    /// Builds a share text for the row whose share button was pressed. The row is found by the
    /// index of the button's parent. Level 3 with status 2 or 3 uses the MAX text keys, and every
    /// other case uses the plain keys. The team name and achievement name are spliced between the
    /// localized fragments, and the result goes to m_game.onShare.
    /// </summary>
    private void onShare(UIButton p_button) {
        int index = this.m_achievementTaskListTable.getIndex(p_button.parent);
        System.Collections.Hashtable shareInfo = ((System.Collections.Hashtable)(this.m_achievementTaskListTable.getDataByIndex(index)));
        int achievementLevel = UnityBuiltins.parseInt(((shareInfo[("level" as object)] as object)).ToString());
        int status = UnityBuiltins.parseInt(((shareInfo[("status" as object)] as object)).ToString());
        string shareString = null;
        if ((achievementLevel == 3)) {
            if (((status == 2) 
                        || (status == 3))) {
                shareString = (Localization.getString("TXT_ACHIEVEMENT_SHARE_MAX_1") 
                            + (this.m_game.user.teamVo.teamName + (Localization.getString("TXT_ACHIEVEMENT_SHARE_MAX_2") 
                            + (shareInfo[("achievementName" as object)] + Localization.getString("TXT_ACHIEVEMENT_SHARE_MAX_3")))));
            }
            else {
                shareString = (Localization.getString("TXT_ACHIEVEMENT_SHARE_1") 
                            + (this.m_game.user.teamVo.teamName + (Localization.getString("TXT_ACHIEVEMENT_SHARE_2") 
                            + (shareInfo[("achievementName" as object)] + Localization.getString("TXT_ACHIEVEMENT_SHARE_3")))));
            }
        }
        else {
            shareString = (Localization.getString("TXT_ACHIEVEMENT_SHARE_1") 
                        + (this.m_game.user.teamVo.teamName + (Localization.getString("TXT_ACHIEVEMENT_SHARE_2") 
                        + (shareInfo[("achievementName" as object)] + Localization.getString("TXT_ACHIEVEMENT_SHARE_3")))));
        }
        this.m_game.onShare(shareString);
    }
    
    /// <summary>
    /// Fills one activity row. It works like the achievement row for name, description and status,
    /// then adds the expiry text, up to two reward slots and a special redemption-code layout for
    /// type 4. Parts drawn later override earlier ones: the reward loop can hide the action button,
    /// and type 4 shows it again.
    /// </summary>
    private void drawActivitylement(object p_data, int p_set, int p_index) {
        string cacheString = (string.Empty 
                    + (p_set + ("," + p_index)));
        System.Collections.Hashtable data = ((System.Collections.Hashtable)(p_data));
        if (data.ContainsKey(("activityName" as object))) {
            UILabel taskNameLabel = ((UILabel)(this.m_activityTaskListTable.getView(("taskNameLabel." + cacheString))));
            taskNameLabel.text = ((string)(data[("activityName" as object)]));
        }
        if (data.ContainsKey(("description" as object))) {
            UILabel descLabel = ((UILabel)(this.m_activityTaskListTable.getView(("descLabel." + cacheString))));
            descLabel.text = ((string)(data[("description" as object)]));
        }
        // The code input is hidden by default. Only the type 4 branch at the end shows it.
        UITextInput redemp = ((UITextInput)(this.m_activityTaskListTable.getView(("redemptionCodeInput." + cacheString))));
        redemp.visible = false;
        UIButton actionButton = ((UIButton)(this.m_activityTaskListTable.getView(("actionButton." + cacheString))));
        UILabel actionLabel = ((UILabel)(this.m_activityTaskListTable.getView(("actionLabel." + cacheString))));
        UIImage rateBar = ((UIImage)(this.m_activityTaskListTable.getView(("rateBar." + cacheString))));
        UIImage rateFill = ((UIImage)(this.m_activityTaskListTable.getView(("rateFill." + cacheString))));
        actionButton.visible = false;
        rateBar.visible = false;
        // The same 163 full-width bar as the achievement rows, clamped the same way, so
        // times/requiredTimes 2/8 gives a 40.75-wide fill.
        int rateFillWidth = 163;
        UILabel expireDate = ((UILabel)(this.m_activityTaskListTable.getView(("expireDateLabel." + cacheString))));
        if (data.ContainsKey(("status" as object))) {
            int status = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(data[("status" as object)]);
            float percent;
            if (status == 1) {
                // The "times/requiredTimes" label is only written here, for status 1 rows with
                // both counts. Rows in other states keep the label text they had.
                if (data.ContainsKey(("times" as object)) && data.ContainsKey(("requiredTimes" as object))) {
                    ((UILabel)(this.m_activityTaskListTable.getView(("rateLabel." + cacheString)))).text = (data[("times" as object)] + ("/" + data[("requiredTimes" as object)]));
                    percent = UnityBuiltins.parseInt(((data[("times" as object)] as object)).ToString()) * 1f 
                                / (UnityBuiltins.parseInt(((data[("requiredTimes" as object)] as object)).ToString()) * 1f);
                    percent = ((percent <= 1f) ? percent : 1f);
                    rateFill.width = (rateFillWidth * percent);
                    actionButton.visible = false;
                    rateBar.visible = true;
                }
            }
            else if (status == 2) {
                actionButton.visible = true;
                rateBar.visible = false;
                actionLabel.text = Localization.getString("TXT_ASSISTANT_RECEIVE");
                actionLabel.y = -3f;
                actionButton.wipeCallbacks();
                actionButton.addClickCallback(new ButtonCallback(this.onReceiveReward));
            }
            else if (status == 3) {
                actionButton.visible = true;
                rateBar.visible = false;
                actionButton.normalState = "HUD/V2/Home_btn_gray_normal";
                actionButton.overState = "HUD/V2/Home_btn_gray_normal";
                actionButton.downState = "HUD/V2/Home_btn_gray_normal";
                actionButton.wipeCallbacks();
                actionLabel.text = Localization.getString("TXT_GIFT_OBTAINED");
                actionLabel.y = -2f;
            }
        }
        // The three special values "-1", "-2" and "-3" each select their own localized text. Any
        // other value is shown raw after the expire-date prefix.
        if (data.ContainsKey(("expireDate" as object)) && data[("expireDate" as object)] != null) {
            string expireValue = data[("expireDate" as object)].ToString();
            switch (expireValue) {
                case "-1":
                    expireDate.text = Localization.getString("TXT_ASSISTANT_DISPOSABLE");
                    break;
                case "-2":
                    expireDate.text = Localization.getString("TXT_ASSISTANT_DAILY");
                    break;
                case "-3":
                    expireDate.text = Localization.getString("TXT_ASSISTANT_PERMANENT");
                    break;
                default:
                    expireDate.text = (Localization.getString("TXT_ASSISTANT_EXPIREDATE") + expireValue);
                    break;
            }
        }
        System.Collections.Hashtable rewardVo = ((System.Collections.Hashtable)(data[("rewardVo" as object)]));
        // Hides reward views by count before drawing. With 0 eligible rewards the label and both
        // slots are hidden, and with 1 only slot 2 is hidden. The loop below then shows the slots
        // it fills.
        int rewardCount = this._calRewardCount(rewardVo);
        if ((rewardCount == 0)) {
            ((UILabel)(this.m_activityTaskListTable.getView(("rewardLabel." + cacheString)))).visible = false;
            ((UIImage)(this.m_activityTaskListTable.getView(("rewardImage1." + cacheString)))).visible = false;
            ((UILabel)(this.m_activityTaskListTable.getView(("rewardNumLabel1." + cacheString)))).visible = false;
            ((UIImage)(this.m_activityTaskListTable.getView(("rewardImage2." + cacheString)))).visible = false;
            ((UILabel)(this.m_activityTaskListTable.getView(("rewardNumLabel2." + cacheString)))).visible = false;
        }
        else if ((rewardCount == 1)) {
            ((UIImage)(this.m_activityTaskListTable.getView(("rewardImage2." + cacheString)))).visible = false;
            ((UILabel)(this.m_activityTaskListTable.getView(("rewardNumLabel2." + cacheString)))).visible = false;
        }
        // Walks the reward table in hashtable order. count is the slot number, starting at 1. An
        // entry is drawn only if its value is not 0 and its key is not one of the three skipped
        // keys. This is the same filter as _calRewardCount, so the two must change together.
        System.Collections.DictionaryEntry entry = default(System.Collections.DictionaryEntry);
        int count = 1;
        foreach (object item in rewardVo) {
            entry = Caster.toDictionaryEntry(item);
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Value, 0) 
                        && entry.Key.ToString() != "playerVos" 
                        && entry.Key.ToString() != "playerCardTier" 
                        && entry.Key.ToString() != "mysteriousCard") {
                // The tier is parsed from rewardVo on every drawn entry, so rewardVo must hold a
                // playerCardTier value.
                this._drawActivityReward(entry, count, cacheString, UnityBuiltins.parseInt(((rewardVo[("playerCardTier" as object)] as object)).ToString()));
                count = (count + 1);
            }
        }
        // count still at 1 means nothing was drawn, so the action button is hidden even for a
        // claimable row.
        if ((count == 1)) {
            actionButton.visible = false;
        }
        // Type 4 turns the row into a redemption form. The description and expiry are cleared, the
        // input is shown, and the button is relabeled, shown and rewired to onReedomCodePicked,
        // overriding whatever the status branch set.
        if (data.ContainsKey(("type" as object))) {
            int type = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(data[("type" as object)]);
            if ((type == 4)) {
                ((UILabel)(this.m_activityTaskListTable.getView(("descLabel." + cacheString)))).text = "";
                expireDate.text = "";
                ((UITextInput)(this.m_activityTaskListTable.getView(("redemptionCodeInput." + cacheString)))).visible = true;
                actionLabel.text = Localization.getString("TXT_ASSISTANT_EXCHANGE");
                actionButton.visible = true;
                actionButton.wipeCallbacks();
                actionButton.addClickCallback(new ButtonCallback(this.onReedomCodePicked));
            }
        }
    }
    
    /// <summary>
    /// Draws one reward into slot p_count (1 or 2) of the row named by p_cache. It makes the slot
    /// and the row's reward label visible, then picks an icon, size and "xN" text by key. Keys
    /// other than the four handled keep the slot's previous image and text.
    /// </summary>
    private void _drawActivityReward(System.Collections.DictionaryEntry p_key, int p_count, string p_cache, int p_playerCardTier) {
        string rewardType = p_key.Key.ToString();
        UIImage rewardImage = ((UIImage)(this.m_activityTaskListTable.getView((("rewardImage" + p_count) 
                        + ("." + p_cache)))));
        UILabel rewardNumLabel = ((UILabel)(this.m_activityTaskListTable.getView((("rewardNumLabel" + p_count) 
                        + ("." + p_cache)))));
        rewardImage.visible = true;
        rewardNumLabel.visible = true;
        // Slot 1's amount label sits at x 330. A player card reward moves it to 280 below.
        if ((p_count == 1)) {
            rewardNumLabel.x = 330;
        }
        ((UILabel)(this.m_activityTaskListTable.getView(("rewardLabel." + p_cache)))).visible = true;
        switch (rewardType) {
            case "diamond":
                rewardImage.image = "HUD/V2/Diamond";
                rewardImage.width = 40;
                rewardImage.height = 32;
                rewardNumLabel.text = ("x" + p_key.Value);
                break;
            case "coin":
                rewardImage.image = "HUD/V2/Money";
                rewardImage.width = 40;
                rewardImage.height = 40;
                rewardNumLabel.text = ("x" + p_key.Value);
                break;
            case "energy":
                rewardImage.image = "HUD/V2/Power";
                rewardImage.width = 35;
                rewardImage.height = 45;
                rewardNumLabel.text = ("x" + p_key.Value);
                break;
            // Player cards hide the icon and put the tier label in the amount text instead. Tiers
            // 1 to 5 each map to a fixed label, and any other tier leaves the prefix null, so the
            // text is just " xN".
            case "playerCard":
                rewardImage.image = "Mission/V2/card";
                rewardImage.width = 30;
                rewardImage.height = 40;
                rewardImage.visible = false;
                string playerCardTier = null;
                if ((p_playerCardTier == 1)) {
                    playerCardTier = "绿卡";
                }
                else if ((p_playerCardTier == 2)) {
                    playerCardTier = "蓝卡";
                }
                else if ((p_playerCardTier == 3)) {
                    playerCardTier = "红卡";
                }
                else if ((p_playerCardTier == 4)) {
                    playerCardTier = "橙卡";
                }
                else if ((p_playerCardTier == 5)) {
                    playerCardTier = "钻卡";
                }
                rewardNumLabel.text = (playerCardTier + (" x" + p_key.Value));
                rewardNumLabel.x = 280;
                break;
        }
        // Docking is set after the width and height change, so it uses the final size.
        rewardImage.dock = "CY";
    }
    
    /// <summary>
    /// Counts the entries that drawActivitylement will draw, with the same filter: a value that is
    /// not 0 and a key other than the three skipped ones. For example, {diamond: 50, coin: 0,
    /// playerCardTier: 2, playerCard: 1} counts 2, because coin is zero and playerCardTier is
    /// skipped.
    /// </summary>
    private int _calRewardCount(System.Collections.Hashtable p_rewardVo) {
        int count = 0;
        System.Collections.DictionaryEntry entry = default(System.Collections.DictionaryEntry);
        foreach (object item in p_rewardVo) {
            entry = Caster.toDictionaryEntry(item);
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Value, 0) 
                        && entry.Key.ToString() != "playerVos" 
                        && entry.Key.ToString() != "playerCardTier" 
                        && entry.Key.ToString() != "mysteriousCard") {
                count = (count + 1);
            }
        }
        return count;
    }
    
    /// <summary>
    /// Fills the VIP pane once. It extends the scroll height, writes the level title, and sets the
    /// experience bar and its text from the assistant's vipVo.
    /// </summary>
    private void drawViplement() {
        UISwipePane vipPane = ((UISwipePane)(this.getView("vipIntroducePanel")));
        // calculateMaxHeight measures the content, and 200 extra is added to totalHeight, giving
        // more scroll room than the measured content.
        vipPane.calculateMaxHeight();
        vipPane.totalHeight = (vipPane.totalHeight + 200);
        ((UILabel)(this.getView("vipLabel"))).text = (Localization.getString("TXT_LABEL_VIP") 
                    + (m_game.user.vipLv + "："));
        System.Collections.Hashtable vipVo = ((System.Collections.Hashtable)(m_game.user.assistant.vipVo));
        int exp = UnityBuiltins.parseInt(((vipVo[("experience" as object)] as object)).ToString());
        int reqExp = UnityBuiltins.parseInt(((vipVo[("requiredExperience" as object)] as object)).ToString());
        UIMeterFill vipFill = ((UIMeterFill)(this.getView("vipLevelFill")));
        // Float division. For example, 30 of 120 experience gives 0.25 on the meter.
        float percent = exp * 1f / reqExp * 1f;
        vipFill.percent = percent;
        string rateString = (Localization.getString("TXT_ASSISTANT_VIP_INPROCESS") 
                    + (exp + (" / " + reqExp)));
        // The top-level text replaces the "exp / req" text only when the user is at m_vipMaxLevel
        // and exp equals reqExp exactly.
        if (((m_game.user.vipLv == m_vipMaxLevel) 
                    && (exp == reqExp))) {
            rateString = Localization.getString("TXT_ASSISTANT_VIP_MAXLEVEL");
        }
        ((UILabel)(this.getView("vipRateLabel"))).text = rateString;
    }
    
    /// <summary>
    /// Draws the scout pane in one of two modes, chosen by assistant.sec. When sec is not positive,
    /// there is no pending result: it shows the search button, the search cost and the remaining
    /// counts. Otherwise it shows the pending result on the card named by flipCardName, with sign
    /// and drop buttons and their costs. Called at start and whenever a search ends, expires, or is
    /// signed or dropped.
    /// </summary>
    private void drawScoutSearch() {
        UIImage imageRoot = ((UIImage)(this.getView("cardImageRoot")));
        System.Collections.Hashtable scoutVo = ((System.Collections.Hashtable)(m_game.user.assistant.scoutsSearchVo));
        System.Collections.Hashtable costVo = ((System.Collections.Hashtable)(scoutVo[("searchCostVo" as object)]));
        string desc = null;
        ((UIImage)(this.getView("cardImageSelect1"))).visible = false;
        ((UIImage)(this.getView("cardImageSelect2"))).visible = false;
        ((UIImage)(this.getView("cardImageSelect3"))).visible = false;
        UICard card1 = ((UICard)(this.getView("cardImage1")));
        UICard card2 = ((UICard)(this.getView("cardImage2")));
        UICard card3 = ((UICard)(this.getView("cardImage3")));
        // A countdown of 0 or below, including the -1 written after sign, drop or expiry, means no
        // search is pending.
        if (!(m_game.user.assistant.sec > 0)) {
            if (m_game.user.isInActivity(2)) {
                ((UIImage)(this.getView("scoutActivityImage"))).visible = true;
            }
            else {
                ((UIImage)(this.getView("scoutActivityImage"))).visible = false;
            }
            m_isAutoFlip = true;
            m_autoFlipCount = 0;
            // Parks the cards at y -150. After a search, update slides them up 3 per frame while y
            // is at most 0, which takes 51 frames to reach 3.
            imageRoot.y = -(150);
            card1.setUpInPlayerSearch(false);
            card2.setUpInPlayerSearch(false);
            card3.setUpInPlayerSearch(false);
            ((UIButton)(this.getView("searchButton"))).visible = true;
            ((UIImage)(this.getView("signingImage"))).visible = true;
            ((UIButton)(this.getView("dropButton"))).visible = false;
            ((UIButton)(this.getView("signingButton"))).visible = false;
            ((UIButton)(this.getView("searchButton"))).wipeCallbacks();
            ((UIButton)(this.getView("searchButton"))).addClickCallback(new ButtonCallback(this.onSearch));
            ((UIImage)(this.getView("cardShadowImageRoot"))).visible = false;
            ((UIImage)(this.getView("cardSmallShadowImageRoot"))).visible = true;
            ((UIImage)(this.getView("countDownBar"))).visible = false;
            UILabel searchCostlabel = ((UILabel)(this.getView("searchCostLabel")));
            UIImage searchCostImage = ((UIImage)(this.getView("searchCostImage")));
            // The cost is in coins when coinNeed is present and in diamonds otherwise. The icon
            // height changes with it (40 for money, 32 for diamond).
            if (costVo[("coinNeed" as object)] != null) {
                searchCostlabel.text = costVo[("coinNeed" as object)].ToString();
                searchCostImage.image = "HUD/V2/Money";
                searchCostImage.height = 40;
            }
            else {
                searchCostlabel.text = costVo[("diamondNeed" as object)].ToString();
                searchCostImage.image = "HUD/V2/Diamond";
                searchCostImage.height = 32;
            }
            searchCostImage.dock = "CY";
            // A diamondSearchNum of -1 makes the second description line use the countless text
            // instead of a number.
            if ((UnityBuiltins.parseInt(((costVo[("diamondSearchNum" as object)] as object)).ToString()) == -1)) {
                desc = (Localization.getString("TXT_ASSISTANT_SEARCH_DESC1_PRE") 
                            + (costVo[("coinSearchNum" as object)] + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC1_TAIL") 
                            + ("\n" + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC2_PRE") 
                            + (Localization.getString("TXT_SEARCH_COUNTLESS") + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC2_TAIL") 
                            + ("\n" + Localization.getString("TXT_ASSISTANT_SEARCH_DESC3")))))))));
            }
            else {
                desc = (Localization.getString("TXT_ASSISTANT_SEARCH_DESC1_PRE") 
                            + (costVo[("coinSearchNum" as object)] + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC1_TAIL") 
                            + ("\n" + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC2_PRE") 
                            + (costVo[("diamondSearchNum" as object)] + (Localization.getString("TXT_ASSISTANT_SEARCH_DESC2_TAIL") 
                            + ("\n" + Localization.getString("TXT_ASSISTANT_SEARCH_DESC3")))))))));
            }
        }
        else {
            ((UIImage)(this.getView("scoutActivityImage"))).visible = false;
            // Pending mode. Auto-flip is off and m_isSlideCard is set, so the result can be signed
            // or dropped right away without flipping.
            m_isAutoFlip = false;
            m_isSlideCard = true;
            ((UIButton)(this.getView("searchButton"))).visible = false;
            ((UIImage)(this.getView("signingImage"))).visible = false;
            ((UIButton)(this.getView("dropButton"))).visible = true;
            ((UIButton)(this.getView("signingButton"))).visible = true;
            ((UIImage)(this.getView("countDownBar"))).visible = true;
            System.Collections.Hashtable cardVo = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo));
            if (cardVo.ContainsKey(("playerVos" as object))) {
                // The players come back as an ArrayList and are converted to an array. Only the
                // first entry is shown, on the card slot recorded in flipCardName.
                UnityScript.Lang.Array datas = (UnityScript.Lang.Array)(System.Array)(cardVo[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
                if ((datas.length != 0)) {
                    System.Collections.Hashtable vos = datas[0] as System.Collections.Hashtable;
                    UICard ucard = ((UICard)(this.getView(m_game.user.assistant.flipCardName)));
                    UserPlayerCard c = new UserPlayerCard();
                    c.assignVo(((System.Collections.Hashtable)(vos[("playerVo" as object)])));
                    ucard.assignCard(c, false);
                    ucard.setUpInPlayerSearch(true);
                    ucard.getChildBy("uipowerup").visible = false;
                    card2.setUpInPlayerSearch(false);
                    card3.setUpInPlayerSearch(false);
                    ((UIImage)(this.getView("cardImageSelect1"))).visible = true;
                    // The cards are placed at their final height with no slide animation.
                    imageRoot.y = 0;
                    System.Collections.Hashtable signVo = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
                    UILabel dropCostLabel = ((UILabel)(this.getView("dropCostLabel")));
                    dropCostLabel.text = signVo[("dropDiamond" as object)].ToString();
                    UILabel signCostlabel = ((UILabel)(this.getView("signCostLabel")));
                    UIImage signCostImage = ((UIImage)(this.getView("signCostImage")));
                    if (signVo[("signCoin" as object)] != null) {
                        signCostlabel.text = signVo[("signCoin" as object)].ToString();
                        signCostImage.image = "HUD/V2/Money";
                        signCostImage.height = 40;
                    }
                    else {
                        signCostlabel.text = signVo[("signDiamond" as object)].ToString();
                        signCostImage.image = "HUD/V2/Diamond";
                        signCostImage.height = 32;
                    }
                    signCostImage.dock = "CY";
                    ((UIButton)(this.getView("signingButton"))).wipeCallbacks();
                    ((UIButton)(this.getView("signingButton"))).addClickCallback(new ButtonCallback(this.onSigning));
                    ((UIButton)(this.getView("dropButton"))).wipeCallbacks();
                    ((UIButton)(this.getView("dropButton"))).addClickCallback(new ButtonCallback(this.onDropSigning));
                }
            }
            // Both branches leave a description text, which is written to descriptionLabel after
            // the if.
            desc = Localization.getString("TXT_SCOUT_SEARCH_EXPLAIN_1");
        }
        ((UILabel)(this.getView("descriptionLabel"))).text = desc;
    }
    
    /// <summary>
    /// Adds a new LoadingScreen on the UI over layer and keeps it in m_loadScreen so a reply
    /// callback can remove it.
    /// </summary>
    private void showLoadingSpinner() {
        UILayer game_ = m_game.getUI();
        this.m_loadScreen = new LoadingScreen();
        game_.overLayer.addElement(this.m_loadScreen);
    }
    
    /// <summary>
    /// Disposes the spinner and clears the field, so a second call does nothing.
    /// </summary>
    private void closeLoadingSpinner() {
        if (this.m_loadScreen != null) {
            this.m_loadScreen.dispose();
            this.m_loadScreen = null;
        }
    }
    
    /// <summary>
    /// Claims the reward of the row whose receive button was pressed. The table is picked by
    /// m_receiveRewardType, and the row index is stored in m_clickIndex for the reply. The request
    /// carries userId and the row's taskId as a string, or -1 when the row has none.
    /// </summary>
    private void onReceiveReward(UIButton p_button) {
        System.Collections.Hashtable vo = null;
        System.Collections.Hashtable obj = new System.Collections.Hashtable();
        if (m_receiveRewardType == 1) {
            this.m_clickIndex = this.m_achievementTaskListTable.getIndex(p_button.parent);
            vo = ((System.Collections.Hashtable)(this.m_achievementTaskListTable.getDataByIndex(this.m_clickIndex)));
            obj[("userId" as object)] = m_game.user.userId;
            if (vo.ContainsKey(("taskId" as object))) {
                obj[("taskId" as object)] = vo[("taskId" as object)].ToString();
            }
            else {
                obj[("taskId" as object)] = -1;
            }
        }
        else if (m_receiveRewardType == 2) {
            this.m_clickIndex = this.m_activityTaskListTable.getIndex(p_button.parent);
            vo = ((System.Collections.Hashtable)(this.m_activityTaskListTable.getDataByIndex(this.m_clickIndex)));
            obj[("userId" as object)] = m_game.user.userId;
            if (vo.ContainsKey(("taskId" as object))) {
                obj[("taskId" as object)] = vo[("taskId" as object)].ToString();
            }
            else {
                obj[("taskId" as object)] = -1;
            }
        }
        // The spinner goes up before the request. onCallReceiveFinish closes it whatever the
        // reply.
        this.showLoadingSpinner();
        ServiceLayer.getService().receiveReward(obj, new ResponseCallback(this.onCallReceiveFinish));
    }
    
    /// <summary>
    /// Handles the claim reply. The envelope is jsonResponse holding statusCode and response. Only
    /// SERVER_SUCCESS is acted on: the returned diamonds, coins, energy and player cards are
    /// applied, the counters animate, the row is redrawn as claimed and a success popup appears.
    /// Other codes only close the spinner.
    /// </summary>
    private void onCallReceiveFinish(string p_string) {
        this.closeLoadingSpinner();
        System.Collections.Hashtable rspJson = ((System.Collections.Hashtable)(MiniJSON.MiniJSON.jsonDecode(p_string)));
        System.Collections.Hashtable decJson = ((System.Collections.Hashtable)(rspJson[("jsonResponse" as object)]));
        System.Collections.Hashtable svrResponse = ((System.Collections.Hashtable)(decJson[("response" as object)]));
        int code = UnityBuiltins.parseInt(((decJson[("statusCode" as object)] as object)).ToString());
        if ((code == ServiceLayer.SERVER_SUCCESS)) {
            // Tells the game to fetch promotion state after a successful claim.
            m_game.handleMessage(0, GameState.GET_PROMOTION);
            System.Collections.Hashtable responseVo = svrResponse;
            UserV2 u = m_game.user;
            // The balances are captured before any additions so _refreshBottom can animate from
            // the old values to the new ones.
            int oldCoin = u.wallet.igc;
            int oldDiamond = u.wallet.diamond;
            if (responseVo.ContainsKey(("diamond" as object))) {
                u.wallet.addDiamond(UnityBuiltins.parseInt(((responseVo[("diamond" as object)] as object)).ToString()));
            }
            if (responseVo.ContainsKey(("coin" as object))) {
                Wallet wal = u.wallet;
                wal.addIGC(UnityBuiltins.parseInt(((responseVo[("coin" as object)] as object)).ToString()));
                // Coins are added and then summed. Every coin change in this class follows addIGC
                // with sumIGC.
                wal.sumIGC();
            }
            if (responseVo.ContainsKey(("energy" as object))) {
                u.currEnergy = (u.currEnergy + UnityBuiltins.parseInt(((responseVo[("energy" as object)] as object)).ToString()));
            }
            // Each returned player hashtable is added to the deck, then GET_DECK is sent once,
            // even when playerVos is null and nothing was added.
            if (responseVo.ContainsKey(("playerVos" as object))) {
                UnityScript.Lang.Array responseVos = null;
                if (responseVo[("playerVos" as object)] != null) {
                    responseVos = (UnityScript.Lang.Array)(System.Array)(responseVo[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
                }
                int i;
                for (i = 0; (responseVos != null && i < responseVos.length); i++) {
                    System.Collections.Hashtable vos = ((System.Collections.Hashtable)(responseVos[i]));
                    m_game.user.deck.addCard(vos);
                }
                m_game.handleMessage(0, GameState.GET_DECK);
            }
            this._refreshBottom(oldCoin, oldDiamond);
            System.Collections.Hashtable vo = null;
            // The claimed row's hashtable is set to status 3 and the table is redrawn from the
            // assistant's list, so the row shows the gray claimed state.
            if ((m_receiveRewardType == 1)) {
                vo = ((System.Collections.Hashtable)(this.m_achievementTaskListTable.getDataByIndex(this.m_clickIndex)));
                vo[("status" as object)] = 3;
                this._refreshTable(m_game.user.assistant.achievementVos, this.m_achievementTaskListTable);
            }
            else if ((m_receiveRewardType == 2)) {
                vo = ((System.Collections.Hashtable)(this.m_activityTaskListTable.getDataByIndex(this.m_clickIndex)));
                vo[("status" as object)] = 3;
                this._refreshTable(m_game.user.assistant.activityVos, this.m_activityTaskListTable);
            }
            EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
            popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
            popup.setMessage("TXT_REWARD_RECEIVE_SUCCESS", new UnityScript.Lang.Array());
            popup.showOneButton();
        }
    }
    
    /// <summary>
    /// Reads the code from the input found as the last child of the button's parent container, so
    /// the input must stay the last child in the row layout. An empty code, or one equal to the
    /// localized input prompt, shows a tip popup. Otherwise the trimmed code is sent with userId.
    /// </summary>
    private void onReedomCodePicked(UIButton p_button) {
        UIContainer ptn = ((UIContainer)(p_button.parent));
        UITextInput textInput = ((UITextInput)(ptn.getChildAt((ptn.numChildren - 1))));
        string valStr = textInput.text.Trim();
        if (((valStr.Length <= 0) 
                    || (valStr == Localization.getString("TXT_INPUT_REEDEM")))) {
            EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
            popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
            popup.setMessage("TXT_INPUT_REEDEM", new UnityScript.Lang.Array());
            popup.showOneButton();
        }
        else {
            System.Collections.Hashtable reedomCode = new System.Collections.Hashtable();
            reedomCode[("userId" as object)] = m_game.user.userId;
            reedomCode[("codeString" as object)] = valStr;
            this.showLoadingSpinner();
            ServiceLayer.getService().getGiftCode(reedomCode, new ResponseCallback(this.onFinishGetCode));
        }
    }
    
    /// <summary>
    /// Handles the gift-code reply. A response of "success" shows a success popup. Any other
    /// response maps statusCode to a message: 8000 to 8003 share one text, 8004 and 8100 to 8102
    /// each have their own, and any other code shows the connection-error text.
    /// </summary>
    private void onFinishGetCode(string jsonString) {
        System.Collections.Hashtable rspJson = ((System.Collections.Hashtable)(MiniJSON.MiniJSON.jsonDecode(jsonString)));
        System.Collections.Hashtable decJson = ((System.Collections.Hashtable)(rspJson[("jsonResponse" as object)]));
        object svrResponse = decJson[("response" as object)];
        string response = ((string)(svrResponse));
        if ((response == "success")) {
            this.closeLoadingSpinner();
            EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
            popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
            popup.setMessage(Localization.getString("TXT_LABEL_PICKGIFTSUCCESS"), new UnityScript.Lang.Array());
            popup.showOneButton();
        }
        else {
            this.closeLoadingSpinner();
            int code = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(decJson[("statusCode" as object)]);
            string msg = string.Empty;
            switch (code) {
                case 8000:
                case 8001:
                case 8002:
                case 8003:
                    msg = Localization.getString("TXT_GIFTERROR_NOTEXIST");
                    break;
                case 8004:
                    msg = Localization.getString("TXT_GIFTERROR_RECEIVED");
                    break;
                case 8100:
                    msg = Localization.getString("TXT_GIFTERROR_CODENOTEXIST");
                    break;
                case 8101:
                    msg = Localization.getString("TXT_GIFTERROR_CODEHASBEENUSED");
                    break;
                case 8102:
                    msg = Localization.getString("TXT_GIFTERROR_GIFTWICE");
                    break;
                default:
                    msg = Localization.getString("TXT_LABEL_CONNERROR");
                    break;
            }
            // Code 8103 gets its own popup with the required-level message, so the msg chosen
            // above is not used for it.
            if ((code == 8103)) {
                EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
                popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
                popup.setMessage("TXT_GIFTERROR_NOTREQUIREDLEVEL", new UnityScript.Lang.Array());
                popup.showOneButton();
            }
            else {
                ErrorPopup ep = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), msg, true);
                ep.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                ((UIContainer)(m_game.getUI())).addElement(ep);
            }
        }
    }
    
    /// <summary>
    /// Starts a scout search after local checks. Both remaining counts at 0 shows a no-chance
    /// popup. Otherwise the cost in coins (when coinNeed is present) or diamonds is compared with
    /// the wallet, and an insufficient balance shows a popup and returns. For example, coinNeed 500
    /// with 300 coins is refused before any request is sent.
    /// </summary>
    private void onSearch(UIButton p_button) {
        ((UIImage)(this.getView("scoutActivityImage"))).visible = false;
        System.Collections.Hashtable vos = ((System.Collections.Hashtable)(m_game.user.assistant.scoutsSearchVo));
        System.Collections.Hashtable cost = ((System.Collections.Hashtable)(vos[("searchCostVo" as object)]));
        ErrorPopup errorPopup = null;
        if (((UnityBuiltins.parseInt(((cost[("coinSearchNum" as object)] as object)).ToString()) == 0) 
                    && (UnityBuiltins.parseInt(((cost[("diamondSearchNum" as object)] as object)).ToString()) == 0))) {
            // An existing popup named errorPopup is reused when found, so repeated refusals do not
            // stack new popups. The same pattern recurs in every refusal below.
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_HAVE_NO_CHANCE_SEARCH"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            if (cost[("coinNeed" as object)] != null) {
                int igc = ((User)(m_game.user)).wallet.igc;
                if ((UnityBuiltins.parseInt(((cost[("coinNeed" as object)] as object)).ToString()) > igc)) {
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NOCOIN_SEARCH"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    return;
                }
            }
            else {
                int diamond = ((User)(m_game.user)).wallet.diamond;
                if ((UnityBuiltins.parseInt(((cost[("diamondNeed" as object)] as object)).ToString()) > diamond)) {
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_SEARCH"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    return;
                }
            }
            // Only userId is sent. The server decides the result and can still refuse with codes
            // 10001 or 10002, handled in onCallSearchFinish.
            System.Collections.Hashtable obj = new System.Collections.Hashtable();
            obj[("userId" as object)] = m_game.user.userId;
            this.showLoadingSpinner();
            ServiceLayer.getService().scoutSearch(obj, new ResponseCallback(this.onCallSearchFinish));
        }
    }
    
    /// <summary>
    /// Handles the search reply. On success, m_isNeedSearch is cleared, which blocks leaving the
    /// tab until the cards are revealed. A non-empty player list starts the slide, deducts the
    /// displayed cost locally, stores the result, fills the sign and drop costs and starts the
    /// countdown. An empty list shows a tip and redraws. In both cases the new search cost from the
    /// reply replaces the stored one.
    /// </summary>
    private void onCallSearchFinish(string p_string) {
        this.closeLoadingSpinner();
        System.Collections.Hashtable rspJson = ((System.Collections.Hashtable)(MiniJSON.MiniJSON.jsonDecode(p_string)));
        System.Collections.Hashtable decJson = ((System.Collections.Hashtable)(rspJson[("jsonResponse" as object)]));
        System.Collections.Hashtable svrResponse = ((System.Collections.Hashtable)(decJson[("response" as object)]));
        int code = UnityBuiltins.parseInt(((decJson[("statusCode" as object)] as object)).ToString());
        if ((code == ServiceLayer.SERVER_SUCCESS)) {
            m_isNeedSearch = false;
            if (svrResponse.ContainsKey(("playerVos" as object))) {
                UnityScript.Lang.Array datas = (UnityScript.Lang.Array)(System.Array)(svrResponse[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
                if ((datas.length != 0)) {
                    // The counters restart here, and the slide flag set next makes update animate
                    // the cards in.
                    m_isAutoFlip = true;
                    m_autoFlipCount = 0;
                    m_isCardSlide = true;
                    System.Collections.Hashtable vos = ((System.Collections.Hashtable)(m_game.user.assistant.scoutsSearchVo));
                    System.Collections.Hashtable cost = ((System.Collections.Hashtable)(vos[("searchCostVo" as object)]));
                    UserV2 u = m_game.user;
                    Wallet wal = u.wallet;
                    int oldDiamond = wal.diamond;
                    int oldCoin = wal.igc;
                    if (cost[("coinNeed" as object)] != null) {
                        int coinCost = UnityBuiltins.parseInt(((cost[("coinNeed" as object)] as object)).ToString());
                        wal.addIGC((0 - coinCost));
                        wal.sumIGC();
                    }
                    else {
                        int diamondCost = UnityBuiltins.parseInt(((cost[("diamondNeed" as object)] as object)).ToString());
                        wal.addDiamond((0 - diamondCost));
                    }
                    this._refreshBottom(oldCoin, oldDiamond);
                    ((UIButton)(this.getView("searchButton"))).visible = false;
                    ((UIImage)(this.getView("signingImage"))).visible = false;
                    ((UIButton)(this.getView("dropButton"))).visible = false;
                    ((UIButton)(this.getView("signingButton"))).visible = false;
                    ((UIImage)(this.getView("countDownBar"))).visible = false;
                    // Stores the reply as the pending search. showStats, showStats2, signing,
                    // dropping and the countdown all read it from the assistant.
                    m_game.user.assistant.setSearchVo(svrResponse);
                    System.Collections.Hashtable signVo = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
                    UILabel dropCostLabel = ((UILabel)(this.getView("dropCostLabel")));
                    dropCostLabel.text = signVo[("dropDiamond" as object)].ToString();
                    UILabel signCostlabel = ((UILabel)(this.getView("signCostLabel")));
                    UIImage signCostImage = ((UIImage)(this.getView("signCostImage")));
                    if (signVo[("signCoin" as object)] != null) {
                        signCostlabel.text = signVo[("signCoin" as object)].ToString();
                        signCostImage.image = "HUD/V2/Money";
                        signCostImage.height = 40;
                    }
                    else {
                        signCostlabel.text = signVo[("signDiamond" as object)].ToString();
                        signCostImage.image = "HUD/V2/Diamond";
                        signCostImage.height = 32;
                    }
                    signCostImage.dock = "CY";
                    ((UIButton)(this.getView("signingButton"))).wipeCallbacks();
                    ((UIButton)(this.getView("signingButton"))).addClickCallback(new ButtonCallback(this.onSigning));
                    ((UIButton)(this.getView("dropButton"))).wipeCallbacks();
                    ((UIButton)(this.getView("dropButton"))).addClickCallback(new ButtonCallback(this.onDropSigning));
                    // Sets assistant.sec to the full window, which makes later drawScoutSearch
                    // calls take the pending branch.
                    this.initCountDown();
                    ((UILabel)(this.getView("descriptionLabel"))).text = Localization.getString("TXT_SCOUT_SEARCH_EXPLAIN");
                }
                else {
                    // No players found: the slide is skipped and m_isSlideCard is set, so the tabs
                    // are not blocked even though m_isNeedSearch is now false.
                    m_isCardSlide = false;
                    m_isSlideCard = true;
                    EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
                    popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
                    popup.setMessage("TXT_SCOUT_NOT_SEARCH", new UnityScript.Lang.Array());
                    popup.showOneButton();
                    m_game.user.assistant.setSearchVo(svrResponse);
                    this.drawScoutSearch();
                }
            }
            // The next search cost comes from the reply. drawScoutSearch shows it on the next
            // redraw.
            System.Collections.Hashtable searchVo = ((System.Collections.Hashtable)(m_game.user.assistant.scoutsSearchVo));
            searchVo[("searchCostVo" as object)] = ((System.Collections.Hashtable)(svrResponse[("searchCostVo" as object)]));
        }
        ErrorPopup ep = null;
        // These two codes are checked after the success block whatever the result. 10001 shows the
        // not-enough-diamonds text and 10002 the not-enough-coins text.
        if ((code == 10001)) {
            ep = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (ep == null) {
                ep = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_SEARCH"), true);
            }
            ep.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(ep);
        }
        else if ((code == 10002)) {
            ep = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (ep == null) {
                ep = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NOCOIN_SEARCH"), true);
            }
            ep.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(ep);
        }
    }
    
    /// <summary>
    /// Starts the countdown display from the sign cost's two timestamps. Their difference is the
    /// full window, stored as assistant.sec. For example, a 1800-second window gives minute 30 and
    /// ss 0, so the label reads "30/0" until update rewrites it in the "min / min" form.
    /// </summary>
    private void initCountDown() {
        System.Collections.Hashtable cVo = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
        long uts = long.Parse(((cVo[("updateTimestamp" as object)] as object)).ToString());
        long nuts = long.Parse(((cVo[("nextUpdateTimestamp" as object)] as object)).ToString());
        System.DateTime u = DateConverter.instance().convertToDateTime(uts);
        System.DateTime nu = DateConverter.instance().convertToDateTime(nuts);
        System.TimeSpan nCharged = (nu - u);
        m_game.user.assistant.sec = nCharged.TotalSeconds;
        double sec = nCharged.TotalSeconds;
        int minute = (int)(sec / 60);
        int ss = (int)(sec % 60);
        UIMeterFill meterFill = ((UIMeterFill)(this.getView("countDownFill")));
        meterFill.percent = 0;
        ((UILabel)(this.getView("countDownLabel"))).text = ((string)(((minute + "/") 
                    + ss)));
    }
    
    /// <summary>
    /// Per-frame work. While a search is pending, it updates the countdown from the current time,
    /// and it expires the search once the remaining time is not positive. It also advances the
    /// auto-flip counter and slides the cards in after a search. All card views are looked up by
    /// name on every call.
    /// </summary>
    public override void update() {
        base.update();
        UIImage cardImage = ((UIImage)(this.getView("cardImageRoot")));
        UICard card1 = ((UICard)(this.getView("cardImage1")));
        UICard card2 = ((UICard)(this.getView("cardImage2")));
        UICard card3 = ((UICard)(this.getView("cardImage3")));
        UICard card1_ = ((UICard)(this.getView("cardImage1")));
        CardFlip card1_Flip = ((CardFlip)(card1_));
        UICard card2_ = ((UICard)(this.getView("cardImage2")));
        CardFlip card2_Flip = ((CardFlip)(card2_));
        UICard card3_ = ((UICard)(this.getView("cardImage3")));
        CardFlip card3_Flip = ((CardFlip)(card3_));
        // The countdown only runs while a pending search with a sign cost exists. Sign, drop and
        // expiry all null searchVo, which stops it.
        if (this.m_game.user.assistant.searchVo != null 
                    && this.m_game.user.assistant.searchVo[("signCostVo" as object)] != null) {
            System.Collections.Hashtable cVo = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
            long uts = long.Parse(((cVo[("updateTimestamp" as object)] as object)).ToString());
            long nuts = long.Parse(((cVo[("nextUpdateTimestamp" as object)] as object)).ToString());
            System.DateTime u = DateConverter.instance().convertToDateTime(uts);
            System.DateTime nu = DateConverter.instance().convertToDateTime(nuts);
            System.DateTime currentTime = System.DateTime.Now;
            System.TimeSpan nCharged = (currentTime - u);
            System.TimeSpan nUpdate = (nu - currentTime);
            double cSec = nCharged.TotalSeconds;
            // Remaining seconds until nextUpdateTimestamp go into assistant.sec, which
            // drawScoutSearch uses to pick its mode.
            m_game.user.assistant.sec = nUpdate.TotalSeconds;
            int minute = (int)(cSec / 60);
            System.TimeSpan maxCharged = (nu - u);
            double cMaxSec = maxCharged.TotalSeconds;
            int cMm = (int)(cMaxSec / 60);
            // Time is up: sec is set to -1, the pending search is cleared, the auto-flip state is
            // reset and the pane is redrawn in search mode.
            if (!(m_game.user.assistant.sec > 0)) {
                m_game.user.assistant.sec = -(1);
                m_game.user.assistant.searchVo = null;
                m_isAutoFlip = true;
                m_autoFlipCount = 0;
                this.drawScoutSearch();
            }
            else {
                UIMeterFill mFill = ((UIMeterFill)(this.getView("countDownFill")));
                // Elapsed minutes clamp at 0. For example, a 30-minute window with 12 minutes gone
                // gives fill 0.4 and "12 min / 30 min".
                minute = ((minute > 0) ? minute : 0);
                mFill.percent = ((minute * 1f) / (cMm * 1f));
                ((UILabel)(this.getView("countDownLabel"))).text = (minute + (" min / " 
                                + (cMm + " min")));
                if (m_isAutoFlip) {
                    m_autoFlipCount++;
                }
                // After 250 counted frames the first card is flipped as if clicked. flipMain
                // clears m_isAutoFlip, so this happens once per search.
                if ((m_autoFlipCount == 250)) {
                    this.flipMain(card1_Flip);
                    m_autoFlipCount = 0;
                    m_isAutoFlip = false;
                }
            }
        }
        // Slide-in: the card root rises 3 units per frame until y passes 0. Then the large shadow
        // replaces the small one and all three cards get click, midFlip and endFlip handlers,
        // after which the flag is cleared so this runs once.
        if (m_isCardSlide) {
            card1.setUpInPlayerSearch(false);
            card2.setUpInPlayerSearch(false);
            card3.setUpInPlayerSearch(false);
            if ((cardImage.y <= 0)) {
                cardImage.y = (cardImage.y + 3);
            }
            else {
                ((UIImage)(this.getView("cardShadowImageRoot"))).visible = true;
                ((UIImage)(this.getView("cardSmallShadowImageRoot"))).visible = false;
                card1_Flip.addClickCallback(new ButtonCallback(this.flipMain));
                card1_Flip.midFlip = new ButtonCallback(this.showStats);
                card1_Flip.endFlip = new ButtonCallback(this.endFlip);
                card2_Flip.addClickCallback(new ButtonCallback(this.flipMain));
                card2_Flip.midFlip = new ButtonCallback(this.showStats);
                card2_Flip.endFlip = new ButtonCallback(this.endFlip);
                card3_Flip.addClickCallback(new ButtonCallback(this.flipMain));
                card3_Flip.midFlip = new ButtonCallback(this.showStats);
                card3_Flip.endFlip = new ButtonCallback(this.endFlip);
                m_isCardSlide = false;
            }
        }
    }
    
    /// <summary>
    /// Handles the user's pick, by click or auto-flip. The picked card's name is recorded in
    /// assistant.flipCardName, and the callbacks of all three cards are wiped so no second card can
    /// be picked. Then the picked card flips; the handlers attached in update are showStats for
    /// midFlip and endFlip for endFlip.
    /// </summary>
    private void flipMain(UIButton p_card) {
        m_isAutoFlip = false;
        ((UIImage)(this.getView("cardShadowImageRoot"))).visible = false;
        ((UIImage)(this.getView("cardSmallShadowImageRoot"))).visible = true;
        p_card.wipeCallbacks();
        m_game.user.assistant.flipCardName = p_card.name;
        string cardName = m_game.user.assistant.flipCardName;
        switch (cardName) {
            case "cardImage1":
                ((UIButton)(this.getView("cardImage2"))).wipeCallbacks();
                ((UIButton)(this.getView("cardImage3"))).wipeCallbacks();
                break;
            case "cardImage2":
                ((UIButton)(this.getView("cardImage1"))).wipeCallbacks();
                ((UIButton)(this.getView("cardImage3"))).wipeCallbacks();
                break;
            case "cardImage3":
                ((UIButton)(this.getView("cardImage1"))).wipeCallbacks();
                ((UIButton)(this.getView("cardImage2"))).wipeCallbacks();
                break;
        }
        ((CardFlip)(p_card)).flip();
    }
    
    /// <summary>
    /// Runs after the picked card's flip. The two other cards flip with showStats2 and endFlip2,
    /// and the selection marker appears under the picked slot. A name other than the three card
    /// names does nothing.
    /// </summary>
    private void endFlip(UIButton p_card) {
        UICard flipCard1 = null;
        CardFlip flipCard1_Flip = null;
        UICard flipCard2 = null;
        CardFlip flipCard2_Flip = null;
        UICard flipCard3 = null;
        CardFlip flipCard3_Flip = null;
        string cardName = m_game.user.assistant.flipCardName;
        if ((cardName == "cardImage1")) {
            flipCard2 = ((UICard)(this.getView("cardImage2")));
            flipCard2_Flip = ((CardFlip)(flipCard2));
            flipCard2_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard2_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard2_Flip.flip();
            flipCard3 = ((UICard)(this.getView("cardImage3")));
            flipCard3_Flip = ((CardFlip)(flipCard3));
            flipCard3_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard3_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard3_Flip.flip();
            ((UIImage)(this.getView("cardImageSelect1"))).visible = true;
        }
        else if ((cardName == "cardImage2")) {
            flipCard1 = ((UICard)(this.getView("cardImage1")));
            flipCard1_Flip = ((CardFlip)(flipCard1));
            flipCard1_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard1_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard1_Flip.flip();
            flipCard3 = ((UICard)(this.getView("cardImage3")));
            flipCard3_Flip = ((CardFlip)(flipCard3));
            flipCard3_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard3_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard3_Flip.flip();
            ((UIImage)(this.getView("cardImageSelect2"))).visible = true;
        }
        else if ((cardName == "cardImage3")) {
            flipCard1 = ((UICard)(this.getView("cardImage1")));
            flipCard1_Flip = ((CardFlip)(flipCard1));
            flipCard1_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard1_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard1_Flip.flip();
            flipCard2 = ((UICard)(this.getView("cardImage2")));
            flipCard2_Flip = ((CardFlip)(flipCard2));
            flipCard2_Flip.midFlip = new ButtonCallback(this.showStats2);
            flipCard2_Flip.endFlip = new ButtonCallback(this.endFlip2);
            flipCard2_Flip.flip();
            ((UIImage)(this.getView("cardImageSelect3"))).visible = true;
        }
    }
    
    /// <summary>
    /// Runs for each of the two other cards. It restores the large shadow, shows the sign, drop and
    /// countdown views, resets flipCardName to cardImage1 and sets m_isSlideCard, which enables
    /// signing, dropping and leaving the tab.
    /// </summary>
    private void endFlip2(UIButton p_card) {
        ((UIImage)(this.getView("cardShadowImageRoot"))).visible = true;
        ((UIImage)(this.getView("cardSmallShadowImageRoot"))).visible = false;
        ((UILabel)(this.getView("descriptionLabel"))).text = Localization.getString("TXT_SCOUT_SEARCH_EXPLAIN_1");
        ((UIButton)(this.getView("dropButton"))).visible = true;
        ((UIButton)(this.getView("signingButton"))).visible = true;
        ((UIImage)(this.getView("countDownBar"))).visible = true;
        m_game.user.assistant.flipCardName = "cardImage1";
        m_isSlideCard = true;
    }
    
    /// <summary>
    /// Assigns the next unselected player to a secondary card. It takes the first entry whose
    /// isSelected parses to 0 and sets it to 1, so the next call moves on. With entries marked [1,
    /// 0, 0], the first call takes index 1 and the second takes index 2. The marks are written into
    /// the hashtables held by searchVo, because the array copy keeps the same references.
    /// </summary>
    private void showStats2(UIButton p_card) {
        m_playerVos = new UnityScript.Lang.Array();
        m_playerVos = (UnityScript.Lang.Array)(System.Array)(m_game.user.assistant.searchVo[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
        int t;
        for (t = 0; (t < m_playerVos.length); t++) {
            System.Collections.Hashtable vos = ((System.Collections.Hashtable)(m_playerVos[t]));
            if ((UnityBuiltins.parseInt(((vos[("isSelected" as object)] as object)).ToString()) == 0)) {
                vos[("isSelected" as object)] = 1;
                UICard flipCard = ((UICard)(this.getView(p_card.name)));
                UserPlayerCard p = new UserPlayerCard();
                p.assignVo(((System.Collections.Hashtable)(vos[("playerVo" as object)])));
                flipCard.assignCard(p, false);
                flipCard.setUpInPlayerSearch(true);
                flipCard.getChildBy("uipowerup").visible = false;
                break;
            }
        }
    }
    
    /// <summary>
    /// The picked card always shows playerVos[0], whichever slot was clicked. That first entry is
    /// the player that onCallSignFinish later adds to the deck.
    /// </summary>
    private void showStats(UIButton p_card) {
        UnityScript.Lang.Array datas = (UnityScript.Lang.Array)(System.Array)(m_game.user.assistant.searchVo[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
        System.Collections.Hashtable vos = datas[0] as System.Collections.Hashtable;
        UICard flipCard = ((UICard)(this.getView(m_game.user.assistant.flipCardName)));
        UserPlayerCard p = new UserPlayerCard();
        p.assignVo(((System.Collections.Hashtable)(vos[("playerVo" as object)])));
        flipCard.assignCard(p, false);
        flipCard.setUpInPlayerSearch(true);
        flipCard.getChildBy("uipowerup").visible = false;
    }
    
    /// <summary>
    /// Signs the pending player. It is refused until the cards are revealed (m_isSlideCard).
    /// Otherwise the currency comes from signCostVo: coins when signCoin is present (m_searchType
    /// 1), diamonds otherwise (m_searchType 2). The local balance is checked before userId and the
    /// search taskId are sent.
    /// </summary>
    private void onSigning(UIButton p_button) {
        System.Collections.Hashtable descend = new System.Collections.Hashtable();
        ErrorPopup errorPopup = null;
        System.Collections.Hashtable signCost = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
        if (!m_isSlideCard) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else if (signCost[("signCoin" as object)] != null) {
            m_searchType = 1;
            int igc = ((User)(m_game.user)).wallet.igc;
            if ((UnityBuiltins.parseInt(((signCost[("signCoin" as object)] as object)).ToString()) > igc)) {
                errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                if (errorPopup == null) {
                    errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NOCOIN_SINGN"), true);
                }
                errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                m_game.getUI().overLayer.addElement(errorPopup);
            }
            else {
                descend[("userId" as object)] = m_game.user.userId;
                descend[("taskId" as object)] = m_game.user.assistant.searchVo[("taskId" as object)].ToString();
                this.showLoadingSpinner();
                ServiceLayer.getService().signingCard(descend, new ResponseCallback(this.onCallSignFinish));
            }
        }
        else {
            m_searchType = 2;
            int diamond = ((User)(m_game.user)).wallet.diamond;
            if ((UnityBuiltins.parseInt(((signCost[("signDiamond" as object)] as object)).ToString()) > diamond)) {
                errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                if (errorPopup == null) {
                    errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_SINGN"), true);
                }
                errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                m_game.getUI().overLayer.addElement(errorPopup);
            }
            else {
                descend[("userId" as object)] = m_game.user.userId;
                descend[("taskId" as object)] = m_game.user.assistant.searchVo[("taskId" as object)].ToString();
                this.showLoadingSpinner();
                ServiceLayer.getService().signingCard(descend, new ResponseCallback(this.onCallSignFinish));
            }
        }
    }
    
    /// <summary>
    /// Handles the sign reply when it succeeds and carries a status. Status 1 adds the first result
    /// player to the deck, sets the balance from the reply, resets the search state and redraws.
    /// Statuses 2 and 3 show the not-enough-coins and not-enough-diamonds popups.
    /// </summary>
    private void onCallSignFinish(string p_string) {
        this.closeLoadingSpinner();
        System.Collections.Hashtable rspJson = ((System.Collections.Hashtable)(MiniJSON.MiniJSON.jsonDecode(p_string)));
        System.Collections.Hashtable decJson = ((System.Collections.Hashtable)(rspJson[("jsonResponse" as object)]));
        System.Collections.Hashtable svrResponse = ((System.Collections.Hashtable)(decJson[("response" as object)]));
        int code = UnityBuiltins.parseInt(((decJson[("statusCode" as object)] as object)).ToString());
        if (((code == ServiceLayer.SERVER_SUCCESS) 
                    && svrResponse.ContainsKey(("status" as object)))) {
            int status = UnityBuiltins.parseInt(((svrResponse[("status" as object)] as object)).ToString());
            ErrorPopup errorPopup = null;
            switch (status) {
                case 1:
                    m_game.user.assistant.flipCardName = "cardImage1";
                    m_isAutoFlip = true;
                    m_autoFlipCount = 0;
                    m_isNeedSearch = true;
                    UnityScript.Lang.Array datas = (UnityScript.Lang.Array)(System.Array)(m_game.user.assistant.searchVo[("playerVos" as object)] as System.Collections.ArrayList).ToArray();
                    System.Collections.Hashtable vo = datas[0] as System.Collections.Hashtable;
                    m_game.user.deck.addCard(((System.Collections.Hashtable)(vo[("playerVo" as object)])));
                    m_game.handleMessage(0, GameState.GET_DECK);
                    System.Collections.Hashtable costVo = ((System.Collections.Hashtable)(svrResponse[("scoutCostVo" as object)]));
                    Wallet wal = ((User)(m_game.user)).wallet;
                    int oldDiamond = wal.diamond;
                    int oldCoin = wal.igc;
                    if ((m_searchType == 1)) {
                        // The balance is set to remCoin by adding the difference. With 1000 coins
                        // and remCoin 700 this adds -300.
                        wal.addIGC((UnityBuiltins.parseInt(((costVo[("remCoin" as object)] as object)).ToString()) - wal.igc));
                        wal.sumIGC();
                    }
                    if ((m_searchType == 2)) {
                        wal.addDiamond((UnityBuiltins.parseInt(((costVo[("remDiamond" as object)] as object)).ToString()) - wal.diamond));
                    }
                    this._refreshBottom(oldCoin, oldDiamond);
                    EnhanceErrorPopup popup = ((EnhanceErrorPopup)(m_game.getUI().findOverScreenByName("enhanceErrorPopup")));
                    if (popup == null) {
                        popup = ((EnhanceErrorPopup)(m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP)));
                    }
                    popup.setTitle(Localization.getString("TXT_LABEL_TIPS"));
                    popup.setMessage("TXT_SIGN_SUCCESS", new UnityScript.Lang.Array());
                    popup.showOneButton();
                    // Clears the pending search and m_isSlideCard. m_isNeedSearch was already set
                    // above, so the tabs stay usable.
                    m_game.user.assistant.sec = -(1);
                    m_game.user.assistant.searchVo = null;
                    m_isSlideCard = false;
                    this.drawScoutSearch();
                    break;
                case 2:
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NOCOIN_SINGN"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    break;
                case 3:
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_SINGN"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Drops the pending player. It is refused until the cards are revealed. The drop always costs
    /// diamonds (dropDiamond), checked against the wallet before userId and taskId are sent.
    /// </summary>
    private void onDropSigning(UIButton p_button) {
        System.Collections.Hashtable descend = new System.Collections.Hashtable();
        ErrorPopup errorPopup = null;
        System.Collections.Hashtable signCost = ((System.Collections.Hashtable)(m_game.user.assistant.searchVo[("signCostVo" as object)]));
        if (!m_isSlideCard) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            int diamond = ((User)(m_game.user)).wallet.diamond;
            if ((UnityBuiltins.parseInt(((signCost[("dropDiamond" as object)] as object)).ToString()) > diamond)) {
                errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                if (errorPopup == null) {
                    errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_DROP"), true);
                }
                errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                m_game.getUI().overLayer.addElement(errorPopup);
            }
            else {
                descend[("userId" as object)] = m_game.user.userId;
                descend[("taskId" as object)] = m_game.user.assistant.searchVo[("taskId" as object)].ToString();
                this.showLoadingSpinner();
                ServiceLayer.getService().dropCard(descend, new ResponseCallback(this.onCallDropFinish));
            }
        }
    }
    
    /// <summary>
    /// Handles the drop reply when it succeeds and carries a status. Status 1 sets diamonds to
    /// remDiamond, clears the pending search and redraws. Statuses 2 and 3 show the drop refusal
    /// popups.
    /// </summary>
    private void onCallDropFinish(string p_string) {
        this.closeLoadingSpinner();
        System.Collections.Hashtable rspJson = ((System.Collections.Hashtable)(MiniJSON.MiniJSON.jsonDecode(p_string)));
        System.Collections.Hashtable decJson = ((System.Collections.Hashtable)(rspJson[("jsonResponse" as object)]));
        System.Collections.Hashtable svrResponse = ((System.Collections.Hashtable)(decJson[("response" as object)]));
        int code = UnityBuiltins.parseInt(((decJson[("statusCode" as object)] as object)).ToString());
        if (((code == ServiceLayer.SERVER_SUCCESS) 
                    && svrResponse.ContainsKey(("status" as object)))) {
            int status = UnityBuiltins.parseInt(((svrResponse[("status" as object)] as object)).ToString());
            ErrorPopup errorPopup = null;
            switch (status) {
                case 1:
                    m_game.user.assistant.flipCardName = "cardImage1";
                    m_isAutoFlip = true;
                    m_autoFlipCount = 0;
                    m_isNeedSearch = true;
                    System.Collections.Hashtable costVo = ((System.Collections.Hashtable)(svrResponse[("scoutCostVo" as object)]));
                    int oldDiamond = ((User)(m_game.user)).wallet.diamond;
                    ((User)(m_game.user)).wallet.addDiamond((UnityBuiltins.parseInt(((costVo[("remDiamond" as object)] as object)).ToString()) - ((User)(m_game.user)).wallet.diamond));
                    m_game.user.assistant.sec = -(1);
                    m_game.user.assistant.searchVo = null;
                    m_isSlideCard = false;
                    this.drawScoutSearch();
                    // The current coin balance is passed as the old value, so _refreshBottom
                    // leaves the coin counter still and only ticks diamonds.
                    this._refreshBottom(((User)(m_game.user)).wallet.igc, oldDiamond);
                    break;
                case 2:
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NOCOIN_DROP"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    break;
                case 3:
                    errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
                    if (errorPopup == null) {
                        errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NODIAMON_DROP"), true);
                    }
                    errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
                    m_game.getUI().overLayer.addElement(errorPopup);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Wires the four tab buttons. It is called once from the constructor, after _setupLocal has
    /// assigned them.
    /// </summary>
    private void _addListener() {
        this.m_achievementButton.addClickCallback(new ButtonCallback(this.onShowAchievement));
        this.m_activityButton.addClickCallback(new ButtonCallback(this.onShowActivity));
        this.m_vipButton.addClickCallback(new ButtonCallback(this.onShowVip));
        this.m_scoutSearchButton.addClickCallback(new ButtonCallback(this.onShowScoutSearch));
    }
    
    /// <summary>
    /// Opens the achievement tab unless a search result is waiting to be revealed. It sets
    /// m_isDouble so a later scout tab press redraws, and m_receiveRewardType 1 so receive buttons
    /// act on the achievement table.
    /// </summary>
    private void onShowAchievement(UIButton p_button) {
        ErrorPopup errorPopup = null;
        if (((!m_isSlideCard) 
                    && !m_isNeedSearch)) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            m_isDouble = true;
            m_receiveRewardType = 1;
            this._setTabUnSelected();
            m_achievementButton.normalState = "Mission/V2/Mission_tab_hover";
            m_achievementButton.overState = "Mission/V2/Mission_tab_hover";
            m_achievementButton.downState = "Mission/V2/Mission_tab_hover";
            this._setAllModuleUnsee();
            this.m_achievementTaskListTable.visible = true;
        }
    }
    
    /// <summary>
    /// Same as the achievement tab, but for activities, with m_receiveRewardType 2 so claims read
    /// the activity table.
    /// </summary>
    private void onShowActivity(UIButton p_button) {
        ErrorPopup errorPopup = null;
        if (((!m_isSlideCard) 
                    && !m_isNeedSearch)) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            m_isDouble = true;
            m_receiveRewardType = 2;
            this._setTabUnSelected();
            m_activityButton.normalState = "Mission/V2/Mission_tab_hover";
            m_activityButton.overState = "Mission/V2/Mission_tab_hover";
            m_activityButton.downState = "Mission/V2/Mission_tab_hover";
            this._setAllModuleUnsee();
            this.m_activityTaskListTable.visible = true;
        }
    }
    
    /// <summary>
    /// Opens the VIP pane with the same guard. m_receiveRewardType 3 matches neither table in
    /// onReceiveReward.
    /// </summary>
    private void onShowVip(UIButton p_button) {
        ErrorPopup errorPopup = null;
        if (((!m_isSlideCard) 
                    && !m_isNeedSearch)) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            m_isDouble = true;
            m_receiveRewardType = 3;
            this._setTabUnSelected();
            m_vipButton.normalState = "Mission/V2/Mission_tab_hover";
            m_vipButton.overState = "Mission/V2/Mission_tab_hover";
            m_vipButton.downState = "Mission/V2/Mission_tab_hover";
            this._setAllModuleUnsee();
            this.m_vipTaskRoot.visible = true;
        }
    }
    
    /// <summary>
    /// Re-selects the scout tab only after another tab was opened. m_isDouble is then cleared, so
    /// further presses on the scout tab do nothing.
    /// </summary>
    private void onShowScoutSearch(UIButton p_button) {
        if (m_isDouble) {
            this._setTabUnSelected();
            m_scoutSearchButton.normalState = "Mission/V2/Mission_tab_hover";
            m_scoutSearchButton.overState = "Mission/V2/Mission_tab_hover";
            m_scoutSearchButton.downState = "Mission/V2/Mission_tab_hover";
            this._setAllModuleUnsee();
            this.m_scoutSearchRoot.visible = true;
        }
        m_isDouble = false;
    }
    
    /// <summary>
    /// Resets the list before assigning data and drawing, so rows are rebuilt from the new data.
    /// </summary>
    private void _refreshTable(UnityScript.Lang.Array p_data, UISwipeListVertical p_listTable) {
        p_listTable.reset();
        p_listTable.data = p_data;
        p_listTable.draw();
    }
    
    /// <summary>
    /// Hides all four panes. Every tab switch calls it and then shows exactly one pane.
    /// </summary>
    private void _setAllModuleUnsee() {
        this.m_achievementTaskListTable.visible = false;
        this.m_activityTaskListTable.visible = false;
        this.m_scoutSearchRoot.visible = false;
        this.m_vipTaskRoot.visible = false;
    }
    
    /// <summary>
    /// Leaving the screen uses the same guard as the tabs. Otherwise it sends GOTO_STADIUM and
    /// disposes this window.
    /// </summary>
    public override void toLanding() {
        ErrorPopup errorPopup = null;
        if (((!m_isSlideCard) 
                    && !m_isNeedSearch)) {
            errorPopup = ((ErrorPopup)(m_game.getUI().findOverScreenByName("errorPopup")));
            if (errorPopup == null) {
                errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_SCOUT_SEARCH_SLIDE_CARD"), true);
            }
            errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
            m_game.getUI().overLayer.addElement(errorPopup);
        }
        else {
            m_game.handleMessage(0, GameState.GOTO_STADIUM);
            this.dispose();
        }
    }
    
    /// <summary>
    /// Animates the counters from the old values to the wallet's current ones by setting the old
    /// value and calling tickToValue. Diamonds always tick, while coins tick only when they
    /// changed. For example, 100 coins becoming 150 shows 100, then ticks up to 150.
    /// </summary>
    private void _refreshBottom(int p_oldCoin, int p_oldDiamond) {
        Wallet wallet = ((User)(m_game.user)).wallet;
        if (this.m_diamonds != null) {
            this.m_diamonds.value = p_oldDiamond;
            this.m_diamonds.tickToValue(wallet.diamond);
        }
        if (this.m_coins != null) {
            this.m_coins.value = p_oldCoin;
            if ((wallet.igc != p_oldCoin)) {
                this.m_coins.tickToValue(wallet.igc);
            }
        }
    }
    
    /// <summary>
    /// Adapts a method taking a UIButton to Boo's ICallable. The first argument is cast with as, so
    /// an argument that is not a button arrives as null. It always returns null.
    /// </summary>
    private sealed class ButtonCallback : Boo.Lang.ICallable {
        
        private readonly System.Action<UIButton> m_handler;
        
        public ButtonCallback(System.Action<UIButton> p_handler) {
            m_handler = p_handler;
        }
        
        public object Call(object[] args) {
            m_handler(args[0] as UIButton);
            return null;
        }
    }
    
    /// <summary>
    /// Adapts a reply handler. The server reply string is the first argument of the call.
    /// </summary>
    private sealed class ResponseCallback : Boo.Lang.ICallable {
        
        private readonly System.Action<string> m_handler;
        
        public ResponseCallback(System.Action<string> p_handler) {
            m_handler = p_handler;
        }
        
        public object Call(object[] args) {
            m_handler(args[0] as string);
            return null;
        }
    }
    
    /// <summary>
    /// Adapts a row-draw handler. It passes the row data and unboxes the second and third arguments
    /// as the set and index ints that form the "set,index" view suffix.
    /// </summary>
    private sealed class DrawCallback : Boo.Lang.ICallable {
        
        private readonly System.Action<object, int, int> m_handler;
        
        public DrawCallback(System.Action<object, int, int> p_handler) {
            m_handler = p_handler;
        }
        
        public object Call(object[] args) {
            m_handler(args[0], Boo.Lang.Runtime.RuntimeServices.UnboxInt32(args[1]), Boo.Lang.Runtime.RuntimeServices.UnboxInt32(args[2]));
            return null;
        }
    }
}
