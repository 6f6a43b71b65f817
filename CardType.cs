/*
 * Card categories, with Unknown as the zero default value.
 */
#pragma warning disable 1591

using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public enum CardType
{
    Unknown,
    Management,
    SkillBoost,
    Gear,
    Player,
}
