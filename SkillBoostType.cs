/*
 * Skill boost kinds; same names as PlayerSkill, shifted up one by Unknown.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum SkillBoostType
{
    Unknown,
    Shoot,
    Dunk,
    Defense,
    Rebound,
    Pass,
    Awareness,
    Speed,
}
