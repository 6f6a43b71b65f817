/*
 * Runs the screen where a player names a team and picks its logo, home and away colours and
 * jersey, then sends those choices to be saved. The constructor loads the layout, builds the logo
 * and colour lookups, loads the stored team into the widgets and attaches the click handlers.
 * Choices are kept in local fields and also written to the EditUser singleton, and the save
 * request is built from EditUser. Saving an edit of an existing team first checks VIP level and
 * diamonds. Every save then asks the server to approve the name and, if it is approved, hands the
 * request to the CREATE_TEAM game state, and onFinish applies the reply to the user's team.
 * Closing is deferred: setDispose raises a flag that update turns into a fade-out ending in
 * dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using MiniJSON;

[Serializable]
public class CreateTeamScreen : UIEADBarWindow
{
	/// <summary>
	/// Gives outside code the loading sprite, which is shown while a save is in progress and hidden
	/// when a reply or error arrives.
	/// </summary>
	public virtual UISprite screenLoader
	{
		get
		{
			return m_screenLoader;
		}
	}
	
	/// <summary>
	/// Static pool of team names, read only by getRandomTeamName.
	/// </summary>
	static UnityScript.Lang.Array m_teamNames = (UnityScript.Lang.Array)new UnityScript.Lang.Array(new string[] {
		"RANGERS", "SMASHNET", "WOLVERINES", "COUGARS",	"WILD BULLS", "OVERLORDS",
		"SKY SQUAD", "REBELS", "BANDITS", "GORILLAS", "RIDGEBACKS",	"SILVER ACE",
		"LEGENDS", "PHANTOMS", "PHOENIX", "CORSAIRS", "PATRIOTS", "OUTLAWS", "PIRATES",
		"NINJAS", "ROBOTS",	"NACHOS", "COYOTES", "GENERALS",
		"PANDAS", "TURTLES", "CROCODILES", "GECKOS", "BOMBERS",	"DEMONS",
		"THE HOUNDS", "VIKINGS", "SLAYERS", "CRUSHERS"
	});

	private UITextInput m_teamNameInput;

	private UIPageTable m_jerseyTable;

	private UIPageTable m_jerseyIndicators;

	private UISwipeList m_homeTeamColorTable;

	private UISwipeList m_guestTeamColorTable;

	/// <summary>
	/// Home colour button that currently shows the selection mark, so the next pick or redraw can
	/// clear it.
	/// </summary>
	private UIRadioButton m_preHomeTeamColorBtn;

	private UIRadioButton m_preGuestTeamColorBtn;

	/// <summary>
	/// Chosen home colour as a hex string from the colour list; the draw callbacks compare each
	/// cell's value against it to decide which cell is selected.
	/// </summary>
	private string m_homeTeamColor = null;

	private string m_guestTeamColor = null;

	/// <summary>
	/// Colour strings shared by both colour lists, copied from USER_TEAM_COLOR_MAIN starting at
	/// entry 1, so list position k holds colour id k + 1.
	/// </summary>
	private UnityScript.Lang.Array m_data;

	/// <summary>
	/// Jersey textures keyed by themselves, so dispose can unload each one it loaded.
	/// </summary>
	private Hashtable m_resourceJersey = new Hashtable();

	/// <summary>
	/// Set after the first update has coloured the jersey, so that this happens only once.
	/// </summary>
	private bool m_setup = false;

	/// <summary>
	/// Maps a logo position (1 to 12) to a logo id; m_logoToIndex is the reverse map.
	/// </summary>
	private List<int> m_indexToLogo = null;

	private Hashtable m_logoToIndex = null;

	private UIButton m_saveBtn;

	private UIButton m_teamLogoBtn;

	private UIRadioButton m_preLogoBtn;

	private UISprite m_screenLoader;

	/// <summary>
	/// Logo id currently shown on the logo button, also passed to the logo popup as its starting
	/// selection.
	/// </summary>
	private int m_selectedLogo = 0;

	/// <summary>
	/// Request flag set through setDispose; m_isDisposed makes sure update starts the fade-out only
	/// once.
	/// </summary>
	private bool m_dispose = false;

	private bool m_isDisposed = false;

	/// <summary>
	/// The call order matters: parseFile must run before any getView lookup, and both lookup tables
	/// must exist before _setupLocal, whose _initDefaultValue reads m_logoToIndex and the colour
	/// list data. The listeners are attached last because they need the tables that _setupLocal
	/// fetches.
	/// </summary>
	public CreateTeamScreen(Game p_game) : base(p_game)
	{
		m_game = p_game;
		parseFile("UIData/createTeamScreen");
		_initLogoTranslation();
		_initColorData();
		_setupLocal();
		_addListener();
		fadeIn();
		name = "createTeamScreen";
	}
	
	private void _initLogoTranslation()
	{
		m_indexToLogo = new List<int>();
		// This entry fills slot 0 so that positions 1 to 12 line up with list indices. For
		// example, position 3 reads m_indexToLogo[3], which is 23, and m_logoToIndex[23] gives 3
		// back.
		m_indexToLogo.Add(9999999);
		m_indexToLogo.Add(36); // no.1
		m_indexToLogo.Add(4);  // no.2
		m_indexToLogo.Add(23); // no.3
		m_indexToLogo.Add(28); // no.4
		m_indexToLogo.Add(24); // no.5
		m_indexToLogo.Add(31); // no.6

		m_indexToLogo.Add(1);  // no.7
		m_indexToLogo.Add(2);  // no.8
		m_indexToLogo.Add(3);  // no.9
		m_indexToLogo.Add(41); // no.10

		m_indexToLogo.Add(5);  // no.11
		m_indexToLogo.Add(6);  // no.12

		m_logoToIndex = new Hashtable();
		m_logoToIndex[36] = 1;
		m_logoToIndex[4]  = 2;
		m_logoToIndex[23] = 3;
		m_logoToIndex[28] = 4;
		m_logoToIndex[24] = 5;
		m_logoToIndex[31] = 6;

		m_logoToIndex[1]  = 7;
		m_logoToIndex[2]  = 8;
		m_logoToIndex[3]  = 9;
		m_logoToIndex[41] = 10;

		m_logoToIndex[5]  = 11;
		m_logoToIndex[6]  = 12;
	}

	private void _initColorData()
	{
		var i = 0;
		var max = 0;
		string str = null;
		// The loop starts at 1, so entry 0 of the colour table is left out of the lists.
		max = ColorUtility.USER_TEAM_COLOR_MAIN.length;
		m_data = new UnityScript.Lang.Array();
		for (i = 1; i < max; i++)
		{
			str = ColorUtility.USER_TEAM_COLOR_MAIN[i] as string;
			m_data.push(str);
		}
	}
	
	/// <summary>
	/// Loads the stored team into the widgets and into EditUser. Stored zero logo and colour values
	/// count as unset and fall back to logo position 1, home colour 1 and away colour 2.
	/// </summary>
	private void _initDefaultValue()
	{
		BaseTeamVo teamVo = m_game.user.teamVo;
		int logoIndex = 1;
		int primaryColorId = 1;
		int secondaryColorId = 2;
		int jerseyId = 1;
		EditUser editUser = EditUser.getInstance();
		addCoinsAndDiamonds();

		if (null != teamVo)
		{
			// A Hashtable returns null for a missing key, so a stored logo id with no mapped
			// position keeps position 1 and ends up as logo 36.
			if (teamVo.logoId != 0 && null != m_logoToIndex[teamVo.logoId]) 
				logoIndex = (int)m_logoToIndex[teamVo.logoId];
			primaryColorId = (teamVo.primaryColorId == 0 ? primaryColorId : teamVo.primaryColorId);
			secondaryColorId = (teamVo.secondaryColorId == 0 ? secondaryColorId : teamVo.secondaryColorId);
			jerseyId = teamVo.jerseyId;

			// Writing the resolved values back means teamVo no longer holds zeros or unmapped
			// logos after the screen opens.
			teamVo.logoId = (int)m_indexToLogo[logoIndex];
			m_selectedLogo = (int)m_indexToLogo[logoIndex];
			teamVo.primaryColorId = primaryColorId;
			teamVo.secondaryColorId = secondaryColorId;
			teamVo.jerseyId = jerseyId;
			
			// Colour ids start at 1 while list positions start at 0. For example, id 3 reads
			// data[2], which is USER_TEAM_COLOR_MAIN[3], the same entry colorJersey uses for id 3.
			m_homeTeamColor = m_homeTeamColorTable.data[(int)primaryColorId - 1] as string;
			m_guestTeamColor = m_guestTeamColorTable.data[(int)secondaryColorId - 1] as string;
			m_homeTeamColorTable.draw();
			m_guestTeamColorTable.draw();
			// jerseyId is stored as a zero-based page index, matching what saveTeam and the page
			// handlers write; the label shows it plus one.
			m_jerseyTable.currPage = (int)jerseyId;
			m_jerseyTable.draw();
			(getView("jerseyPageNum") as UILabel).text = string.Empty + (m_jerseyTable.currPage + 1) + " / " + m_jerseyTable.numPages;
			m_jerseyIndicators.draw();
			this.chooseTeamLogoFinished(m_selectedLogo);
		}
		// EditUser is seeded with the shown values so that saving without any change still sends a
		// complete request.
		editUser.teamName = teamVo.teamName;
		editUser.logoId = m_selectedLogo;
		editUser.jerseyId = teamVo.jerseyId;
		editUser.primaryColorId = primaryColorId;
		editUser.secondaryColorId = secondaryColorId;
		(getView("jerseyPageNum") as UILabel).visible = false;
		(getView("jerseyPrevBtn") as UIButton).visible = false;
		(getView("jerseyNextBtn") as UIButton).visible = false;
	}

	private void _setupLocal()
	{
		m_screenLoader = (UISprite)getView("screenLoader");
		m_screenLoader.visible = false;
		m_dispose = false;
		m_isDisposed = false;
		m_teamNameInput = (UITextInput)getView("teamNameInput");
		m_saveBtn = (UIButton)getView("saveBtn");
		m_teamLogoBtn = (UIButton)getView("teamLogoBtn");
		m_jerseyTable = (UIPageTable)getView("jerseyTable");
		// Six pages, matching the six jersey textures and the 0 to 5 page range that jerseySwipe
		// allows.
		m_jerseyTable.data = new UnityScript.Lang.Array(new int[] { 1, 1, 1, 1, 1, 1});
		m_jerseyTable.callback = drawJerseyTable;
		for (int i = 0; i < 6; i++)
		{
			Texture2D texture = (Resources.Load(UIElement.assetPath() + "Create Team/CreateTeam_Icon_Jersey_" + i) as Texture2D);
			m_resourceJersey[texture] = texture;
		}
		(getView("jerseyPageNum") as UILabel).text = string.Empty + (m_jerseyTable.currPage + 1) + " / " + m_jerseyTable.numPages;
		m_jerseyIndicators = (UIPageTable)getView("jerseyIndicators");
		// One indicator per jersey page; drawJerseyIndicators highlights the one matching the
		// current page.
		m_jerseyIndicators.data = new UnityScript.Lang.Array(new int[6]);
		m_jerseyIndicators.callback = drawJerseyIndicators;
		m_jerseyIndicators.draw();
		m_homeTeamColorTable = (UISwipeList)getView("pageTableFirst");
		m_homeTeamColorTable.data = m_data;
		m_homeTeamColorTable.callback = drawPageElementForHomeTeam;
		m_homeTeamColorTable.draw();
		m_guestTeamColorTable = (UISwipeList)getView("pageTableSecond");
		m_guestTeamColorTable.data = m_data;
		m_guestTeamColorTable.callback = drawPageElementForGuestTeam;
		m_guestTeamColorTable.draw();
		// On first login, when no team has been created yet, the bottom container and the VIP and
		// diamond cost prompt are hidden and the name starts empty; otherwise the stored name is
		// shown in the input and its label.
		if (m_game.user.isFirstLogin() && !m_game.user.createTeamWhenFirstLogin)
		{
			(getView("bottomContainer") as UIContainer).visible = false;
			showPromptInfo(false);
			m_game.user.teamVo.teamName = string.Empty;
			m_teamNameInput.text = m_game.user.teamVo.teamName;
		}
		else
		{
			showPromptInfo(true);
			m_teamNameInput.text = m_game.user.teamVo.teamName;
			(getView("teamNameInputLabel") as UIResizeLabel).text = m_game.user.teamVo.teamName;
			((UILabel)getView("teamNameInputLabel")).textColor = "0x000000";
		}
		this._initDefaultValue();
	}
	
	private void showPromptInfo(bool p_visible)
	{
		(getView("vipLevelPrompt") as UILabel).visible = p_visible;
		(getView("diamondImage") as UIImage).visible = p_visible;
		(getView("diamond") as UILabel).visible = p_visible;
		// When the prompt is hidden, the save label is centred in its button. For example, a
		// 200-wide button and an 80-wide label give x = 60.
		if (!p_visible)
			(getView("saveBtnLabel") as UILabel).x = ((getView("saveBtn") as UIButton).width - (getView("saveBtnLabel") as UILabel).width) * 0.5f;
	}

	private void _addListener()
	{
		// Each colour cell's radio button is named key + "set,item", for example
		// "primaryBtnBackground.0,3".
		addListenerToSwipeList(m_homeTeamColorTable, "primaryBtnBackground.", new ClickCallable<UIRadioButton>(onHomeTeamColorItemClicked));
		addListenerToSwipeList(m_guestTeamColorTable, "secondaryBtnBackground.", new ClickCallable<UIRadioButton>(onGuestTeamColorItemClicked));
		m_teamLogoBtn.addClickCallback(editTeamLogo);
		m_saveBtn.addClickCallback(saveTeam);
		// Back and close both leave through forwardToScreen, which picks the destination from the
		// first-login state.
		addReturnCallback(handleForwardToScreen);
		addCloseCallback(handleForwardToScreen);
	}

	private void onEdit(UIButton p_button)
	{
		changeMode(true);
	}

	/// <summary>
	/// Switches all editing widgets together and shows or hides the jersey paging controls and the
	/// save button to match.
	/// </summary>
	private void changeMode(bool p_isEditable)
	{
		m_teamLogoBtn.enabled = p_isEditable;
		m_teamNameInput.enabled = p_isEditable;
		m_homeTeamColorTable.enabled = p_isEditable;
		m_guestTeamColorTable.enabled = p_isEditable;
		m_jerseyTable.enabled = p_isEditable;
		(getView("jerseyPageNum") as UILabel).visible = p_isEditable;
		(getView("jerseyPrevBtn") as UIButton).visible = p_isEditable;
		(getView("jerseyNextBtn") as UIButton).visible = p_isEditable;
		m_saveBtn.visible = p_isEditable;
	}

	private void handleForwardToScreen()
	{
		forwardToScreen(false);
	}
	
	private void editTeamLogo(UIButton p_button)
	{
		// The current logo is handed over through the popup's static field before the popup is
		// shown; the popup's close callback returns the chosen id to chooseTeamLogoFinished.
		ChooseTeamLogoPopup.m_selectedLogo = m_selectedLogo;
		ChooseTeamLogoPopup teamLogoPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_TEAM_LOGO) as ChooseTeamLogoPopup;
		teamLogoPopup.addCloseCallback(chooseTeamLogoFinished);
	}
	
	private void chooseTeamLogoFinished(int p_selectedTeamLogo)
	{
		// All three button states use the same sprite, for example logo 23 gives "Logo/a23".
		string logo = "Logo/a" + p_selectedTeamLogo;
		m_teamLogoBtn.normalState = logo;
		m_teamLogoBtn.overState = logo;
		m_teamLogoBtn.downState = logo;
		m_selectedLogo = p_selectedTeamLogo;
		EditUser.getInstance().logoId = p_selectedTeamLogo;
	}
	
	private void addListenerToSwipeList(UISwipeList p_swipeList, string p_butKey, Boo.Lang.ICallable p_itemClickedCallback)
	{
		if (null != p_swipeList)
		{
			// Walks every hit target and every item in it, so each cell button in the list gets
			// the handler; a null list is skipped.
			for (var i = 0; i < p_swipeList.numHitTargets; i++)
			{
				for (var j = 0; j < p_swipeList.numItems; j++)
					(p_swipeList.getView(p_butKey + i + "," + j) as UIRadioButton).addClickCallback(p_itemClickedCallback);
			}
		}
	}

	private void onHomeTeamColorItemClicked(UIRadioButton p_button)
	{
		var index = (int)m_homeTeamColorTable.getIndex(p_button);
		string tmpStr = null;
		var selectIcon = getView("homeSelectIcon") as UIImage;

		if (null != m_preHomeTeamColorBtn)
		{
			m_preHomeTeamColorBtn.selected = false;
			// The last three characters of the button name are taken as the "set,item" suffix of
			// the matching selection mark, for example "primaryBtnBackground.2,4" gives
			// "select.2,4".
			tmpStr = m_preHomeTeamColorBtn.name.Substring(m_preHomeTeamColorBtn.name.get_length() - 3);
			(m_homeTeamColorTable.getView("select." + tmpStr) as UIImage).visible = false;
		}
		p_button.selected = true;
		tmpStr = p_button.name.Substring(p_button.name.get_length() - 3);
		(m_homeTeamColorTable.getView("select." + tmpStr) as UIImage).visible = true;
		m_preHomeTeamColorBtn = p_button;
		m_homeTeamColor = m_homeTeamColorTable.data[index] as string;
		// Adds one to turn the list position back into a colour id, the reverse of the offset in
		// _initDefaultValue.
		EditUser.getInstance().primaryColorId = (int)index + 1;
		// Redrawing the jersey table calls drawJerseyTable, which recolours the jersey through
		// colorJersey.
		m_jerseyTable.draw();
	}
	
	private void onGuestTeamColorItemClicked(UIRadioButton p_button)
	{
		var index = (int)m_guestTeamColorTable.getIndex(p_button);
		string tmpStr = null;

		if (null != m_preGuestTeamColorBtn)
		{
			m_preGuestTeamColorBtn.selected = false;
			tmpStr = m_preGuestTeamColorBtn.name.Substring(m_preGuestTeamColorBtn.name.get_length() - 3);
			(m_guestTeamColorTable.getView("select." + tmpStr) as UIImage).visible = false;
		}
		p_button.selected = true;
		tmpStr = p_button.name.Substring(p_button.name.get_length() - 3);
		(m_guestTeamColorTable.getView("select." + tmpStr) as UIImage).visible = true;
		m_preGuestTeamColorBtn = p_button;
		
		EditUser.getInstance().secondaryColorId = (int)index + 1;
		m_guestTeamColor = m_guestTeamColorTable.data[index] as string;
		m_jerseyTable.draw();
	}

	private void saveTeam()
	{
		string error = null;
		// Editing an existing team (any login after the first, or a first login once a team
		// exists) needs VIP level 3 or higher and at least 500 diamonds; creating the first team
		// is free.
		if (!m_game.user.isFirstLogin() || (m_game.user.isFirstLogin() && m_game.user.createTeamWhenFirstLogin))
		{
			if (m_game.user.vipLv < 3 || m_game.user.wallet.diamond 
					< 500)
				error = m_game.user.vipLv >= 3 ?  
					"TXT_UPDATETEAM_MSG_DIAMOND" : "TXT_UPDATETEAM_MSG_VIPLEVEL";
		}
		if (error == null)
		{
			// The jersey is taken from the current page at save time, whatever the page callbacks
			// last wrote.
			m_game.user.teamVo.jerseyId = m_jerseyTable.currPage;
			m_screenLoader.visible = true;
			checkTeamName();
		}
		else 
		{
			showUpdateTeamErrorPopup(Localization.getString(error));
		}
	}

	public virtual ErrorPopup showUpdateTeamErrorPopup(string p_msg)
	{
		var errorPop = new ErrorPopup(m_game, "Error", p_msg, true, "CX");
		errorPop.setButtonText(Localization.getString("TXT_BUTTON_CONFIRM"));
		m_game.getUI().errorLayer.addElement(errorPop);
		return errorPop;
	}

	public override void update()
	{
		base.update();
		// A dispose requested through setDispose is carried out here on the next frame as a
		// fade-out that ends in dispose.
		if (m_dispose && !m_isDisposed)
		{
			fadeOut(dispose);
			m_dispose = false;
			m_isDisposed = true;
		}
		if (!m_setup)
		{
			// The jersey is coloured on the first frame after construction, once EditUser holds
			// the default colour ids.
			colorJersey();
			m_setup = true;
		}
	}
	
	private void checkTeamName()
	{
		string teamName = m_teamNameInput.text.Trim();
		// A name that is blank after trimming never reaches the server; the loader is hidden and
		// an error popup is shown instead.
		if (teamName.get_length() <= 0)
		{
			m_screenLoader.visible = false;
			var errorPop = m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP) as EnhanceErrorPopup;	
			errorPop.setTitle(Localization.getString("TXT_TITLE_TEAMNAME"));
			errorPop.setMessage("TXT_ERROR_NEEDTEAMNAME", new UnityScript.Lang.Array());
			errorPop.showOneButton();
		}
		else
		{
			Hashtable requestTable = new Hashtable();
			requestTable["userId"] = m_game.user.userId;
			requestTable["teamName"] = teamName;
			// The server's answer arrives in continueCreateTeam as a JSON string.
			ServiceLayer.getService().checkTeamName(requestTable, continueCreateTeam);
		}
	}

	private void continueCreateTeam(string jsonString)
	{
		var checkResult = true;
		Hashtable jsonObject = MiniJSON.MiniJSON.jsonDecode(jsonString) as Hashtable;
		Hashtable jsonResponse = jsonObject["jsonResponse"] as Hashtable;
		// The server approved the name when jsonResponse.response converts to true.
		var result = System.Convert.ToBoolean(jsonResponse["response"]);
		if (result == checkResult)
		{
			// Copies the trimmed input into EditUser so the request carries the name that was just
			// checked.
			this.getUITeamInfoInStageOne();
			Hashtable requestTable = new Hashtable();
			EditUser editUser = EditUser.getInstance();
			requestTable["userId"] = m_game.user.userId;
			requestTable["accessToken"] = m_game.user.accessToken;
			requestTable["teamName"] = editUser.teamName;
			requestTable["logoId"] = editUser.logoId;
			requestTable["primaryColor"] = editUser.primaryColorId;
			requestTable["secondaryColor"] = editUser.secondaryColorId;
			requestTable["jerseyId"] = editUser.jerseyId;
			// Sends 0 when createTeamWhenFirstLogin is set and 1 otherwise.
			requestTable["isFirstLogin"] = m_game.user.createTeamWhenFirstLogin ? 0 : 1;
			// The request is passed on through BaseService.apiData and the CREATE_TEAM state
			// change, not sent from here, so the loader stays visible on this path.
			BaseService.apiData = requestTable;
			m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.CREATE_TEAM);
		}
		else
		{
			var errorPop = m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP) as EnhanceErrorPopup;	
			errorPop.setTitle(Localization.getString("TXT_TITLE_TEAMNAME"));
			errorPop.setMessage("TXT_ERROR_TEAMNAMEFORBIDDEN", new UnityScript.Lang.Array());
			errorPop.showOneButton();
			m_screenLoader.visible = false;
		}
	}

	public virtual void onFinish(string jsonCode)
	{
		Hashtable jsonObject = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
		Hashtable jsonResponse = jsonObject["jsonResponse"] as Hashtable;
		object response = jsonResponse["response"];
		bool hasErr = false;
		EditUser editUser = EditUser.getInstance();
		m_screenLoader.visible = false;
		// hasErr is set when the response reads "true" in any letter case, and that branch is the
		// one that applies the saved team.
		if (response != null && response.ToString().ToLower() == "true")
			hasErr = true;
		if (hasErr)
		{ //edit team
			m_game.user.teamVo.teamName = editUser.teamName;
			m_game.user.teamVo.logoId = editUser.logoId;
			m_game.user.teamVo.primaryColorId = editUser.primaryColorId;
			m_game.user.teamVo.secondaryColorId = editUser.secondaryColorId;
			m_game.user.teamVo.jerseyId = editUser.jerseyId;
			// The match is re-initialised after teamVo is updated.
			m_game.getMatch().init();
			ErrorPopup doneDisplay = null;
			if (!m_game.user.isFirstLogin() || m_game.user.createTeamWhenFirstLogin)
			{
				// The 500 deducted here matches the minimum balance saveTeam requires for edits,
				// and only edits reach this branch.
				m_game.user.wallet.diamond = m_game.user.wallet.diamond - 500;
				updateCoinsAndDiamonds();
				doneDisplay = showUpdateTeamErrorPopup(Localization.getString("TXT_EDIT_TEAM_SUCCESS"));
			}
			else
			{
				doneDisplay = showUpdateTeamErrorPopup(Localization.getString("TXT_CREATE_TEAM_SUCCESS"));
				// After a first team is created, closing the popup fades and disposes the screen
				// and then forwards it; forwardToScreen then marks the team as created and goes to
				// the main menu.
				doneDisplay.addCloseFunction(new ClickCallable(() => {
					this.fadeOut(this.dispose);
					this.forwardToScreen(false);
				}));
			}
		}
		else
		{
			string warningMsg = jsonResponse["statusCode"].ToString();
			// Status code "10001" selects the diamond message, and any other code selects the VIP
			// level message.
			string key = warningMsg == "10001" ? "TXT_UPDATETEAM_MSG_DIAMOND" : "TXT_UPDATETEAM_MSG_VIPLEVEL";
			showUpdateTeamErrorPopup(Localization.getString(key));

		}
	}
	
	private void forwardToScreen(bool p_consumeDiamond)
	{
		// The first exit from a first-login session marks the team as created, so later visits
		// take the edit path and pay the edit cost.
		if (m_game.user.isFirstLogin() && !m_game.user.createTeamWhenFirstLogin)
		{
			m_game.user.createTeamWhenFirstLogin = true;
			m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.GOTO_MAINMENU);
		}
		else
			m_game.handleMessage(GameState.MSG_CHANGE_STATE, GameState.GOTO_CARDCONTROL);
	}
	
	private void getUITeamInfoInStageOne()
	{
		if (null != m_teamNameInput.text)
		{
			EditUser editUser = EditUser.getInstance();
			editUser.teamName = m_teamNameInput.text.Trim();
		}
	}

	private string getRandomTeamName()
	{
		return m_teamNames[UnityEngine.Random.Range(0, m_teamNames.Count - 1)] as string;
	}
	
	private void jerseySwipe(int p_direction)
	{
		// A positive direction moves to the previous page and any other value moves to the next,
		// kept within pages 0 to 5, which also keeps the indicator indices in plusPage and
		// minusPage in range.
		if (p_direction > 0)
		{
			if (m_jerseyTable.currPage > 0) 
				this.minusPage(null);
		}
		else
		{
			if (m_jerseyTable.currPage < 5)
				this.plusPage(null);
		}
	}

	private void plusPage(UIButton p_button)
	{
		m_jerseyTable.changePage(m_jerseyTable.currPage + 1);
		(getView("jerseyPageNum") as UILabel).text = string.Empty + (m_jerseyTable.currPage + 1) + " / " + m_jerseyTable.numPages;
		EditUser editUser = EditUser.getInstance();
		editUser.jerseyId = m_jerseyTable.currPage;
		// Moves the lit indicator forward. For example, going from page 2 to 3 clears entry 2,
		// sets entry 3 and shows "4 / " followed by the page count.
		m_jerseyIndicators.data[m_jerseyTable.currPage - 1] = 0;
		m_jerseyIndicators.data[m_jerseyTable.currPage] = 1;
		m_jerseyIndicators.draw();
	}

	private void minusPage(UIButton p_button)
	{
		m_jerseyTable.changePage(m_jerseyTable.currPage - 1);
		(getView("jerseyPageNum") as UILabel).text = string.Empty + (m_jerseyTable.currPage + 1) + " / " + m_jerseyTable.numPages;
		EditUser editUser = EditUser.getInstance();
		editUser.jerseyId = m_jerseyTable.currPage;
		// Mirror of plusPage: the entry for the page just left, one above the new page, is
		// cleared.
		m_jerseyIndicators.data[m_jerseyTable.currPage + 1] = 0;
		m_jerseyIndicators.data[m_jerseyTable.currPage] = 1;
		m_jerseyIndicators.draw();
	}
	
	private void drawJerseyTable(object p_data, int p_index)
	{
		var jerseyImage = m_jerseyTable.getView("jerseyImage." + p_index) as UIImage;
		// colorJersey sets the shader colours and returns the texture for the current page, and
		// each drawn page shows that texture.
		jerseyImage.setTexture(colorJersey(), true);
		EditUser editUser = EditUser.getInstance();
		editUser.jerseyId = m_jerseyTable.currPage;
	}

	private void drawJerseyIndicators(object p_data, int p_index)
	{
		var indicatorIcon = m_jerseyIndicators.getView("indicatorIcon." + p_index) as UIImage;
		// The highlighted indicator is chosen from the current page index, not from the indicator
		// data values.
		indicatorIcon.image = p_index != m_jerseyTable.currPage ? "Create Team/indicator" : "Create Team/indicatorLight";
	}
	
	private Texture2D colorJersey()
	{
		// The shader colours are set on the image at index 0, and the swipe handler is attached
		// there as well.
		var jerseyImage = m_jerseyTable.getView("jerseyImage." + 0) as UIShaderImage;
		var primaryColorId = EditUser.getInstance().primaryColorId;
		var secondaryColorId = EditUser.getInstance().secondaryColorId;
		jerseyImage.addSwipeCallback(jerseySwipe);
		
		// Colour ids index USER_TEAM_COLOR_MAIN directly. For example, id 3 reads entry 3, the
		// same colour the lists show at position 2.
		jerseyImage.setColor("_PrimaryColor", ColorUtility.HexToRGB(ColorUtility.USER_TEAM_COLOR_MAIN[primaryColorId] as string));
		jerseyImage.setColor("_SecondaryColor", ColorUtility.HexToRGB(ColorUtility.USER_TEAM_COLOR_MAIN[secondaryColorId] as string));
		return (Resources.Load(UIElement.assetPath() + "Create Team/CreateTeam_Icon_Jersey_" + m_jerseyTable.currPage) as Texture2D);
	}
	
	private void drawPageElementForHomeTeam(object p_data, int p_set, int p_index)
	{
		var colorIcon = m_homeTeamColorTable.getView("primaryIcon." + p_set + "," + p_index) as UIColorImage;
		var selectIcon = m_homeTeamColorTable.getView("select." + p_set + "," + p_index) as UIImage;
		var btn = m_homeTeamColorTable.getView("primaryBtnBackground." + p_set + "," + p_index) as UIRadioButton;
		var index = (int)m_homeTeamColorTable.getIndex(btn) + 1;
		// A cell is selected when its colour string equals the chosen home colour; object.Equals
		// compares strings by value.
		var result = Equals(p_data, m_homeTeamColor);
		string tmpStr = null;

		colorIcon.color = p_data;
		btn.selected = result;
		if (result)
		{
			// When a redraw puts the chosen colour on a different cell, the old button and its
			// mark are cleared so that only one cell appears selected.
			if (null != m_preHomeTeamColorBtn && m_preHomeTeamColorBtn != btn)
			{
				m_preHomeTeamColorBtn.selected = false;
				tmpStr = m_preHomeTeamColorBtn.name.Substring(m_preHomeTeamColorBtn.name.get_length() - 3);
				(m_homeTeamColorTable.getView("select." + tmpStr) as UIImage).visible = false;
			}
			m_preHomeTeamColorBtn = btn;
		}
		selectIcon.visible = result;
	}
	
	private void drawPageElementForGuestTeam(object p_data, int p_set, int p_index)
	{
		var colorIcon = m_guestTeamColorTable.getView("secondaryIcon." + p_set + "," + p_index) as UIColorImage;
		var selectIcon = m_guestTeamColorTable.getView("select." + p_set + "," + p_index) as UIImage;
		var btn = m_guestTeamColorTable.getView("secondaryBtnBackground." + p_set + "," + p_index) as UIRadioButton;
		var index = (int)m_guestTeamColorTable.getIndex(btn) + 1;
		// Same selection rules as the home list, applied to the away colour.
		var result = Equals(p_data, m_guestTeamColor);
		string tmpStr = null;

		colorIcon.color = p_data;
		btn.selected = result;
		if (result)
		{
			if (null != m_preGuestTeamColorBtn && m_preGuestTeamColorBtn != btn)
			{
				m_preGuestTeamColorBtn.selected = false;
				tmpStr = m_preGuestTeamColorBtn.name.Substring(m_preGuestTeamColorBtn.name.get_length() - 3);
				(m_guestTeamColorTable.getView("select." + tmpStr) as UIImage).visible = false;
			}
			m_preGuestTeamColorBtn = btn;
		}
		selectIcon.visible = result;
	}

	public override void dispose()
	{
		base.dispose(true, true);
		// Unloads every jersey texture that _setupLocal loaded, then drops the references to the
		// screen's data and widgets.
		foreach (Texture2D texture in m_resourceJersey.Keys)
		{
			Resources.UnloadAsset(m_resourceJersey[texture] as Texture2D);
		}
		m_resourceJersey.Clear();
		m_resourceJersey = null;
		m_data.Clear();
		m_data = null;
		m_teamNameInput = null;
		
		m_indexToLogo = null;
		m_logoToIndex = null;
		m_jerseyTable = null;
		m_preLogoBtn = null;
		m_screenLoader = null;
	}

	public virtual void setDispose(bool p_dispose)
	{
		// Only sets the flag; the next update starts the fade-out and dispose.
		m_dispose = p_dispose;
	}

}
