/*
 * Shows the end-of-match rewards, credits them to the user at once, and then steps through
 * follow-up panels on each tap of the background. The constructor picks the PvP or the regular
 * layout and setup path from the match. Both paths read the match's endMatchVo, show the result,
 * stars and team level, and add coins and experience. Level-up and league results are kept as
 * pending flags. clickScreen plays the level-up panel first, then the league panel, and only when
 * neither is pending leaves through gotoPrev, which clears endMatchVo.
 */
using System.Collections;

[System.Serializable]
public class MatchRewardScreen : UIWindow {
  private Game m_game;

  private Match match;
  private UserV2 user; private Wallet wallet;
  /// <summary>
  /// In PvP this is endMatchVo itself; otherwise it is endMatchVo's nested matchReward entry.
  /// </summary>
  private Hashtable matchReward;
  private Hashtable levelUpReward;
  /// <summary>
  /// Status read from endMatchVo: 3, 5 and 6 set leagueAnimation and choose the league message.
  /// </summary>
  private int matchStatus;

  private UILabel teamLevelTitle;
  private UILabel teamLevelLabel;
  private UILabel levelUpLabel;

  private UIContainer matchRewardWrap;
  private UIContainer levelUpRewardWrap;
  private UIContainer leagueInfoWrap;

  /// <summary>
  /// Pending-panel flags read by clickScreen; each animation clears its own flag, so each panel
  /// runs at most once.
  /// </summary>
  private bool lvAnimation;
  private bool leagueAnimation;

  public MatchRewardScreen( Game p_game ) {
    m_game = p_game;

    // Only the chosen setup runs, so fields that only the other path sets, such as leagueInfoWrap
    // in PvP, stay null.
    if( m_game.getMatch().isPvp ) {
      parseFile( "UIData/PVPRewardScreen" );
      _setupPvp();
    } else {
      parseFile( "UIData/MatchRewardScreen" );
      _setup();
    }
  }

  private void _setupPvp() {
    match = m_game.getMatch();
    user = m_game.user;
    wallet = user.wallet;

    // animation
    matchRewardWrap = getView( "matchRewardWrap" ) as UIContainer;
    levelUpRewardWrap = getView( "levelUpRewardWrap" ) as UIContainer;
    // Starts transparent; runLvAnima fades it in.
    levelUpRewardWrap.alpha = 0f;

    // get the endGameInfo
    matchReward = match.endMatchVo;

    // test for win/lose
    UIContainer line1Wrap = getView( "line1Wrap" ) as UIContainer;
    UIContainer line2Wrap = getView( "line2Wrap" ) as UIContainer;
    // Only a strictly higher score counts as a win, so a tie shows the lose image. On a win line1
    // is shown and line2 sits at y 106; otherwise line1 is hidden and line2 moves up to 53.
    if( match.humanTeam.score > match.aiTeam.score ) {
      ( getView( "loseImage" ) as UIImage ).alpha = 0f;
      line1Wrap.visible = true;
      line2Wrap.y = 106f;
    } else {
      ( getView( "winImage" ) as UIImage ).alpha = 0f;
      line1Wrap.visible = false;
      line2Wrap.y = 53f;
    }

    // star
    int starVal = int.Parse( matchReward["star"].ToString() );
    // Hides the stars above the earned count, from 3 downward: starVal 1 hides stars 3 and 2, and
    // starVal 3 hides none.
    for( int i = 3; i > starVal; --i ) {
      ( getView( "starImage" + i ) as UIImage ).visible = false;
    }
    // With exactly two stars the remaining pair shifts right, star1 by 42 and star2 by 32.
    if( starVal == 2 ) {
      UIImage star1 = getView( "starImage1" ) as UIImage;
      star1.x += 42f;
      UIImage star2 = getView( "starImage2" ) as UIImage;
      star2.x += 32f;
    }

    // teamLevel
    teamLevelLabel = getView( "teamLevelLabel" ) as UILabel;
    teamLevelLabel.text = user.teamVo.level.ToString();
    UILabel teamNameLabel = getView( "teamNameLabel" ) as UILabel;
    teamNameLabel.text = user.teamVo.teamName;

    // title for double digits
    teamLevelTitle = getView( "teamLevelTitle" ) as UILabel;
    // Levels of 10 or more have two digits, so the title and the number both shift left by 17.
    if( user.teamVo.level >= 10 ) {
      teamLevelTitle.x -= 17f;
      teamLevelLabel.x -= 17f;
    }

    // reward values
    UILabel coinsLabel = getView( "coinsLabel" ) as UILabel;
    UILabel plusCoinsLabel = getView( "plusCoinsLabel" ) as UILabel;
    UILabel fansLabel = getView( "fansLabel" ) as UILabel;
    UILabel plusFansLabel = getView( "plusFansLabel" ) as UILabel;
    UILabel expLabel = getView( "expLabel" ) as UILabel;
    UILabel cupLabel = getView( "cupLabel" ) as UILabel;

    int coinsValue = int.Parse( matchReward["coins"].ToString() );
    coinsLabel.text = coinsValue.ToString();

    int bonusCoin = int.Parse(matchReward["bonusCoins"].ToString());
    plusCoinsLabel.text = bonusCoin.ToString();

    int fans = int.Parse( matchReward["fans"].ToString() );
    fansLabel.text = fans.ToString();
    
    int bonusFans = int.Parse(matchReward["bonusFans"].ToString());
    plusFansLabel.text = bonusFans.ToString();

    int exp = int.Parse( matchReward["exp"].ToString() );
    expLabel.text = exp.ToString();

    int cups = int.Parse( matchReward["cups"].ToString() );
    // A loss of cups cannot push honor below zero: with honor 5 and cups -8, the label shows -5
    // instead of -8.
    cupLabel.text = (( user.honor + cups ) >= 0 ) ? cups.ToString() : ( 0 - user.honor ).ToString();
    // Honor takes the same clamped value the label shows.
    user.honor += (( user.honor + cups ) >= 0 ) ? cups : ( 0 - user.honor );

    // update values
    user.pvpGroup = int.Parse( matchReward["pvpGroup"].ToString() );
    // Fans gained, bonus included, are capped at maxFans.
    user.fans.currFans += (fans + bonusFans);
    if( user.fans.currFans > user.fans.maxFans )
      user.fans.currFans = user.fans.maxFans;
    // Each add is followed by its sum call, once for experience and once for coins; the coins
    // include the bonus.
    user.addExp( exp );
    user.sumExp();
    wallet.addIGC( coinsValue + bonusCoin );
    wallet.sumIGC();

    // check if need to play animation
    levelUpReward = matchReward["levelUpReward"] as Hashtable;
    // Only sets the flag; the panel itself runs on the first tap, through clickScreen.
    if( levelUpReward != null ) {
      lvAnimation = true;
    }

    UIButton backgroundButton = getView( "backgroundButton" ) as UIButton;
    backgroundButton.addClickCallback( clickScreen );
  }

  /// <summary>
  /// Unlike the PvP path, coins, exp and card rewards come from a nested matchReward table. Star,
  /// levelUpReward, matchStatus and championReward are read from the top level of endMatchVo.
  /// </summary>
  private void _setup() {
    match = m_game.getMatch();
    user = m_game.user;
    wallet = user.wallet;

    // animation
    matchRewardWrap = getView( "matchRewardWrap" ) as UIContainer;
    levelUpRewardWrap = getView( "levelUpRewardWrap" ) as UIContainer;
    levelUpRewardWrap.alpha = 0f;
    leagueInfoWrap = getView( "leagueInfoWrap" ) as UIContainer;
    // Both follow-up panels start hidden until their animations fade them in.
    leagueInfoWrap.alpha = 0f;

    // get the endGameInfo
    matchReward = match.endMatchVo["matchReward"] as Hashtable;

    // test for win/lose
    bool mysteriousExpected = true;
    if( match.humanTeam.score > match.aiTeam.score )
      ( getView( "loseImage" ) as UIImage ).alpha = 0f;
    else
      ( getView( "winImage" ) as UIImage ).alpha = 0f;

    // star
    int starVal = int.Parse( match.endMatchVo["star"].ToString() );
    for( int i = 3; i > starVal; --i ) {
      ( getView( "starImage" + i ) as UIImage ).visible = false;
    }

    if( starVal == 2 ) {
      UIImage star1 = getView( "starImage1" ) as UIImage;
      star1.x += 42f;
      UIImage star2 = getView( "starImage2" ) as UIImage;
      star2.x += 32f;
    }

    // teamLevel
    teamLevelLabel = getView( "teamLevelLabel" ) as UILabel;
    teamLevelLabel.text = user.teamVo.level.ToString();
    UILabel teamNameLabel = getView( "teamNameLabel" ) as UILabel;
    teamNameLabel.text = user.teamVo.teamName;

    // title for double digits
    teamLevelTitle = getView( "teamLevelTitle" ) as UILabel;
    if( user.teamVo.level >= 10 ) {
      teamLevelTitle.x -= 17f;
      teamLevelLabel.x -= 17f;
    }

    // reward values
    UILabel coinsLabel = getView( "coinsLabel" ) as UILabel;
    UILabel expLabel = getView( "expLabel" ) as UILabel;

    int coinsValue = int.Parse( matchReward["coins"].ToString() );
    coinsLabel.text = coinsValue.ToString();

    int expVal = int.Parse( matchReward["exp"].ToString() );
    expLabel.text = expVal.ToString();

    // update values
    user.addExp( expVal );
    user.sumExp();
    wallet.addIGC( coinsValue );
    wallet.sumIGC();

    // check if need to play animation
    levelUpReward = match.endMatchVo["levelUpReward"] as Hashtable;
    if( levelUpReward != null ) {
      lvAnimation = true;
    }

    // card unlocked
    Hashtable card = matchReward["playerCard"] as Hashtable;
    Hashtable gearCard = matchReward["gearCard"] as Hashtable;
    Hashtable cardStates = matchReward["exCardStates"] as Hashtable;
    UILabel cardLbl = getView( "cardLabel" ) as UILabel;
    // A player card takes precedence over a gear card, so at most one is added to the deck; with
    // neither, the card title is hidden.
    if( card != null ) {
      cardLbl.text = card["name"].ToString();
      // The card's tier is used as an index into TIER_COLOR.
      cardLbl.textColor = ColorUtility.TIER_COLOR[int.Parse( card["tier"].ToString() )];
      addCard( card , cardStates );
    } else if( gearCard != null ) {
      cardLbl.text = gearCard["name"].ToString();
      cardLbl.textColor = ColorUtility.TIER_COLOR[int.Parse( gearCard["tier"].ToString() )];
      addCard( gearCard , cardStates );
    } else {
      (getView( "cardTitle" ) as UILabel).visible = false;
    }

    // mysterious Card
    (getView( "mysteriousCardLabel_two" ) as UILabel).visible = false;
    (getView( "mysteriousCardLabel_only" ) as UILabel).visible = false;
    UILabel cardLabel = null;
    // The _two label is used on a win that also showed a card, and the _only label otherwise. Both
    // start hidden, and the chosen one shows only when mysteriousCard is a boxed true; any other
    // type would make the cast fail.
    if (match.humanTeam.score > match.aiTeam.score && ( card != null || gearCard != null )) cardLabel = (getView("mysteriousCardLabel_two") as UILabel);
    else cardLabel = (getView("mysteriousCardLabel_only") as UILabel);
    if( matchReward["mysteriousCard"] != null ) {
      if( mysteriousExpected == (bool)matchReward["mysteriousCard"] ) cardLabel.visible = true;
    }

    // champion
    matchStatus = int.Parse( match.endMatchVo["matchStatus"].ToString() );
    // Status 3, 5 or 6 queues the league panel; any other status skips it.
    if( matchStatus == 3 || matchStatus == 5 || matchStatus == 6 )
      leagueAnimation = true;

    UIButton backgroundButton = getView( "backgroundButton" ) as UIButton;
    backgroundButton.addClickCallback( clickScreen );
  }

  private void clickScreen() {
    // Each tap advances one step: level-up panel, then league panel, then leave. PvP never sets
    // leagueAnimation, so PvP goes from the level-up panel straight to leaving.
    if( lvAnimation )
      runLvAnima();
    else if( leagueAnimation ) {
      runLeagueAnima();
      // The world map's selected league is reset to 0 along with starting the league panel.
      WorldMapScreen.s_selectLeagueId = 0;
    } else
      gotoPrev();
  }

  private void runLvAnima() {
    // if not full energy we need to restore it with level up
    if( user.currEnergy < user.maxEnergy )
      user.currEnergy = user.maxEnergy;

    int level = int.Parse( levelUpReward["level"].ToString() );

    levelUpLabel = getView( "levelUpLabel" ) as UILabel;
    levelUpLabel.alpha = 0f;
    levelUpLabel.text = level.ToString();

    // double digits
    if( level == 10 ) {
      // Only a level of exactly 10 slides the title, by the same 17 that _setup applies up front
      // for levels of 10 or more.
      float posX = teamLevelTitle.x - 17f;
      teamLevelTitle.tweenTo( 0.4f , 0.6f , (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.X } , { "value" , posX } }
      } );
    }

    // The new number takes the two-digit offset for any level of 10 or more.
    if( level >= 10 ) {
      levelUpLabel.x -= 17f;
    }

    // The old level fades out while rising by its own height, and the new level fades in and
    // settles at the old level's y; for example, y 200 with height 30 sends the old label to 170.
    int posY = ( int ) teamLevelLabel.y;
    int height = ( int ) teamLevelLabel.height;
    teamLevelLabel.tweenTo( 0.8f , 0.2f , (UnityScript.Lang.Array) new Hashtable[] {
      new Hashtable { { "target" , TargetVar.alpha } , { "value" , 0f } } ,
      new Hashtable { { "target" , TargetVar.Y } , { "value" , posY - height } }
    } );
    levelUpLabel.tweenTo( 0.8f , 0.6f , (UnityScript.Lang.Array) new Hashtable[] {
      new Hashtable { { "target" , TargetVar.alpha } , { "value" , 1f } } ,
      new Hashtable { { "target" , TargetVar.Y } , { "value" , posY } }
    } );

    // add new coins
    int newCoins = int.Parse( levelUpReward["coins"].ToString() );
    // Level-up coins are credited here, on the tap, not during setup.
    wallet.addIGC( newCoins );
    wallet.sumIGC();

    UILabel lvCoinsLabel = getView( "lvCoinsLabel" ) as UILabel;
    lvCoinsLabel.text = newCoins.ToString();

    // new skill?
    string skillName = ActionReqUtil.instance().getUnlickSkillNameByLevel(level);
    // When no skill unlocks at this level, the skill label keeps its layout text.
    if (skillName != null)
    {
      UILabel skillLabel = getView("skillLabel") as UILabel;
      skillLabel.text = Localization.getString("TXT_LABEL_UNLOCKSKILL") + skillName;
    }
    
    // Crossfades from the match rewards to the level-up rewards.
    matchRewardWrap.tweenTo( 0.8f , 0.2f , (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.alpha } , { "value" , 0f } }
      } );
    levelUpRewardWrap.tweenTo( 0.8f , 0.8f , (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.alpha } , { "value" , 1f } }
      } );

    // no more animation
    lvAnimation = false;
  }

  private void runLeagueAnima() {
    // The user's current league is cleared before the panel is shown.
    user.currentLeague = null;

    UILabel champCoinTitle = getView( "championCoinsTitle" ) as UILabel;
    UILabel champCardTitle = getView( "championCardTitle" ) as UILabel;

    // The card title stays hidden unless a champion card is added below; statuses 3 and 5 also
    // hide the coin title.
    champCardTitle.alpha = 0f;
    leagueInfoWrap.alpha = 0f;

    UILabel leagueMsg = getView("leagueInfoLabel") as UILabel;

    if (matchStatus == 3) {
      leagueMsg.text = Localization.getString("TXT_ERS_2");
      champCoinTitle.alpha = 0f;
    }
    else if (matchStatus == 5) {
      leagueMsg.text = Localization.getString("TXT_ERS_3");
      champCoinTitle.alpha = 0f;
    }
    else if (matchStatus == 6) {
      // Only status 6 reads championReward: its coins are credited, and its card, if there is one,
      // goes to the deck together with its card states.
      leagueMsg.text = Localization.getString("TXT_ERS_4");
      // champ rewards
      Hashtable champReward = match.endMatchVo["championReward"] as Hashtable;

      // igc
      int coins = int.Parse( champReward["coins"].ToString() );
      wallet.addIGC(coins);
      wallet.sumIGC();
      UILabel champCoinsLabel = getView("championCoinsLabel") as UILabel;
      champCoinsLabel.text = coins.ToString();

      // card
      Hashtable card = champReward["playerCard"] as Hashtable;
      if (card != null) {
        UILabel champCardLabel = getView("championCardLabel") as UILabel;
        champCardLabel.text = card["name"].ToString();
        champCardLabel.textColor = ColorUtility.TIER_COLOR[int.Parse(card["tier"].ToString())];
        Hashtable cardStates = champReward["exCardStates"] as Hashtable;
        addCard(card, cardStates);
        champCardTitle.alpha = 1f;
      }
    }

    // Fades out the match rewards and levelUpRewardWrap2, then fades in the league panel.
    matchRewardWrap.tweenTo(0.8f, 0.2f, (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.alpha } , { "value" , 0f } }
      });
    UIContainer levelUpRewardWrap2 = getView("levelUpRewardWrap2") as UIContainer;
    levelUpRewardWrap2.tweenTo(0.8f, 0.2f, (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.alpha } , { "value" , 0f } }
      });
    leagueInfoWrap.tweenTo(0.8f, 0.8f, (UnityScript.Lang.Array) new Hashtable[] {
        new Hashtable { { "target" , TargetVar.alpha } , { "value" , 1f } }
      });

    // no more animation
    leagueAnimation = false;
  }

  private void addCard( Hashtable card , Hashtable ex ) {
    m_game.user.deck.addCard( card );
    // Card states are refreshed only when the reward includes them.
    if( ex != null )
      m_game.user.deck.refreshCardStates( ex );
  }

  private void gotoPrev() {
    // endMatchVo is cleared before leaving. isPvp is still read from the same match and picks the
    // next state: PvP search, or the user's startMatchState.
    m_game.getMatch().endMatchVo = null;
    if( m_game.getMatch().isPvp )
      m_game.handleMessage( GameMessageType.STATE , GameState.GOTO_PVP_SEARCH );
    else
      m_game.handleMessage( GameMessageType.STATE , m_game.user.startMatchState );
  }
}
