/*
 * Draws a league's playoff bracket from the "playoffLeague" entry of BaseService.apiData. Setup
 * copies the league info into labels and a logo. drawPlayoff then turns each match in
 * playoffStandingsVos into two rows, home then away, each flagged as winner or not and with or
 * without a line. With three total rounds, the first four matches fill an eight-row bottom table
 * drawn by drawBottom. The remaining matches fill a top table, padded to seven rows and drawn by
 * drawTop. Closing through the return callback disposes the popup and sets
 * WorldMapScreen.s_showLeagueInfo.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PlayoffLeaguePopup : UIWindowWithBar
{
    private BaseLeagueInfoVo m_leagueInfoVo;
    private Hashtable m_leagueData;
    private UIPageTable m_teamTableTop;
    private UIPageTable m_teamTableBottom;
    /// <summary>
    /// Compared with 3 in drawPlayoff: only a three-round playoff gets the bottom table.
    /// </summary>
    private int m_totalRound;
    private int m_round;
    /// <summary>
    /// Rows for the top table (m_playoff4) and the bottom table (m_playoff8). They start empty and
    /// only drawPlayoff appends to them.
    /// </summary>
    private Array m_playoff4 = (Array) (System.Array) new object[0];
    private Array m_playoff8 = (Array) (System.Array) new object[0];

    public PlayoffLeaguePopup(Game p_game) : base(p_game)
    {
        this.m_leagueData = (Hashtable) BaseService.apiData["playoffLeague"];
        this.m_leagueInfoVo = new BaseLeagueInfoVo();
        this.parseFile("UIData/PlayoffLeaguePopup");
        this.name = "PlayoffLeaguePopup";
        this._setupLocal();
    }

    private void _setupLocal()
    {
        ((UIButton) this.getView("screenBackground")).alpha = 0.01f;
        Hashtable table = this.m_leagueData["leagueInfoVo"] as Hashtable;
        this.m_leagueInfoVo.assignVo(table);
        // Both values are read through ToString before parsing, so the table may hold them as
        // strings or as numbers.
        this.m_totalRound = UnityBuiltins.parseInt(table["leagueTotalRound"].ToString());
        this.m_round = UnityBuiltins.parseInt(table["leagueRound"].ToString());
        ((UILabel) this.getView("leagueName")).text = table["leagueName"].ToString();
        ((UILabel) this.getView("leagueDescription")).text = Localization.getString("TXT_LABEL_LEAGUE_INFO_" + table["leagueId"].ToString());
        ((UILabel) this.getView("leagueStarLabel")).text = "x " + this.m_leagueData["star"].ToString();
        // League ids 0 to 6 get the global league logo; any other id keeps the layout's image.
        if (0x7 > this.m_leagueInfoVo.leagueId)
        {
            ((UIImage) this.getView("typeLogo")).image = "League/logo_global-leage";
        }
        // Must run after m_totalRound is parsed above, because drawPlayoff branches on it.
        this.drawPlayoff();
    }

    public override void addReturnCallback(ICallable p_closeCallback)
    {
        // The caller's callback, if there is one, runs before the popup disposes itself. The flag
        // on WorldMapScreen is set last.
        base.addReturnCallback(Callables.From(() =>
        {
            if (!RuntimeServices.EqualityOperator(null, p_closeCallback))
            {
                p_closeCallback.Call(new object[0]);
            }
            this.dispose();
            WorldMapScreen.s_showLeagueInfo = true;
        }));
    }

    public override void dispose()
    {
        base.dispose();
        this.m_leagueData = null;
        this.m_leagueInfoVo = null;
    }

    private void drawBottom(Hashtable p_data, int p_index)
    {
        ((UIImage) ((UIContainer) this.m_teamTableBottom).getView("loser." + p_index)).visible = RuntimeServices.EqualityOperator(p_data["winner"], false);
        // Every bottom row has a playoff_b_ line image, since the bottom table holds exactly eight
        // rows (indices 0 to 7).
        if (p_index < 8)
        {
            ((UIImage) this.getView("playoff_b_" + p_index)).visible = RuntimeServices.EqualityOperator(p_data["line"], true);
        }
        // The row whose teamId is 0 shows the self marker and gets a white name with a white
        // stroke. All other rows hide the marker.
        if (RuntimeServices.EqualityOperator(p_data["teamId"], 0))
        {
            ((UIImage) ((UIContainer) this.m_teamTableBottom).getView("self." + p_index)).visible = true;
            ((UILabel) ((UIContainer) this.m_teamTableBottom).getView("teamName." + p_index)).textColor = "0xFFFFFF";
            ((UILabel) ((UIContainer) this.m_teamTableBottom).getView("teamName." + p_index)).strokeColor = ColorUtility.HexToRGB("0xFFFFFF");
        }
        else
        {
            ((UIImage) ((UIContainer) this.m_teamTableBottom).getView("self." + p_index)).visible = false;
        }
        // Rows with a null teamId keep the layout's logo, name and unknown label.
        if (!RuntimeServices.EqualityOperator(p_data["teamId"], null))
        {
            ((UIImage) ((UIContainer) this.m_teamTableBottom).getView("teamLogo." + p_index)).image = "Logo/a" + p_data["teamLogo"];
            ((UILabel) ((UIContainer) this.m_teamTableBottom).getView("teamName." + p_index)).text = (string) RuntimeServices.Coerce(p_data["teamName"], typeof(string));
            ((UILabel) ((UIContainer) this.m_teamTableBottom).getView("unknown." + p_index)).visible = false;
        }
    }

    private void drawPlayoff()
    {
        // Standings are read in order. In a three-round playoff, the first four matches are the
        // bottom bracket.
        Array standings = (Array) (this.m_leagueData["playoffStandingsVos"] as ArrayList).ToArray();
        Hashtable row = null;
        Hashtable match = null;
        int matchIndex = 0;
        // This loop reads standings[0] to standings[3], so a three-round playoff needs at least
        // four matches. Afterwards matchIndex is 4, so the top table starts at the fifth match. In
        // other playoffs matchIndex stays 0 and every match goes to the top table.
        if (this.m_totalRound == 3)
        {
            while (matchIndex < 4)
            {
                match = (Hashtable) standings[matchIndex];
                int homeScore = UnityBuiltins.parseInt(match["homeTeamScore"].ToString());
                int awayScore = UnityBuiltins.parseInt(match["awayTeamScore"].ToString());
                // A 0-0 score counts as unplayed: both teams are marked winners, so neither is
                // dimmed, but neither gets a line. With 2-1, home gets winner and line, and away
                // gets neither. With 1-1, neither team gets either flag.
                bool unplayed = (homeScore == 0) && (awayScore == 0);
                row = new Hashtable();
                row["teamId"] = match["homeTeamId"];
                row["teamLogo"] = match["homeTeamLogoId"];
                row["teamName"] = match["homeTeamName"];
                row["winner"] = unplayed || (homeScore > awayScore);
                row["line"] = homeScore > awayScore;
                this.m_playoff8.Add(row);
                row = new Hashtable();
                row["teamId"] = match["awayTeamId"];
                row["teamLogo"] = match["awayTeamLogoId"];
                row["teamName"] = match["awayTeamName"];
                row["winner"] = unplayed || (homeScore < awayScore);
                row["line"] = homeScore < awayScore;
                this.m_playoff8.Add(row);
                matchIndex++;
            }
        }
        else
        {
            ((UIImage) this.getView("playoffBottom")).visible = false;
        }
        // Same row building as above, but for the later rounds, appended to the top table's list.
        for (int j = matchIndex; j < standings.length; j++)
        {
            match = (Hashtable) standings[j];
            int homeScore = UnityBuiltins.parseInt(match["homeTeamScore"].ToString());
            int awayScore = UnityBuiltins.parseInt(match["awayTeamScore"].ToString());
            bool unplayed = (homeScore == 0) && (awayScore == 0);
            row = new Hashtable();
            row["teamId"] = match["homeTeamId"];
            row["teamLogo"] = match["homeTeamLogoId"];
            row["teamName"] = match["homeTeamName"];
            row["winner"] = unplayed || (homeScore > awayScore);
            row["line"] = homeScore > awayScore;
            this.m_playoff4.Add(row);
            row = new Hashtable();
            row["teamId"] = match["awayTeamId"];
            row["teamLogo"] = match["awayTeamLogoId"];
            row["teamName"] = match["awayTeamName"];
            row["winner"] = unplayed || (homeScore < awayScore);
            row["line"] = homeScore < awayScore;
            this.m_playoff4.Add(row);
        }
        // Pads the top table to seven rows with empty hashtables. For example, two remaining
        // matches give four rows, and three empty rows are added. The empty rows have no teamId,
        // so drawTop leaves their logo and name as laid out.
        if (this.m_playoff4.length < 7)
        {
            int rowCount = this.m_playoff4.length;
            while (rowCount < 7)
            {
                row = new Hashtable();
                this.m_playoff4.Add(row);
                rowCount++;
            }
        }
        if (this.m_totalRound == 3)
        {
            this.m_teamTableBottom = (UIPageTable) this.getView("teamTableBottom");
            this.m_teamTableBottom.data = this.m_playoff8;
            this.m_teamTableBottom.callback = Callables.From(this.drawBottom);
            this.m_teamTableBottom.draw();
        }
        else
        {
            // Without the bottom table, all eight bottom line images are hidden.
            for (int k = 0; k < 8; k++)
            {
                ((UIImage) this.getView("playoff_b_" + k)).visible = false;
            }
        }
        // The top table is drawn in both layouts, after the optional bottom table.
        this.m_teamTableTop = (UIPageTable) this.getView("teamTableTop");
        this.m_teamTableTop.data = this.m_playoff4;
        this.m_teamTableTop.callback = Callables.From(this.drawTop);
        this.m_teamTableTop.draw();
    }

    private void drawTop(Hashtable p_data, int p_index)
    {
        ((UIImage) ((UIContainer) this.m_teamTableTop).getView("loser." + p_index)).visible = RuntimeServices.EqualityOperator(p_data["winner"], false);
        // Only rows 0 to 5 have a playoff_t_ line image. The seventh row (index 6) has none.
        if (p_index < 6)
        {
            ((UIImage) this.getView("playoff_t_" + p_index)).visible = RuntimeServices.EqualityOperator(p_data["line"], true);
        }
        if (RuntimeServices.EqualityOperator(p_data["teamId"], 0))
        {
            ((UIImage) ((UIContainer) this.m_teamTableTop).getView("self." + p_index)).visible = true;
            ((UILabel) ((UIContainer) this.m_teamTableTop).getView("teamName." + p_index)).textColor = "0xFFFFFF";
            ((UILabel) ((UIContainer) this.m_teamTableTop).getView("teamName." + p_index)).strokeColor = ColorUtility.HexToRGB("0xFFFFFF");
        }
        else
        {
            ((UIImage) ((UIContainer) this.m_teamTableTop).getView("self." + p_index)).visible = false;
        }
        if (!RuntimeServices.EqualityOperator(p_data["teamId"], null))
        {
            ((UIImage) ((UIContainer) this.m_teamTableTop).getView("teamLogo." + p_index)).image = "Logo/a" + p_data["teamLogo"];
            ((UILabel) ((UIContainer) this.m_teamTableTop).getView("teamName." + p_index)).text = (string) RuntimeServices.Coerce(p_data["teamName"], typeof(string));
            ((UILabel) ((UIContainer) this.m_teamTableTop).getView("unknown." + p_index)).visible = false;
        }
    }
}
