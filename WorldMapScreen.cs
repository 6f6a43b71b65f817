/*
 * Season selection screen: it shows one button per league from apiData["leagueList"], a PvP or
 * play button depending on the user's pvpGroup, and a quick-start button when a current league is
 * known. Selecting a league puts its id in BaseService.apiData and sends GET_LEAGUEINFO; update
 * then polls apiData every frame and, once league info, regular-season or playoff data appears,
 * opens the matching popup and clears apiData. While a league popup is open, the nav container
 * sits at y -400 and selections are blocked until onClosePopup restores both.
 */
using System;
using System.Collections;
using Boo.Lang;

[Serializable]
public class WorldMapScreen : UIWindowWithBar
{
    /// <summary>
    /// Created in _setupLocal only when the bar container and a current league exist, so it may
    /// stay null; every later use checks for that.
    /// </summary>
    private UIButton m_quickStart;
    /// <summary>
    /// Last league info taken from apiData; it survives apiData being cleared and is reset to null
    /// on a new selection.
    /// </summary>
    private Hashtable m_leagueData;

    /// <summary>
    /// Static, so every instance shares the flag; while it is true, update looks for league info
    /// each frame.
    /// </summary>
    [NonSerialized]
    public static bool s_showLeagueInfo;
    /// <summary>
    /// Blocks a second league selection until the popup from the first one closes.
    /// </summary>
    private bool m_canClick;
    private int m_selectLeagueId;
    /// <summary>
    /// Keeps the nav container's original y under the key "y", so onClosePopup can undo the move
    /// made by openPopUp.
    /// </summary>
    private Hashtable m_positionData;
    /// <summary>
    /// Nothing in this class sets it nonzero; when it is nonzero at construction, showLeagueInfo
    /// requests that league and resets it to zero.
    /// </summary>
    [NonSerialized]
    public static int s_selectLeagueId;
    private ArrayList m_seasonList;

    public WorldMapScreen(Game p_game)
        : base(p_game)
    {
        m_canClick = true;

        s_showLeagueInfo = true;
        m_positionData = new Hashtable();

        // May be null, in which case no season button is shown.
        m_seasonList = BaseService.apiData["leagueList"] as ArrayList;

        parseFile("UIData/WorldMapScreen");

        name = "WorldMapScreen";
        // _setupLocal looks up views by name, so it runs after parseFile has loaded the layout.
        _setupLocal();

        showLeagueInfo();
    }

    public override void update()
    {
        base.update();

        // The flag starts true from the constructor and after each selection, and is cleared only
        // once league data is found.
        if (s_showLeagueInfo)
        {
            // A missing key or a value that is not a Hashtable gives null, which leaves the
            // previous m_leagueData in place.
            var leagueData = BaseService.apiData["leagueInfo"] as Hashtable;

            if (null != leagueData)
            {
                m_leagueData = leagueData;
            }

            if (null != m_leagueData)
            {
                // Clearing the flag first makes the popup open once per selection, not every
                // frame.
                s_showLeagueInfo = false;

                openPopUp();

                BaseService.apiData["leagueInfo"] = m_leagueData;

                var leagueInfoVo = m_leagueData["leagueInfoVo"] as Hashtable;
                // ToString then int.Parse turns the stored status into an int, whatever type it
                // was stored as; non-numeric text throws.
                var leagueStatus = int.Parse(leagueInfoVo["leagueStatus"].ToString());

                // Status 4 opens the start popup and any other status the general info popup; both
                // call onClosePopup on return.
                if (4 == leagueStatus)
                {
                    LeagueInfoStartPopup leagueStartPopup = m_game.getUI().showScreenOver((int)UIScreen.LeagueInfoStartPopup) as LeagueInfoStartPopup;
                    leagueStartPopup.addReturnCallback(new ActionCallable(args => { onClosePopup(); }));
                }
                else
                {
                    LeagueInfoPopup leagueInfoPopup = m_game.getUI().showScreenOver((int)UIScreen.LeagueInfoPopup) as LeagueInfoPopup;
                    leagueInfoPopup.addReturnCallback(new ActionCallable(args => { onClosePopup(); }));
                }

                // Clear removes every key in apiData, not just leagueInfo, so the regular and
                // playoff checks below find nothing this frame.
                BaseService.apiData.Clear();
            }
        }

        // Checked on every update regardless of the flag; clearing apiData after showing the popup
        // stops it opening again next frame.
        var regularData = BaseService.apiData["regularLeague"] as Hashtable;
        if (null != regularData)
        {
            RegularSeasonPopup regularPopup = m_game.getUI().showScreenOver((int)UIScreen.RegularSeasonPopup) as RegularSeasonPopup;
            regularPopup.addReturnCallback(null);
            BaseService.apiData.Clear();
        }

        // Handled like the regular-season data; if both keys are present, the clear above leaves
        // this popup unopened.
        var playoffData = BaseService.apiData["playoffLeague"] as Hashtable;
        if (null != playoffData)
        {
            PlayoffLeaguePopup playoffPopup = m_game.getUI().showScreenOver((int)UIScreen.PlayoffLeaguePopup) as PlayoffLeaguePopup;
            playoffPopup.addReturnCallback(null);
            BaseService.apiData.Clear();
        }
    }

    public virtual void showLeagueInfo()
    {
        // Zero means no preset league; a nonzero id is copied, stored as the only key in apiData,
        // and requested.
        if (s_selectLeagueId != 0)
        {
            m_selectLeagueId = s_selectLeagueId;
            BaseService.apiData.Clear();
            BaseService.apiData["leagueId"] = m_selectLeagueId;
            m_game.handleMessage(0, GameState.GET_LEAGUEINFO);
        }

        // Reset in both cases so a preset id is requested only once.
        s_selectLeagueId = 0;
    }

    private void _setupLocal()
    {
        showPolish = false;

        UIButton playButton = getView("match1") as UIButton;

        UIButton pvpButton = getView("pvpBtn") as UIButton;

        // A positive pvpGroup shows the PvP button, wired to toPvp, in place of the play button;
        // zero or less shows the play button.
        if (m_game.user.pvpGroup > 0)
        {
            playButton.visible = false;
            pvpButton.visible = true;

            pvpButton.wipeCallbacks();
            pvpButton.addClickCallback(new ActionCallable(args => { toPvp(); }));
        }
        else
        {
            playButton.visible = true;
            pvpButton.visible = false;
        }

        UIButton leagueBtn1 = getView("season1") as UIButton;
        UIButton leagueBtn2 = getView("season2") as UIButton;
        UIButton leagueBtn3 = getView("season3") as UIButton;
        UIButton leagueBtn4 = getView("season4") as UIButton;
        UIButton leagueBtn5 = getView("season5") as UIButton;
        UIButton leagueBtn6 = getView("season6") as UIButton;
        UIButton leagueBtn7 = getView("season7") as UIButton;

        // All seven season buttons start hidden; setLeagueInfo shows only those that have a league
        // in the list.
        leagueBtn1.visible = false;
        leagueBtn2.visible = false;
        leagueBtn3.visible = false;
        leagueBtn4.visible = false;
        leagueBtn5.visible = false;
        leagueBtn6.visible = false;
        leagueBtn7.visible = false;

        UILabel leagueLabel1 = getView("season1BtnLabel") as UILabel;
        UILabel leagueLabel2 = getView("season2BtnLabel") as UILabel;
        UILabel leagueLabel3 = getView("season3BtnLabel") as UILabel;
        UILabel leagueLabel4 = getView("season4BtnLabel") as UILabel;
        UILabel leagueLabel5 = getView("season5BtnLabel") as UILabel;
        UILabel leagueLabel6 = getView("season6BtnLabel") as UILabel;
        UILabel leagueLabel7 = getView("season7BtnLabel") as UILabel;


        if (null != m_seasonList)
        {
            // Every list entry must be a BaseLeagueInfoVo, or the foreach cast throws
            // InvalidCastException.
            foreach (BaseLeagueInfoVo league in m_seasonList)
            {
                // leagueLevel picks the button: level 3 goes to season3 and season3BtnLabel;
                // levels outside 1 to 7 are skipped.
                int leagueLev = league.leagueLevel;
                
                if (leagueLev == 1)
                {
                    setLeagueInfo(league, leagueBtn1, leagueLabel1);
                }
                else if (leagueLev == 2)
                {
                    setLeagueInfo(league, leagueBtn2, leagueLabel2);
                }
                else if (leagueLev == 3)
                {
                    setLeagueInfo(league, leagueBtn3, leagueLabel3);
                }
                else if (leagueLev == 4)
                {
                    setLeagueInfo(league, leagueBtn4, leagueLabel4);
                }
                else if (leagueLev == 5)
                {
                    setLeagueInfo(league, leagueBtn5, leagueLabel5);
                }
                else if (leagueLev == 6)
                {
                    setLeagueInfo(league, leagueBtn6, leagueLabel6);
                }
                else if (leagueLev == 7)
                {
                    setLeagueInfo(league, leagueBtn7, leagueLabel7);
                }
            }
        }
					
        UIContainer barCont = getView("barContainer") as UIContainer;

        // Runs after the loop because setLeagueInfo sets currentLeague for a league with status 4;
        // without one, and unless currentLeague was already set, no quick-start button is created.
        if (barCont != null && m_game.user.currentLeague != null)
        {
            Hashtable playBtnJson = UIContainer.loadFile("UIData/QuickStartButton");
            m_quickStart = UIContainer.createUI(playBtnJson, true, false) as UIButton;
            barCont.addElement(m_quickStart);
            m_quickStart.refreshPosition();

            m_quickStart.addClickCallback(new ActionCallable(args => { startMatch(); }));
        }

        UIContainer matchNavContainer = getView("matchNavContainer") as UIContainer;
        // Recorded after layout so onClosePopup can put the container back after openPopUp moves
        // it.
        m_positionData["y"] = matchNavContainer.y;
    }


    private void toPvp()
    {
        m_game.handleMessage(0, GameState.GOTO_PVP_SEARCH);
    }

    private void startMatch()
    {
        // The match starts only when current energy covers the cost: 6 energy against a cost of 5
        // starts it, 4 against 5 opens the buy-energy prompt.
        if (((User)m_game.user).currEnergy >= ((User)m_game.user).energySpend)
        {
            // Records GOTO_WORLDMAP in startMatchState before sending GOTO_SEASON, then the screen
            // disposes itself.
            m_game.user.startMatchState = GameState.GOTO_WORLDMAP;
            m_game.handleMessage(0, GameState.GOTO_SEASON);

            dispose();
        }
        else
        {
            ConfirmPopup popup = m_game.getUI().showScreenOver((int)UIScreen.ConfirmPopup) as ConfirmPopup;
            string tips = Localization.getString("TXT_LABEL_BUYENERGY");

            popup.setText(Localization.getString("TXT_LABEL_TIPS"), tips);
            popup.setButtonText(Localization.getString("TXT_LABEL_STOREBUY1"), Localization.getString("TXT_BUTTON_CANCEL"));
            // The confirm popup's callback opens BuyEnergyPopup through buyEnergy.
            popup.addCallback(new ActionCallable(args => { buyEnergy(); }));
        }
    }

    private void buyEnergy()
    {
        BuyEnergyPopup buyEnergyPop = m_game.getUI().showScreenOver((int)UIScreen.BuyEnergyPopup) as BuyEnergyPopup;
        buyEnergyPop.isToLanding = true;
    }

    private void toBuyDiamond()
    {
        BaseService.apiData.Clear();
        BaseService.apiData["storeCategory"] = (int)StoreCategory.HISTORY_DIAMOND;
        m_game.handleMessage(0, GameState.GOTO_STORE);
    }


    private void setLeagueInfo(BaseLeagueInfoVo p_league, UIButton p_leagueBtn, UILabel p_leagueLabel)
    {
        p_leagueLabel.text = p_league.leagueName;
        p_leagueBtn.visible = true;
        // The handler passes its first argument, the clicked button, to onSelectSeason.
        p_leagueBtn.addClickCallback(new ActionCallable(args => { onSelectSeason(args[0] as UIButton); }));

        // Status 1 puts the lock icon in the normal, over and down states; status 4 makes this
        // league the user's current league, and if several have it, the last one in the list wins.
        if (1 == p_league.leagueStatus)
        {
            p_leagueBtn.normalState = "League/Choise/icon_lock";
            p_leagueBtn.overState = "League/Choise/icon_lock";
            p_leagueBtn.downState = "League/Choise/icon_lock";
        }
        else if (4 == p_league.leagueStatus)
        {
            m_game.user.currentLeague = p_league;
        }
    }

    private void onSelectSeason(UIButton p_button)
    {
        // m_canClick ignores further taps until onClosePopup runs.
        if (m_canClick)
        {
            // Setting the flag and clearing m_leagueData makes update wait for fresh data instead
            // of reopening the previous league's popup at once.
            s_showLeagueInfo = true;
            m_leagueData = null;
            m_canClick = false;
            // The id is the last character of the button name, so season5 gives 5; a name not
            // ending in a digit makes int.Parse throw.
            m_selectLeagueId = int.Parse(p_button.name.Substring(p_button.name.Length - 1, 1));
            // apiData is cleared so leagueId is its only key when GET_LEAGUEINFO is handled.
            BaseService.apiData.Clear();
            BaseService.apiData["leagueId"] = m_selectLeagueId;
            m_game.handleMessage(0, GameState.GET_LEAGUEINFO);
        }
    }

    private void onClosePopup()
    {
        m_canClick = true;

        UIContainer matchNavContainer = getView("matchNavContainer") as UIContainer;
        // Unboxing needs the stored value to be exactly a float; it is the y read in _setupLocal.
        matchNavContainer.y = (float)m_positionData["y"];

        if (null != m_quickStart)
            m_quickStart.visible = true;
    }
    private void openPopUp()
    {
        UIContainer matchNavContainer = getView("matchNavContainer") as UIContainer;
        
        if(null != m_quickStart)
            m_quickStart.visible = false;
        // Moves the nav container to y -400 while the league popup is open; onClosePopup restores
        // the saved y.
        matchNavContainer.y = -400;
    }

    /// <summary>
    /// Fields are nulled after base.dispose; the static flags and apiData are left as they are.
    /// </summary>
    public override void dispose()
    {
        base.dispose();
        m_positionData = null;
        m_seasonList = null;

        m_leagueData = null;
        m_quickStart = null;

    }
}
