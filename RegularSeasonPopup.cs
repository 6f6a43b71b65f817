/*
 * Builds the regular-season standings popup from the "regularLeague" table in the shared API data.
 * The constructor loads the layout and then calls _setupLocal, which copies the league info, sorts
 * the team tables by rank and hands them to appendTeamList. appendTeamList creates one row per
 * team from a row layout and fills each child view according to its name. The close handler runs
 * the caller's callback, then disposes the popup and sets the world map flag. dispose clears both
 * data fields, so setData works only before disposal.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Shows the regular-season table as a scrolling list sorted by rank, with the player's own row
/// highlighted.
/// </summary>
[Serializable]
public class RegularSeasonPopup : UIWindowWithBar
{
    /// <summary>
    /// Filled from the "leagueInfoVo" table; its leagueId chooses the logo.
    /// </summary>
    private BaseLeagueInfoVo m_leagueInfoVo;
    private Hashtable m_leagueData;
    private Hashtable m_uiTable;

    public RegularSeasonPopup(Game p_game) : base(p_game)
    {
        // The "regularLeague" entry must already be in apiData, because _setupLocal reads it with
        // no null check.
        this.m_leagueData = (Hashtable) BaseService.apiData["regularLeague"];
        this.m_leagueInfoVo = new BaseLeagueInfoVo();
        this.parseFile("UIData/RegularSeasonPopup");
        this.name = "RegularSeasonPopup";
        // This runs after parseFile because _setupLocal looks up views that only exist once the
        // layout is parsed.
        this._setupLocal();
    }

    private void _setupLocal()
    {
        ((UIButton) this.getView("screenBackground")).alpha = 0.01f;
        Hashtable table = this.m_leagueData["leagueInfoVo"] as Hashtable;
        this.m_leagueInfoVo.assignVo(table);
        // The ArrayList is copied into an Array so it can be sorted with the comparison below.
        Array teamList = (Array) (this.m_leagueData["leagueTeamVos"] as ArrayList).ToArray();
        // Sorts ascending by rank, so rank 1 is listed first.
        teamList.sort((p_a, p_b) => this.sortByRank((Hashtable) p_a, (Hashtable) p_b));
        this.appendTeamList(teamList);
        ((UILabel) this.getView("leagueName")).text = table["leagueName"].ToString();
        ((UILabel) this.getView("leagueDescription")).text = Localization.getString("TXT_LABEL_LEAGUE_INFO_" + table["leagueId"].ToString());
        ((UILabel) this.getView("leagueStarLabel")).text = "x " + this.m_leagueData["star"].ToString();
        // Leagues with ids below 7 show the global logo; higher ids keep the logo from the layout.
        if (7 > this.m_leagueInfoVo.leagueId)
        {
            ((UIImage) this.getView("typeLogo")).image = "League/logo_global-leage";
        }
    }

    private void appendTeamList(Array p_teamList)
    {
        // The swipe pane handles scrolling, and listWrap holds the rows.
        UISwipePane swipePane = (UISwipePane) this.getView("swipepane");
        UIContainer p_container = (UIContainer) this.getView("listWrap");
        // The first row sits at y 50 and each later row is 65 below the one before it.
        float rowY = 50f;
        float rowSpacing = 65f;
        IEnumerator teamEnumerator = UnityRuntimeServices.GetEnumerator(p_teamList);
        while (teamEnumerator.MoveNext())
        {
            Hashtable table = (Hashtable) teamEnumerator.Current;
            // Each team gets a freshly created row, built from the row layout file.
            UIContainer item = UIContainer.createUI(UIContainer.loadFile("UIData/LeagueProgressItem"), true);
            item.y = rowY;
            IEnumerator childEnumerator = UnityRuntimeServices.GetEnumerator(item.children);
            while (childEnumerator.MoveNext())
            {
                UIContainer container2 = (UIContainer) childEnumerator.Current;
                // Team id 0 is the player's own team: its background is highlighted, its stars and
                // vs count are hidden, and its rank is copied to the header.
                bool isOwnTeam = UnityBuiltins.parseInt(table["teamId"].ToString()) == 0;
                // These values are parsed from ToString, so win, lose and star must be present in
                // every team table.
                int wins = UnityBuiltins.parseInt(table["win"].ToString());
                int losses = UnityBuiltins.parseInt(table["lose"].ToString());
                int stars = UnityBuiltins.parseInt(table["star"].ToString());
                string name = container2.name;
                // Children are matched by name. Every branch ends in continue, so only the child
                // named rank reaches the code after this block, and children with other names are
                // skipped.
                if (name == "itemBg")
                {
                    if (isOwnTeam)
                    {
                        ((UIImage) container2).image = "League/Progress/progress_list_user";
                    }
                    continue;
                }
                if (name == "iconImage")
                {
                    ((UIImage) container2).image = "Logo/a" + table["logoId"].ToString();
                    continue;
                }
                // An inverted test: everything except rank is handled inside this block.
                if (name != "rank")
                {
                    if (name == "teamName")
                    {
                        ((UILabel) container2).text = table["teamName"].ToString();
                        continue;
                    }
                    if (name == "star1")
                    {
                        // Star n is hidden when the team has fewer than n stars; for example, 2
                        // stars hides only star3.
                        if (isOwnTeam || (1 > stars))
                        {
                            container2.visible = false;
                        }
                        continue;
                    }
                    if (name == "star2")
                    {
                        if (isOwnTeam || (2 > stars))
                        {
                            container2.visible = false;
                        }
                        continue;
                    }
                    if (name == "star3")
                    {
                        if (isOwnTeam || (3 > stars))
                        {
                            container2.visible = false;
                        }
                        continue;
                    }
                    if (name != "progress")
                    {
                        if (name == "winLose")
                        {
                            ((UILabel) container2).text = wins.ToString() + "/" + losses.ToString();
                        }
                        else if (name == "percent")
                        {
                            // Win percentage uses integer division and is 0 when no games were
                            // played; 2 wins and 1 loss gives 66.
                            int winPercent = (wins + losses) != 0 ? ((wins * 100) / (wins + losses)) : 0;
                            ((UILabel) container2).text = winPercent.ToString() + "%";
                        }
                        continue;
                    }
                    // The progress label shows vsTimes out of 2 for other teams; the player's own
                    // row keeps the layout text.
                    if (!isOwnTeam)
                    {
                        ((UILabel) container2).text = table["vsTimes"].ToString() + "/2";
                    }
                    continue;
                }
                ((UILabel) container2).text = table["rank"].ToString();
                if (isOwnTeam)
                {
                    ((UILabel) this.getView("leagueRank")).text = table["rank"].ToString();
                }
            }
            // The row is added to listWrap before rowY moves down for the next team.
            p_container.addElement(item);
            rowY += rowSpacing;
        }
        // Eight rows fit without scrolling; each extra row adds 65 to the scroll height plus a 30
        // margin, so 10 teams give 160.
        if (p_teamList.length > 8)
        {
            float p_max = (65f * (p_teamList.length - 8)) + 30f;
            swipePane.autoFixMaxHeight(p_max);
        }
    }

    /// <summary>
    /// Replaces the data and league info but does not redraw the list.
    /// </summary>
    public virtual void setData(Hashtable p_leagueData)
    {
        // Both the data and the info object are replaced, but the rows drawn earlier stay on
        // screen.
        this.m_leagueData = p_leagueData;
        Hashtable table = this.m_leagueData["leagueInfoVo"] as Hashtable;
        this.m_leagueInfoVo.assignVo(table);
    }

    public override void addReturnCallback(ICallable p_closeCallback)
    {
        // The wrapper captures p_closeCallback, so a null callback just skips straight to dispose.
        base.addReturnCallback(Callables.From(() =>
        {
            if (!RuntimeServices.EqualityOperator(null, p_closeCallback))
            {
                p_closeCallback.Call(new object[0]);
            }
            // dispose runs after the caller's callback, so that callback can still read this
            // popup's data.
            this.dispose();
            WorldMapScreen.s_showLeagueInfo = true;
        }));
    }

    public override void dispose()
    {
        base.dispose();
        // Once these fields are cleared, setData or any later league lookup would fail.
        this.m_leagueData = null;
        this.m_leagueInfoVo = null;
    }

    private int sortByRank(Hashtable p_a, Hashtable p_b)
    {
        // UnboxInt32 expects rank to be a boxed integer, so a string rank would not unbox here.
        int rankA = RuntimeServices.UnboxInt32(p_a["rank"]);
        int rankB = RuntimeServices.UnboxInt32(p_b["rank"]);
        // A negative result puts p_a first; ranks 3 and 5 give -2, so rank 3 is listed above rank
        // 5.
        return (rankA - rankB);
    }
}
