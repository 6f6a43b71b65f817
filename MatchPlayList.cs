/// <summary>
/// Shows a paged list of offensive or defensive plays, chosen by the constructor flag, and applies
/// the tapped play to the human team of the game's current match. _setupLocal fills the page table
/// and sets drawPlay as its per-tile callback. _addListener then attaches playClicked to each tile
/// button, so it must run after _setupLocal has set m_pageTable. After a pick the list hides
/// itself, and playName returns the chosen name.
/// </summary>
[System.Serializable]
public class MatchPlayList : UIContainer {
  private string m_playName;
  private bool m_offense;
  private Game m_game;

  private UIPageTable m_pageTable;
  private UIRadioButton m_button;

  public MatchPlayList( bool p_offense , Game p_game ) : base (true) {
    parseFile( "UIData/MatchPlayList" );
    m_game = p_game;
    m_offense = p_offense;

    _setupLocal( p_offense );
    _addListener();
  }

  private void _setupLocal( bool p_offense ) {
    m_pageTable = getView( "pagetable" ) as UIPageTable;
    m_pageTable.callback = new System.Action<object, int>( drawPlay );

    UnityScript.Lang.Array plays = null;
    if( p_offense )
      plays = GameSettings.instance().getOffensivePlays();
    else
      plays = GameSettings.instance().getDefensivePlays();
    
    m_pageTable.data = plays;
  }

  private void _addListener() {
    for( int i = 0; i < m_pageTable.numElements; ++i ) {
      UIButton button = m_pageTable.getView( "tileBackground" + UIPageTable.DELIMITER + i ) as UIButton;
      button.addClickCallback( playClicked );
    }
  }

  private void playClicked( UIButton p_button ) {
    // The tile index is the last character of the button name, so a name ending in 3 maps to tile
    // 3; getDataByHitIndex turns that tile into its Play.
    int index = UnityScript.Lang.UnityBuiltins.parseInt( p_button.name.Substring( p_button.name.Length - 1 ) );
    Play p = m_pageTable.getDataByHitIndex( index ) as Play;

    UIRadioButton btn = p_button as UIRadioButton;
    // Only one button stays selected: the previous pick is cleared by hand before the new button
    // is marked.
    if( null != m_button )
      m_button.selected = false;
    btn.selected = true;
    m_button = btn;

    Match match = m_game.getMatch();
    Team humanTeam = match.humanTeam;
    if( m_offense ) {
      humanTeam.vo.tacticOffenseId = p.id;
      humanTeam.offensivePlayName = p.name;
    } else {
      humanTeam.vo.tacticDefenseId = p.id;
      humanTeam.defensivePlayName = p.name;
    }
    // Called only after both the id and the name of the play have been written to the team for the
    // current side.
    humanTeam.updatePlay();
    m_playName = p.name;
    visible = false;
  }

  private void drawPlay( object p_data , int p_index ) {
    UILabel playName = m_pageTable.getView( "playName" + UIPageTable.DELIMITER + p_index ) as UILabel;
    // Play names are shown in lower case.
    playName.text = ( p_data as Play ).name.ToLower();
  }

  public virtual string playName {
    get { return m_playName; }
  }

  public override void dispose() {
    dispose( true , true );
  }

  /// <summary>
  /// Drops the game, table and selection references after the base disposal, so playName returns
  /// null from then on.
  /// </summary>
  public override void dispose( bool p_deep ) {
    base.dispose( p_deep );
    m_playName = null;
    m_game = null;
    m_pageTable = null;
    m_button = null;
  }
}
