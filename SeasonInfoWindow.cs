/*
 * Shows a season or playoff message chosen by the matchStatus in BaseService.apiData, with a
 * continue button that returns to the idle landing screen. The constructor loads the layout, then
 * sets the message and attaches the button handler.
 */
using System;

[System.Serializable]
public class SeasonInfoWindow : UIContainer {
  private Game m_game;

  private static int PLAYOFF_START = 2;
  private static int NEWSEASON_START = 3;
  private static int SEASON_RESTART = 4;
  private static int PLAYOFF_LOOSE = 6;
  /// <summary>
  /// A flat list of pairs: each status code is followed by the localization key for it.
  /// </summary>
  private static UnityScript.Lang.Array SEASONINFO_MAP = new UnityScript.Lang.Array(
  	PLAYOFF_START,   Localization.TXT_ERS_1,
  	NEWSEASON_START, Localization.TXT_ERS_4,
  	SEASON_RESTART,  Localization.TXT_ERS_2,
  	PLAYOFF_LOOSE,   Localization.TXT_ERS_3
  );
	
  public SeasonInfoWindow( Game p_game ):base (true) {
    m_game = p_game;

    parseFile( "UIData/SeasonInfoWindow" );
    _setupLocal();
    _addListener();
  }

  private void _setupLocal() {
  	int matchStatus = Convert.ToInt32( BaseService.apiData["matchStatus"] );
  	
  	// Walks the pairs, and object.Equals compares each boxed int code with matchStatus. The first
  	// match sets the text; a status not in the map leaves the layout's text unchanged.
  	for ( int i = 0; i < SEASONINFO_MAP.length / 2; ++i ) {
  		if ( object.Equals( SEASONINFO_MAP[i * 2] , matchStatus ) ) {
  			UILabel seasonMessage = getView( "seasonMessage" ) as UILabel;
  			seasonMessage.text = Localization.getString( (string) SEASONINFO_MAP[i * 2 + 1] );
  			break;
  		}
  	}
  }

  private void _addListener() {
    UIButton continueButton = getView( "continueButton" ) as UIButton;
    continueButton.addClickCallback( _continueButtonClick );
  }

  private void _continueButtonClick( UIButton p_button ) {
    // The match idle state is started before the landing UI is shown.
    m_game.startMatchIdle();
    m_game.showLandingUI();
  }

  public override void dispose() {
    m_game = null;
	dispose( true, true );
  }
}
