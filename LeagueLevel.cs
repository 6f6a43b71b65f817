/*
 * League tiers one to seven, matching the seven season buttons.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum LeagueLevel
{
    Level1 = 1,
    Level2,
    Level3,
    Level4,
    Level5,
    Level6,
    Level7,
}
