/*
 * Holds one lazily created shared instance that turns card data into game numbers and sprite
 * paths. The constructor reads a JSON map of gear icon names from Resources. setTables later
 * receives the experience, enhance cost and sell value tables from a decoded hashtable, and the
 * cost, sell and experience lookups index those stored tables directly, so setTables must run
 * before them. The path builders combine tier colour and generation into resource names. The two
 * draw methods apply those names and texts to UI elements passed in, and their pip tables draw
 * through the callback that drawGenerationPips installs.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class CardConstants
{
    [NonSerialized] 
    private static CardConstants s_instance;
    
    /// <summary>
    /// Colour names in tier order, so index tier minus one gives the colour, matching the green to
    /// gold order used by the path switches below.
    /// </summary>
    [NonSerialized] 
    public static string[] TIER_COLORS = new string[] {"green", "blue", "red", "bronze", "silver", "gold"};
    
    /// <summary>
    /// Maps a card's icon value, as a string key, to a gear sprite name; it is filled once in the
    /// constructor and exposed through gearIconLookup.
    /// </summary>
    private Hashtable m_gearIconLookup;
    private CardConstants()
    { 
        // Loads the text asset UIData/gearCardIcons and decodes it as JSON; if the result is not a
        // Hashtable, the field is left null.
        m_gearIconLookup = MiniJSON.MiniJSON.jsonDecode((Resources.Load("UIData/gearCardIcons") as TextAsset).text) as Hashtable; 
    }

    /// <summary>
    /// Experience rows indexed by level minus one; each row is a hashtable read by the exp getters
    /// below.
    /// </summary>
    private UnityScript.Lang.Array m_playerExpTable;
    private UnityScript.Lang.Array m_userExpTable;
    /// <summary>
    /// Enhance cost rows for each tier and generation pair of the enhanced card, four rows per
    /// tier.
    /// </summary>
    private UnityScript.Lang.Array m_enhanceCostTable;
    /// <summary>
    /// Sell price maps keyed first by tier and then by generation, both as strings; player prices
    /// are per rating point.
    /// </summary>
    private Hashtable m_sellPlayer;
    private Hashtable m_sellGear;

    /// <summary>
    /// Reads the three lists as ArrayLists and converts them to UnityScript arrays, and takes the
    /// two sell maps as they are; a sell map of any other type is stored as null.
    /// </summary>
    public virtual void setTables(Hashtable p_hash) { 
        UnityScript.Lang.Array a = (UnityScript.Lang.Array) (p_hash[ "experienceTableOfPlayer"] as ArrayList).ToArray();
        UnityScript.Lang.Array b = (UnityScript.Lang.Array) (p_hash[ "experienceTableOfTeam"] as ArrayList).ToArray();
        UnityScript.Lang.Array c = (UnityScript.Lang.Array) (p_hash[ "enhanceCostList"] as ArrayList).ToArray();
        Hashtable d = p_hash[ "mapSellPlayerCardVal"] as Hashtable;
        Hashtable e = p_hash[ "mapSellGearCardVal"] as Hashtable;
        m_playerExpTable = a;
        m_enhanceCostTable = c;
        m_userExpTable = b;
        m_sellPlayer = d;
        m_sellGear = e;
    }

    /// <summary>
    /// Returns the cost the card itself carries; no table lookup is involved.
    /// </summary>
    public virtual int getEvolveCost(Card p_card ) { return p_card.evolveCost ; }

    /// <summary>
    /// Creates the instance, and so reads the gear icon JSON, on the first call only; later calls
    /// return the same object.
    /// </summary>
    public static CardConstants instance()
    {  
        if (null == s_instance)
            s_instance = new CardConstants();

        return s_instance;
    }

    public virtual int getSellValue(Card p_card ) {
        int a = p_card.type;
        float b = 0;

        Hashtable c = null;
        // Type 4 reads the player map and type 3 the gear map, each keyed by the tier as a string;
        // any other type leaves c null and the value at 0.
        if (4 == a)
             c = m_sellPlayer[  string.Empty+ p_card.tier  ] as Hashtable;
        else if (3 == a)
            c = m_sellGear[ string.Empty+p_card.tier] as Hashtable;


        // A missing tier or generation entry leaves the value at 0; the stored value is parsed
        // from its text as a float.
        if (null != c && null != c[ string.Empty + p_card.generation])
            b = float.Parse ( c[ string.Empty + p_card.generation].ToString()  ) ;
        
        // Player prices scale by rating: a table value of 1.5 with rating 80 gives 120, and the
        // floor below drops any fraction, so 1.25 times 81 = 101.25 gives 101.
        if (4 == a)
            b = (p_card as PlayerCard).rating * b;

        
        return (int) UnityEngine.Mathf.Floor(b);
    }

    public virtual int getEnhanceCost(PlayerCard p_card, Card p_card2) {
        // The row index assumes four generations per tier: tier 2, generation 3 gives (2-1)*4 +
        // 3-1 = 6, the seventh row.
        int a = (((Card) p_card).tier - 1) * 4 + ((Card) p_card).generation - 1;
        Hashtable b = m_enhanceCostTable[a] as Hashtable;

        // The column comes from the second card, so a tier 1, generation 2 card reads the key
        // tier1Stage2Cost; a missing key throws on ToString.
        return int.Parse( b[  "tier"+p_card2.tier+"Stage"+p_card2.generation+"Cost" ].ToString()); 
    }

    public virtual string getCardIcon(Card p_card) {
        string x = null;
        string iconRef = p_card.icon;
        // The mapped gear name replaces the raw icon when an entry exists; player cards do not use
        // it.
        if( null != m_gearIconLookup[ string.Empty + p_card.icon] )
            iconRef = m_gearIconLookup[ string.Empty + p_card.icon].ToString();

        if (4 == p_card.type)
        {
            // Player icons must be numeric text, as int.Parse throws otherwise.
            int iconNumber = int.Parse( p_card.icon.ToString());
            switch( iconNumber )
            {
            // These four numbers load the sprite numbered ten below them, so icon 85 loads Card
            // Pieces/Player/Card75.
            case 82:
            case 85:
            case 87:
            case 89:
                    iconNumber -= 10;
                break;
            }

            x = "Card Pieces/Player/Card" + iconNumber.ToString();
        }
        else
            x = "Card Pieces/Gear/" + iconRef;

        return x;
    }

    /// <summary>
    /// Builds the tier colour background for tiers 1 to 6 from the base folder for every card type,
    /// then appends generation and _LG: tier 5, generation 3 gives Card Pieces/Card_Silver_E3_LG.
    /// </summary>
    public virtual string getCardBackgroundSmall(Card p_card ){ 
        string x = null;
        switch (p_card.tier)
        {
            case 1:
                x = "Card Pieces/Card_Green_E";
                break;
            case 2:
                x = "Card Pieces/Card_Blue_E";
                break;
            case 3:
                x = "Card Pieces/Card_Red_E";
                break;
            case 4:
                x = "Card Pieces/Card_Bronze_E";
                break;
            case 5:
                x = "Card Pieces/Card_Silver_E";
                break;
            case 6:
                x = "Card Pieces/Card_Gold_E";
                break;
        }
       
        x = x + p_card.generation + "_LG";
        return x;
    }

    /// <summary>
    /// Uses the same naming as getCardBackgroundSmall, but only type 4 uses the base folder and all
    /// other types use the Gear subfolder, so a tier 3, generation 2 gear card gives Card
    /// Pieces/Gear/Card_Red_E2_LG.
    /// </summary>
    public virtual string getCardBackgroundLarge(Card p_card )
    {
        string x = null;
        if (4 == p_card.type)
        {
            switch (p_card.tier)
            {
                case 1:
                    x = "Card Pieces/Card_Green_E";
                    break;
                case 2:
                    x = "Card Pieces/Card_Blue_E";
                    break;
                case 3:
                    x = "Card Pieces/Card_Red_E";
                    break;
                case 4:
                    x = "Card Pieces/Card_Bronze_E";
                    break;
                case 5:
                    x = "Card Pieces/Card_Silver_E";
                    break;
                case 6:
                    x = "Card Pieces/Card_Gold_E";
                    break;
            }
        }
        else
        {
            switch (p_card.tier)
            {
                case 1:
                    x = "Card Pieces/Gear/Card_Green_E";
                    break;
                case 2:
                    x = "Card Pieces/Gear/Card_Blue_E";
                    break;
                case 3:
                    x = "Card Pieces/Gear/Card_Red_E";
                    break;
                case 4:
                    x = "Card Pieces/Gear/Card_Bronze_E";
                    break;
                case 5:
                    x = "Card Pieces/Gear/Card_Silver_E";
                    break;
                case 6:
                    x = "Card Pieces/Gear/Card_Gold_E";
                    break;
            }
        }
       
        x = x + p_card.generation + "_LG";
        return x;
    }

    /// <summary>
    /// Installs a per-child callback on the pip table rather than drawing at once; the callback
    /// receives a data item and a child index, and the draw methods below feed the table repeated
    /// copies of one card.
    /// </summary>
    public static void drawGenerationPips( UIPageTable p_pageTable ) { 
        p_pageTable.callback = (Action<object, int>)
            delegate( object p_data, int p_index  ){
                Card card = p_data as Card;
                // Each child must be a UIImage, as its image is set without a null check.
                UIImage child = p_pageTable.getChildAt(p_index) as UIImage;
                string pip = null;
                string blank = "Card Pieces/CardPIP_EMPTY_T4_LG";

                switch( card.tier )
                {
                    case 1:
                        pip = "Card Pieces/CardPIP_Green_T4_LG";
                        break;
                    case 2:
                        pip = "Card Pieces/CardPIP_Blue_T4_LG";
                        break;
                    case 3:
                        pip = "Card Pieces/CardPIP_Red_T4_LG";
                        break;
                    case 4:
                        pip = "Card Pieces/CardPIP_Bronze_T4_LG";
                        break;
                    case 5:
                        pip = "Card Pieces/CardPIP_Silver_T4_LG";
                        break;
                    case 6:
                        pip = "Card Pieces/CardPIP_Gold_T4_LG";
                        break;
                }

                // Child indices below the generation get the tier colour and the rest get the
                // empty pip: generation 2 fills indices 0 and 1 and blanks 2 and 3.
                if( p_index <= (card.generation - 1) )
                    child.image = pip;
                else    
                    child.image = blank;
            };
    
    }
    
    
    /// <summary>
    /// Builds the stripe path from tier colour and generation; gear cards use the Gear folder and
    /// get no stripe at generation 1, which is signalled by the empty string.
    /// </summary>
    public virtual string getCardStripe(Card p_card) { 
        string x = "Card Pieces/";
        int y = 0;
        if( 3 == p_card.type ){
            x = x + "Gear/";
            y = 0;
            if( 1 == p_card.generation ){
                return string.Empty;
            }
        }

        int gen = p_card.generation + y;
        // Generations above 4 use the fourth stripe: a tier 6, generation 5 player card gives Card
        // Pieces/CardHUD_Gold_E4_LG.
        gen = UnityEngine.Mathf.Min( gen, 4 );
        
        switch(p_card.tier){
            case 1:
                x = x + "CardHUD_Green_E";
                break;
            case 2:
                x = x + "CardHUD_Blue_E";
                break;
            case 3:
                x = x + "CardHUD_Red_E";
                break;
            case 4:
                x = x + "CardHUD_Bronze_E";
                break;
            case 5:
                x = x + "CardHUD_Silver_E";
                break;
            case 6:
                x = x + "CardHUD_Gold_E";
                break;
        }
        
        x = x + gen + "_LG";
         
        return x;
    }
    
    /// <summary>
    /// Fills the given player card elements from the card's data, using the path builders above for
    /// background, stripe and icon.
    /// </summary>
    public virtual void drawPlayerCard( PlayerCard p_card, UIContainer p_realBack, UILabel p_name, UIImage p_stripe, 
                                        UIImage p_powerup, bool p_showPowerup, UIPageTable p_pips, UILabel p_ratingText, UILabel p_rating, UIImage p_icon, UILabel p_position,
                                        UIImage p_signature, UIImage p_medal, UILabel p_medalCount, bool p_showMedal) { 
        
        // The direct cast throws if the container is not a UIButton, while a null container skips
        // the background.
        UIButton realBack = (UIButton) p_realBack;
        if( null != realBack ){
            string _back = getCardBackgroundLarge( (Card) p_card ); 
            // All three button states get the same image, so the card looks the same while hovered
            // or pressed.
            realBack.normalState = _back;
            realBack.overState = _back;
            realBack.downState = _back;
        }

        p_powerup.visible = p_showPowerup;
             
        p_stripe.image = getCardStripe( (Card)p_card);  
        p_name.text = ((Card) p_card).name ;
        p_rating.text = string.Empty+p_card.rating ;
        p_ratingText.visible = true;
        p_icon.image = getCardIcon((Card) p_card) ;
        p_position.text = p_card.positionAbbreviation ;
        // Four copies of the card give the pip table four entries, one per possible generation,
        // each carrying the card's own tier and generation.
        p_pips.data = new PlayerCard[]{ p_card, p_card, p_card, p_card } ;
    
        // Tiers 4 to 6 show a signature, with the first variant only at generation 4; lower tiers
        // hide it, and any other tier value leaves it untouched.
        switch( ((Card)  p_card).tier ){
            case 1:
            case 2:
            case 3:
                p_signature.visible = false;
                break;
            case 4:
            case 5:
            case 6:
                p_signature.visible = true ;
                if( ((Card) p_card).generation == 4 )
                    p_signature.image = "Card Pieces/CardSIGNATURE_01_LG";
                else
                   p_signature.image = "Card Pieces/CardSIGNATURE_02_LG";
                break;
        }

        // Cards with an MVP count above zero refresh the back container's position.
        if( p_card.mvp > 0  ) 
            p_realBack.refreshPosition();
        

    
    }
    
    
    /// <summary>
    /// Fills a non-player card, sizing the pips and the rating text relative to the back; gear
    /// cards list up to three positive skills as coloured lines.
    /// </summary>
    public virtual void drawOtherCard( Card p_card, UIContainer p_back, UILabel p_name, UIImage p_stripe, 
                                       UIImage p_powerup, bool p_showPowerup, UIPageTable p_pips, UILabel p_ratingText, UILabel p_rating, UIImage p_icon, UILabel p_subtype,
                                       UIImage p_signature, bool p_alert, UIImage p_medal, UILabel p_medalCount) { 

        // p_back must be a UIButton, otherwise back is null and the next line throws.
        UIButton back = p_back as UIButton;

        string _back = getCardBackgroundLarge( p_card );
        back.normalState = _back;
        back.overState = _back;
        back.downState = _back;

        UIContainer _bg = back;
        
        p_stripe.image = getCardStripe( p_card);  
              
        p_powerup.visible = p_showPowerup;
        p_name.text = p_card.name.ToUpper() ;
        
        
        // Three copies give three pips, anchored at 84 percent of the back's width and 15 percent
        // of its height.
        p_pips.data = new Card[]{ p_card, p_card, p_card };
        p_pips.y = _bg.height * 0.15f ;
        p_pips.x = _bg.width * 0.84f ;
        
        // Each pip is 14 percent wide and 10 percent high and sits 0.77 of its height below the
        // one before, so neighbours overlap; a 200 by 300 back gives 28 by 30 pips at y 0, 23.1
        // and 46.2.
        float w = _bg.width * 0.14f ;
        float h = _bg.height * 0.1f ;
        
        for( int i=0; i<p_pips.numChildren; i++ )
        {
            UIContainer pip = p_pips.getChildAt(i) as UIContainer ;
            pip.width = w;
            pip.height = h;
            pip.y = h * 0.77f * i;
        }
        
        p_icon.image = getCardIcon( p_card );
        
        // Rating text is built only when a rating label is given; p_subtype is then used as well,
        // so it must also be non-null.
        if( null != p_rating )
        {
            p_subtype.text = string.Empty;
            p_rating.text = string.Empty;
            // Font size follows the back's height times the screen factor: a height of 300 with
            // factor 1 gives (int)19.5 = 19.
            p_rating.size = (int) ( _bg.height * 0.065f * UIElement.screenXFactor() );
            p_subtype.size = p_rating.size ;
            
            int ratingCount = 0;
            if( null != p_signature )
                p_signature.visible = false;
            
            if( 3 == p_card.type )
            {
                string numberPrefix = "<color=#ffff00ff>" ;
                string numberSuffix = "<color=#ffffffff>" ;
                string colorSuffix = "</color>" ;
                
                
                p_rating.text = string.Empty;
                GearCard ccard = p_card as GearCard ;
                PlayerSkill[] checkSkills = new PlayerSkill[]{ PlayerSkill.Shoot, 
                                                               PlayerSkill.Dunk,
                                                               PlayerSkill.Defense, PlayerSkill.Rebound,
                                                               PlayerSkill.Pass, PlayerSkill.Awareness,
                                                               PlayerSkill.Speed };
                
                // Skill id slots preset to 1000; only the first ratingCount of them are printed.
                int[] largestSkills = new int[]{ 1000, 1000, 1000 };
                
                // Takes the first three skills in checkSkills order that have a positive value,
                // not the three largest.
                for( int i=0; i<checkSkills.Length; i++ )
                {
                    int attrib = ccard.getSkill( (int) checkSkills[i] ) ;
                    if( attrib > 0 && ratingCount < 3 ) 
                    {
                        largestSkills[ratingCount] = (int) checkSkills[i];
                        ratingCount++;
                    }
                }
                
                // Bubble sort by getSkill value, largest first, repeating passes until one makes
                // no swap; values 3, 7, 5 become 7, 5, 3.
                bool sorted = false;
                while( !sorted )
                {
                    sorted = true;
                    for( int i=0; i<largestSkills.Length-1; i++ )
                    {
                        int valA = ccard.getSkill( largestSkills[i] );
                        int valB = ccard.getSkill( largestSkills[i+1] );
                        
                        if( valA < valB ) 
                        {
                            sorted = false;
                            int temp = largestSkills[i] ;
                            largestSkills[i] = largestSkills[i+1];
                            largestSkills[i+1] = temp;
                        }
                        
                    }
                }                    
                
                for( int i=0; i<ratingCount; i++ )
                {
                    string skillName = null;
                    int curr = largestSkills[i];
                    if( curr == (int) PlayerSkill.Shoot ) skillName = Localization.getString( "TXT_SKILL_SHOOT_SPACED" );
                    else if( curr == (int) PlayerSkill.Dunk ) skillName = Localization.getString( "TXT_SKILL_DUNK_SPACED" );
                    else if( curr == (int) PlayerSkill.Defense ) skillName = Localization.getString( "TXT_SKILL_DEFENSE_SPACED" );
                    else if( curr == (int) PlayerSkill.Rebound ) skillName = Localization.getString( "TXT_SKILL_REBOUND_SPACED" );
                    else if( curr == (int) PlayerSkill.Pass ) skillName = Localization.getString( "TXT_SKILL_PASS_SPACED" );
                    else if( curr == (int) PlayerSkill.Awareness ) skillName = Localization.getString( "TXT_SKILL_VISION_SPACED" );
                    else if( curr == (int) PlayerSkill.Speed ) skillName = Localization.getString( "TXT_SKILL_SPEED_SPACED" );
                    
                    // Each line is a yellow +value followed by the skill name in white, using rich
                    // text colour tags.
                    p_rating.text += "" + numberPrefix + "+"+ ccard.getSkill( largestSkills[i] ) + colorSuffix
                                  +"" + numberSuffix  + "   "  + skillName + "" + colorSuffix  ;
                        
                    // i is always below 3 here, so every line, the last one included, ends with a
                    // newline.
                    if( i < 3 )
                       p_rating.text += "\n";
                }
                p_subtype.text = string.Empty; 
            }
            
            // Upper-cases the whole text, tags included, after the skill lines are added; non-gear
            // cards keep the empty text.
            p_rating.text = p_rating.text.ToUpper();
        }
        
        // The rating caption is hidden for every non-player card, even when the rating text was
        // filled.
        p_ratingText.visible = false;
    }
    
    /// <summary>
    /// Level 1 reads row 0; a row without totalReqExp returns 999999 as the requirement.
    /// </summary>
    public virtual int getPlayerTotalExpToReach( int p_level ) { 
        Hashtable data = m_playerExpTable[p_level-1] as Hashtable ;
        if( null != data && null != data["totalReqExp"] ){
            int exp = int.Parse(  data["totalReqExp"].ToString() );
            return exp;
        }
        return 999999 ;
    }
    
//    experienceTableOfPlayer:

    public virtual int getPlayerExpToReach( int p_level ) { 
        // Reads the same row as getPlayerTotalExpToReach but takes the requiredExp field, with the
        // same 999999 fallback.
        Hashtable data = m_playerExpTable[p_level-1] as Hashtable ;
        if( null != data && null != data["requiredExp"] ){
            int exp = int.Parse(  data["requiredExp"].ToString() );
            return exp;
        }
        return 999999 ;
    }
    
//    experienceTableOfTeam:
    public virtual int getUserTotalExpToLevel( int p_level ) { 
        // Reads the team table row at p_level minus 1 and takes the totalXp field, returning
        // 999999 when it is absent.
        Hashtable data = m_userExpTable[p_level-1] as Hashtable;
        if( null != data && null != data["totalXp"] ){
            int exp = int.Parse(  data["totalXp"].ToString() );
            return exp;
        }
        return 999999 ;
    }
    
    public virtual int getUserExpToLevel( int p_level ) { 
        // Reads requiredXp from the same team row, with the same 999999 fallback.
        Hashtable data = m_userExpTable[p_level-1] as Hashtable;
        if( null != data && null != data["requiredXp"] ){
            int exp = int.Parse(  data["requiredXp"].ToString() );
            return exp;
        }
        return 999999 ;
    }

    /// <summary>
    /// Returns the stored map itself, so callers that change it change what getCardIcon uses.
    /// </summary>
    public virtual Hashtable gearIconLookup { 
        get{
            return m_gearIconLookup;
        }    
    }
    
    
    
}
