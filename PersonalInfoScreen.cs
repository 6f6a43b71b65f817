/*
 * Shows a player's profile from the user's personalInfo table: team name and stat labels, a
 * scrolling list of achievement rows, and the user's own sorted lineup cards. _setupLocal does
 * nothing unless playerInfoVo is present. It fills each label whose key exists and shifts the cup
 * icon and label by the number of digits in the cup count. It then builds the rows and the cards.
 * update keeps the swipe pane from being pulled below its top.
 */
using System;
using System.Collections;
using Boo.Lang;

[Serializable]
public class PersonalInfoScreen : UIWindowWithBar
{
	private float m_originalY;
	
	private UIPageTable m_achievementTable;


	public PersonalInfoScreen (Game p_game):base(p_game)
	{
		this.parseFile ("UIData/PersonalInfoScreen");
		
		name = "PersonalInfoScreen";
		
		_setupLocal();
		_addListener();
	}
	
	private void _setupLocal ()
	{
		// This holds the whole personalInfo table, not an id.
		var userId = m_game.user.personalInfo;
		
		if(null != userId["playerInfoVo"])
		{
			var playerMap = userId["playerInfoVo"] as Hashtable;
			if(playerMap.ContainsKey("teamName"))
			{
				var col4Label2 = getView("playerNameLabel") as UILabel;
				col4Label2.text = playerMap["teamName"] as string;
			}
			if(playerMap.ContainsKey("cupNum"))
			{
				(getView("cupNumLabel") as UILabel).text = playerMap["cupNum"].ToString();
			}
			if(playerMap.ContainsKey("offensiveVictory"))
			{
				(getView("offensiveVictoryLabel") as UILabel).text = playerMap["offensiveVictory"].ToString();
			}
			if(playerMap.ContainsKey("deffensiveVictory"))
			{
				(getView("dffensiveVictoryLabel") as UILabel).text = playerMap["deffensiveVictory"].ToString();
			}
			if(playerMap.ContainsKey("recentSupport"))
			{
				(getView("recentSupportLabel") as UILabel).text = playerMap["recentSupport"].ToString();
			}
			if(playerMap.ContainsKey("recentForHelp"))
			{
				(getView("recentForHelpLabel") as UILabel).text = playerMap["recentForHelp"].ToString();
			}	
			
			// One less than the digit count, so each extra digit moves both views 10 left: "123"
			// gives 2, placing the icon at 30 and the label at 90; one digit keeps 50 and 110.
			var cupNumLength = playerMap["cupNum"].ToString().Length -1;
			var honorIcon = getView("honorIcon") as UIImage;
			var cupNumLabel = getView("cupNumLabel") as UILabel;
			honorIcon.x = 50-cupNumLength*10;
			cupNumLabel.x = 110-cupNumLength*10;
		
			if(null != userId["achievementVos"])
			{
				// The ArrayList is copied into a UnityScript array. A missing list passes an empty
				// one, which adds no rows but still recalculates the pane height.
				_drawAchievementlement(new UnityScript.Lang.Array((userId["achievementVos"] as ArrayList).ToArray()));
			}else{
				_drawAchievementlement(new UnityScript.Lang.Array(new object[]{}));
			}
			_drawLineuplement(m_game.user.deck.sortedLineup);
		}
		
		
	}
	
	
	private void _drawAchievementlement (UnityScript.Lang.Array p_achievements)
	{
		var paneRoot = getView("paneroot") as UIContainer;
		Hashtable achievementMap;
		for(int i = 0;i<p_achievements.length;i++)
		{
			achievementMap = p_achievements[i] as Hashtable;
			// Each row is parsed into a container of its own, so the lookups below find this row's
			// views and not the first row's of the same names.
			var row = new UIContainer(true);
			row.parseFile("UIData/AchievementButton");
			paneRoot.addElement(row);
			var button = row.getView("msgItem") as UIButton;
			button.x = 50;
			// Rows are stacked 110 apart starting at 380: row 0 at 380, row 2 at 600.
			button.y = i*110 +380;
			if(achievementMap.ContainsKey("achievementName"))
			{
				var nameLabel = row.getView("achievementNameLabel") as UILabel;
				nameLabel.text = achievementMap["achievementName"] as string	;
			}
			
			if(achievementMap.ContainsKey("times") && achievementMap.ContainsKey("requiredTimes"))
			{
				(row.getView("rateLabel") as UILabel).text = achievementMap["times"]+"/"+achievementMap["requiredTimes"];
				
				var rateFill = row.getView("rateFill")as UIImage;
				// The ratio is a float, so 3 of 4 gives 0.75, and values over 1 are clamped. A
				// requiredTimes of 0 gives infinity or NaN; both fail the test, so the fill stays
				// full.
				var progressRate = UnityScript.Lang.UnityBuiltins.parseInt(achievementMap["times"].ToString())*1.00f/(UnityScript.Lang.UnityBuiltins.parseInt(achievementMap["requiredTimes"].ToString())*1.00f);
				progressRate = (progressRate <= 1)?progressRate : 1;
				rateFill.width = rateFill.width*progressRate;
				// The x is reduced by the new width: a fill 200 wide at x 300 with a ratio of 0.75
				// becomes 150 wide at x 150.
				rateFill.x = rateFill.x - rateFill.width;
			}
			if(achievementMap.ContainsKey("description"))
			{
				var descLabel = row.getView("descLabel") as UILabel;
				descLabel.text = achievementMap["description"] as string;
			}
			if(achievementMap.ContainsKey("showProcess"))
			{
				var showProcess = UnityScript.Lang.UnityBuiltins.parseInt(achievementMap["showProcess"].ToString());
				// A showProcess of 0 hides the progress bar; any other value, or a missing key,
				// leaves it shown.
				if(0 == showProcess){
					(row.getView("rateBar") as UIImage).visible = false;
				}
			}
		}
		(getView("swipepane") as UISwipePane).calculateMaxHeight();
	}
	
	private void _drawLineuplement (UnityScript.Lang.Array p_lineups)
	{
		PlayerCard card;
		UICard cardBackground;
		
		// Counts from 1 because the card views are numbered from cardBackground1; p_lineups[i-1]
		// fills slot i, so the layout needs one slot per lineup card.
		for(int i = 1; i <= p_lineups.length; i++)
		{
			card = p_lineups[i-1] as PlayerCard;

			cardBackground = getView("cardBackground" + i) as UICard;
			cardBackground.assignCard(card,false);
		}
	}
	
	private void _addListener ()
	{
	}
	
	public override void update ()
	{
		base.update();
		
		var swipepane = (getView("swipepane") as UISwipePane);
		
		// Runs every frame: a pane at y 0 or above is pinned to 0, while negative y is left alone
		// for scrolling.
		if(swipepane.pane.y >=0)
			swipepane.pane.y = 0;
			
		
	}
}
