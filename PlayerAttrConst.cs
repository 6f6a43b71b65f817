/*
 * Integer codes for the player ranking categories, used as the attrType request value and to
 * choose a row's stat labels.
 */
using System;

[Serializable]
public class PlayerAttrConst
{
    [NonSerialized] public static int RANKING_POINTS = 1;
    [NonSerialized] public static int RANKING_REBOUNDS = 2;
    [NonSerialized] public static int RANKING_ASSISTS = 3;
    [NonSerialized] public static int RANKING_STEALS = 4;
    [NonSerialized] public static int RANKING_BLOCKS = 5;
    [NonSerialized] public static int RANKING_SHOOT3P = 6;
    /// <summary>
    /// This field has no initializer, so it holds 0.
    /// </summary>
    [NonSerialized] public static int RANKING_RATING;
}
